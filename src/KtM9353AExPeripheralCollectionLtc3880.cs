/*
 * Puts a bridge object of type Bridge.KtM9353AExPeripheralCollectionLtc3880 into the KAPI tree and
 * sends every property get, set and method call to it unchanged. The bridge object is passed to
 * the constructor and kept by the base class in the inherited _cppApiObject field. The private
 * CppApi property casts that field again on each access, so this class holds no state of its own.
 * Some reads take an Ltc3880PhaseEx argument and others take none; the wrapper passes that
 * argument through without checking it.
 */
using Keysight.ApiCoreLibraries;
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Bridge = Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExPeripheralCollectionLtc3880 : KapiTreeNode
    {
        #region Constructors

        /// <summary>
        /// Internal, so only code in this assembly can create the node. The name, parent and bridge
        /// object go straight to the KapiTreeNode constructor, which sets the _cppApiObject field
        /// that CppApi reads.
        /// </summary>
        internal KtM9353AExPeripheralCollectionLtc3880(String name, KapiTreeNode parent, object cppApiObject) : base(name, parent, cppApiObject)
        {
        }

        #endregion

        #region Properties for child objects (< ApiRole:Property category="Child Object" />)

        #endregion

        #region Simple and 1D array public properties (< ApiRole:Property />

        /// <summary>
        /// Both accessors go to the bridge on every access. Nothing is cached here, so a read
        /// returns what the bridge reports, not a value this class remembers from an earlier set.
        /// </summary>
        public Ltc3880PhaseEx Page
        {
            get
            {
                return CppApi.Page;
            }
            set
            {
                CppApi.Page = value;
            }
        }


        /// <summary>
        /// The fault-limit setters pass the Double through with no range check. Nothing here keeps
        /// an under-voltage limit below an over-voltage limit either, so any such rule is enforced
        /// below this layer or not at all.
        /// </summary>
        public Double OutputUnderVoltageFaultLimit
        {
            get
            {
                return CppApi.OutputUnderVoltageFaultLimit;
            }
            set
            {
                CppApi.OutputUnderVoltageFaultLimit = value;
            }
        }


        public Double OutputOverVoltageFaultLimit
        {
            get
            {
                return CppApi.OutputOverVoltageFaultLimit;
            }
            set
            {
                CppApi.OutputOverVoltageFaultLimit = value;
            }
        }


        public Double OutputOverCurrentFaultLimit
        {
            get
            {
                return CppApi.OutputOverCurrentFaultLimit;
            }
            set
            {
                CppApi.OutputOverCurrentFaultLimit = value;
            }
        }


        public Double InputOverVoltageFaultLimit
        {
            get
            {
                return CppApi.InputOverVoltageFaultLimit;
            }
            set
            {
                CppApi.InputOverVoltageFaultLimit = value;
            }
        }


        public Double ExternalUnderTemperatureFaultLimit
        {
            get
            {
                return CppApi.ExternalUnderTemperatureFaultLimit;
            }
            set
            {
                CppApi.ExternalUnderTemperatureFaultLimit = value;
            }
        }


        public Double ExternalOverTemperatureFaultLimit
        {
            get
            {
                return CppApi.ExternalOverTemperatureFaultLimit;
            }
            set
            {
                CppApi.ExternalOverTemperatureFaultLimit = value;
            }
        }


        /// <summary>
        /// This coefficient is an int, unlike the Double limits around it, so callers cannot pass a
        /// fractional value through this wrapper.
        /// </summary>
        public int CurrentSenseResistanceTempCoef
        {
            get
            {
                return CppApi.CurrentSenseResistanceTempCoef;
            }
            set
            {
                CppApi.CurrentSenseResistanceTempCoef = value;
            }
        }


        /// <summary>
        /// Forwarded as a Double with no unit conversion or validation at this layer.
        /// </summary>
        public Double CurrentSenseResistance
        {
            get
            {
                return CppApi.CurrentSenseResistance;
            }
            set
            {
                CppApi.CurrentSenseResistance = value;
            }
        }


        #endregion

        #region Public Methods (< ApiRole:Function />)
        /// <summary>
        /// Takes no arguments and returns nothing. Any failure surfaces only as an exception from
        /// the bridge call.
        /// </summary>
        public void StoreSettingsToNonvolatileMemory()
        {
            CppApi.StoreSettingsToNonvolatileMemory();
        }

        /// <summary>
        /// Forwarded as-is. Any properties read afterwards come from the bridge again, so they show
        /// whatever the restore left in place.
        /// </summary>
        public void RestoreSettingsFromNonvolatileMemory()
        {
            CppApi.RestoreSettingsFromNonvolatileMemory();
        }

        public void Reset()
        {
            CppApi.Reset();
        }

        /// <summary>
        /// Takes no phase argument, while ReadTemperature1 does. The two are therefore not
        /// interchangeable calls that differ only in index.
        /// </summary>
        public Double ReadTemperature2()
        {
            return CppApi.ReadTemperature2();
        }

        /// <summary>
        /// The phase value is passed to the bridge unchecked. The phase-taking reads (temperature
        /// 1, peak temperature 1, output current and power, peak output current and per-channel
        /// input current) all work this way.
        /// </summary>
        public Double ReadTemperature1(Ltc3880PhaseEx phase)
        {
            return CppApi.ReadTemperature1(phase);
        }

        public Double ReadSwitchingFrequency()
        {
            return CppApi.ReadSwitchingFrequency();
        }

        public Double ReadPeakTemperature2()
        {
            return CppApi.ReadPeakTemperature2();
        }

        public Double ReadPeakTemperature1(Ltc3880PhaseEx phase)
        {
            return CppApi.ReadPeakTemperature1(phase);
        }

        /// <summary>
        /// The peak reads have no phase argument here, except peak temperature 1 and peak output
        /// current.
        /// </summary>
        public Double ReadPeakOutputVoltage()
        {
            return CppApi.ReadPeakOutputVoltage();
        }

        public Double ReadPeakOutputCurrent(Ltc3880PhaseEx phase)
        {
            return CppApi.ReadPeakOutputCurrent(phase);
        }

        public Double ReadPeakInputVoltage()
        {
            return CppApi.ReadPeakInputVoltage();
        }

        public Double ReadOutputVoltage()
        {
            return CppApi.ReadOutputVoltage();
        }

        public Double ReadOutputPower(Ltc3880PhaseEx phase)
        {
            return CppApi.ReadOutputPower(phase);
        }

        public Double ReadOutputCurrent(Ltc3880PhaseEx phase)
        {
            return CppApi.ReadOutputCurrent(phase);
        }

        public Double ReadInputSupplyVoltage()
        {
            return CppApi.ReadInputSupplyVoltage();
        }

        public Double ReadInputSupplyCurrent()
        {
            return CppApi.ReadInputSupplyCurrent();
        }

        public Double ReadInputCurrentPerChannel(Ltc3880PhaseEx phase)
        {
            return CppApi.ReadInputCurrentPerChannel(phase);
        }

        public Double ReadDutyCycle()
        {
            return CppApi.ReadDutyCycle();
        }

        /// <summary>
        /// The GetStatus methods return a raw int that is not decoded at this layer. Callers must
        /// interpret the bits themselves.
        /// </summary>
        public int GetStatusTemperature(Ltc3880PhaseEx phase)
        {
            return CppApi.GetStatusTemperature(phase);
        }

        public int GetStatusOutputVoltage()
        {
            return CppApi.GetStatusOutputVoltage();
        }

        public int GetStatusOutputCurrent(Ltc3880PhaseEx phase)
        {
            return CppApi.GetStatusOutputCurrent(phase);
        }

        public int GetStatusInput()
        {
            return CppApi.GetStatusInput();
        }

        /// <summary>
        /// Like ClearFaults below, this forwards with no argument. Nothing is reset in this class
        /// because it holds no values.
        /// </summary>
        public void ClearPeaks()
        {
            CppApi.ClearPeaks();
        }

        public void ClearFaults()
        {
            CppApi.ClearFaults();
        }


        #endregion

        #region Underlying C++ API. This is used for inter-operation, and should NOT be public.

        /// <summary>
        /// The as cast returns null when the stored object is of another type. In that case each
        /// member above throws NullReferenceException when it is called, not when the node is
        /// constructed.
        /// </summary>
        private Bridge.KtM9353AExPeripheralCollectionLtc3880 CppApi
        {
            get
            {
                return _cppApiObject as Bridge.KtM9353AExPeripheralCollectionLtc3880;
            }
        }

        #endregion
    }
}
