// Stand-in for the driver bridge's LTC3880 dual-phase power controller, kept in the registers of its generic peripheral.
using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.KtM9353AEx;

namespace Keysight.KtM9353A.Bridge
{
    public class KtM9353AExPeripheralCollectionLtc3880
    {
        // Registers: the settings that the nonvolatile memory keeps, the chip's readings, then one block a phase.
        // Values are in thousandths of the unit read, but for the page and the temperature coefficient.
        private const int PageRegister = 0;
        private const int OutputUnderVoltageFaultLimitRegister = 1;
        private const int OutputOverVoltageFaultLimitRegister = 2;
        private const int OutputOverCurrentFaultLimitRegister = 3;
        private const int InputOverVoltageFaultLimitRegister = 4;
        private const int ExternalUnderTemperatureFaultLimitRegister = 5;
        private const int ExternalOverTemperatureFaultLimitRegister = 6;
        private const int CurrentSenseResistanceTempCoefRegister = 7;
        private const int CurrentSenseResistanceRegister = 8;
        private const int SettingCount = 9;
        private const int InputVoltageRegister = 9;
        private const int InputCurrentRegister = 10;
        private const int Temperature2Register = 11;
        private const int SwitchingFrequencyRegister = 12;
        private const int DutyCycleRegister = 13;
        private const int PeakInputVoltageRegister = 14;
        private const int PeakTemperature2Register = 15;
        private const int StatusInputRegister = 16;
        private const int FirstPhaseRegister = 17;

        private const int OutputVoltageOffset = 0;
        private const int OutputCurrentOffset = 1;
        private const int InputCurrentOffset = 2;
        private const int Temperature1Offset = 3;
        private const int PeakOutputVoltageOffset = 4;
        private const int PeakOutputCurrentOffset = 5;
        private const int PeakTemperature1Offset = 6;
        private const int StatusOutputVoltageOffset = 7;
        private const int StatusOutputCurrentOffset = 8;
        private const int StatusTemperatureOffset = 9;
        private const int PhaseRegisterCount = 10;

        private const int OverFaultBit = 0x80;
        private const int UnderFaultBit = 0x10;

        private readonly KtM9353AExPeripheral mChip;
        private readonly int[] mNonvolatileSettings;

        internal KtM9353AExPeripheralCollectionLtc3880(KtM9353AExPeripheral chip)
        {
            mChip = chip;
            mNonvolatileSettings = Settings();
        }

        public Ltc3880PhaseEx Page
        {
            get { return (Ltc3880PhaseEx)mChip.Read(PageRegister); }
            set { mChip.Write(PageRegister, (int)value); }
        }

        public double OutputUnderVoltageFaultLimit
        {
            get { return Get(OutputUnderVoltageFaultLimitRegister); }
            set { Set(OutputUnderVoltageFaultLimitRegister, value); }
        }

        public double OutputOverVoltageFaultLimit
        {
            get { return Get(OutputOverVoltageFaultLimitRegister); }
            set { Set(OutputOverVoltageFaultLimitRegister, value); }
        }

        public double OutputOverCurrentFaultLimit
        {
            get { return Get(OutputOverCurrentFaultLimitRegister); }
            set { Set(OutputOverCurrentFaultLimitRegister, value); }
        }

        public double InputOverVoltageFaultLimit
        {
            get { return Get(InputOverVoltageFaultLimitRegister); }
            set { Set(InputOverVoltageFaultLimitRegister, value); }
        }

        public double ExternalUnderTemperatureFaultLimit
        {
            get { return Get(ExternalUnderTemperatureFaultLimitRegister); }
            set { Set(ExternalUnderTemperatureFaultLimitRegister, value); }
        }

        public double ExternalOverTemperatureFaultLimit
        {
            get { return Get(ExternalOverTemperatureFaultLimitRegister); }
            set { Set(ExternalOverTemperatureFaultLimitRegister, value); }
        }

        public int CurrentSenseResistanceTempCoef
        {
            get { return mChip.Read(CurrentSenseResistanceTempCoefRegister); }
            set { mChip.Write(CurrentSenseResistanceTempCoefRegister, value); }
        }

        public double CurrentSenseResistance
        {
            get { return Get(CurrentSenseResistanceRegister); }
            set { Set(CurrentSenseResistanceRegister, value); }
        }

        internal static KtM9353AExPeripheral CreateChip()
        {
            var settings = new[] { 0.0, 0.5, 2.0, 25.0, 15.0, -40.0, 100.0, 0.0, 0.5 };
            var readings = new[] { Nominal.Rail12V, Nominal.InputCurrent, Nominal.ControllerTemperature, Nominal.SwitchingFrequency, Nominal.DutyCycle, Nominal.Rail12V, Nominal.ControllerTemperature, 0.0 };
            var phase0 = new[] { Nominal.Rail1V0, Nominal.Phase0Current, Nominal.Phase0InputCurrent, Nominal.BoardTemperature, Nominal.Rail1V0, Nominal.Phase0Current, Nominal.BoardTemperature, 0.0, 0.0, 0.0 };
            var phase1 = new[] { Nominal.Rail1V8, Nominal.Phase1Current, Nominal.Phase1InputCurrent, Nominal.BoardTemperature, Nominal.Rail1V8, Nominal.Phase1Current, Nominal.BoardTemperature, 0.0, 0.0, 0.0 };
            int[] defaults = settings.Concat(readings).Concat(phase0).Concat(phase1).Select(KtM9353AExPeripheralCollection.Milli).ToArray();
            defaults[CurrentSenseResistanceTempCoefRegister] = 3900;
            return new KtM9353AExPeripheral("Ltc3880", defaults);
        }

        /// <summary>
        /// The stored copy lives only in this object and is lost with it. The LTC3880 stores its
        /// settings in EEPROM, which keeps them through power cycles.
        /// </summary>
        public void StoreSettingsToNonvolatileMemory()
        {
            Settings().CopyTo(mNonvolatileSettings, 0);
        }

        public void RestoreSettingsFromNonvolatileMemory()
        {
            for (int register = 0; register < SettingCount; register++)
            {
                mChip.Write(register, mNonvolatileSettings[register]);
            }
        }

        public void Reset()
        {
            RestoreSettingsFromNonvolatileMemory();
        }

        public double ReadTemperature2()
        {
            return Reading(Temperature2Register);
        }

        public double ReadTemperature1(Ltc3880PhaseEx phase)
        {
            return Reading(At(phase, Temperature1Offset));
        }

        public double ReadSwitchingFrequency()
        {
            return Reading(SwitchingFrequencyRegister);
        }

        public double ReadPeakTemperature2()
        {
            return Reading(PeakTemperature2Register);
        }

        public double ReadPeakTemperature1(Ltc3880PhaseEx phase)
        {
            return Reading(At(phase, PeakTemperature1Offset));
        }

        public double ReadPeakOutputVoltage()
        {
            return Reading(At(Page, PeakOutputVoltageOffset));
        }

        public double ReadPeakOutputCurrent(Ltc3880PhaseEx phase)
        {
            return Reading(At(phase, PeakOutputCurrentOffset));
        }

        public double ReadPeakInputVoltage()
        {
            return Reading(PeakInputVoltageRegister);
        }

        public double ReadOutputVoltage()
        {
            return Reading(At(Page, OutputVoltageOffset));
        }

        public double ReadOutputPower(Ltc3880PhaseEx phase)
        {
            Sample();
            return Get(At(phase, OutputVoltageOffset)) * Get(At(phase, OutputCurrentOffset));
        }

        public double ReadOutputCurrent(Ltc3880PhaseEx phase)
        {
            return Reading(At(phase, OutputCurrentOffset));
        }

        public double ReadInputSupplyVoltage()
        {
            return Reading(InputVoltageRegister);
        }

        public double ReadInputSupplyCurrent()
        {
            return Reading(InputCurrentRegister);
        }

        public double ReadInputCurrentPerChannel(Ltc3880PhaseEx phase)
        {
            return Reading(At(phase, InputCurrentOffset));
        }

        public double ReadDutyCycle()
        {
            return Reading(DutyCycleRegister);
        }

        public int GetStatusTemperature(Ltc3880PhaseEx phase)
        {
            return Status(At(phase, StatusTemperatureOffset));
        }

        public int GetStatusOutputVoltage()
        {
            return Status(At(Page, StatusOutputVoltageOffset));
        }

        public int GetStatusOutputCurrent(Ltc3880PhaseEx phase)
        {
            return Status(At(phase, StatusOutputCurrentOffset));
        }

        public int GetStatusInput()
        {
            return Status(StatusInputRegister);
        }

        public void ClearPeaks()
        {
            foreach (KeyValuePair<int, int> peak in Peaks())
            {
                mChip.Write(peak.Key, mChip.Read(peak.Value));
            }
        }

        // Clears the fault bits whose readings are back within their limits.
        public void ClearFaults()
        {
            foreach (Fault fault in Faults().Where(fault => !fault.Past))
            {
                mChip.Write(fault.Register, mChip.Read(fault.Register) & ~fault.Bit);
            }
        }

        private static int At(Ltc3880PhaseEx phase, int offset)
        {
            return FirstPhaseRegister + (int)phase * PhaseRegisterCount + offset;
        }

        private double Get(int register)
        {
            return mChip.Read(register) / 1000.0;
        }

        private void Set(int register, double value)
        {
            mChip.Write(register, KtM9353AExPeripheralCollection.Milli(value));
        }

        private int[] Settings()
        {
            return Enumerable.Range(0, SettingCount).Select(mChip.Read).ToArray();
        }

        private double Reading(int register)
        {
            Sample();
            return Get(register);
        }

        private int Status(int register)
        {
            Sample();
            return mChip.Read(register);
        }

        // The chip samples its readings: the peaks follow them and the faults past their limits latch.
        private void Sample()
        {
            foreach (KeyValuePair<int, int> peak in Peaks())
            {
                mChip.Write(peak.Key, Math.Max(mChip.Read(peak.Key), mChip.Read(peak.Value)));
            }
            foreach (Fault fault in Faults().Where(fault => fault.Past))
            {
                mChip.Write(fault.Register, mChip.Read(fault.Register) | fault.Bit);
            }
        }

        // Each peak register with the register of its reading.
        private IEnumerable<KeyValuePair<int, int>> Peaks()
        {
            yield return new KeyValuePair<int, int>(PeakInputVoltageRegister, InputVoltageRegister);
            yield return new KeyValuePair<int, int>(PeakTemperature2Register, Temperature2Register);
            foreach (Ltc3880PhaseEx phase in Enum.GetValues<Ltc3880PhaseEx>())
            {
                yield return new KeyValuePair<int, int>(At(phase, PeakOutputVoltageOffset), At(phase, OutputVoltageOffset));
                yield return new KeyValuePair<int, int>(At(phase, PeakOutputCurrentOffset), At(phase, OutputCurrentOffset));
                yield return new KeyValuePair<int, int>(At(phase, PeakTemperature1Offset), At(phase, Temperature1Offset));
            }
        }

        private IEnumerable<Fault> Faults()
        {
            yield return new Fault(StatusInputRegister, OverFaultBit, mChip.Read(InputVoltageRegister) > mChip.Read(InputOverVoltageFaultLimitRegister));
            foreach (Ltc3880PhaseEx phase in Enum.GetValues<Ltc3880PhaseEx>())
            {
                int voltage = mChip.Read(At(phase, OutputVoltageOffset));
                int temperature = mChip.Read(At(phase, Temperature1Offset));
                yield return new Fault(At(phase, StatusOutputVoltageOffset), OverFaultBit, voltage > mChip.Read(OutputOverVoltageFaultLimitRegister));
                yield return new Fault(At(phase, StatusOutputVoltageOffset), UnderFaultBit, voltage < mChip.Read(OutputUnderVoltageFaultLimitRegister));
                yield return new Fault(At(phase, StatusOutputCurrentOffset), OverFaultBit, mChip.Read(At(phase, OutputCurrentOffset)) > mChip.Read(OutputOverCurrentFaultLimitRegister));
                yield return new Fault(At(phase, StatusTemperatureOffset), OverFaultBit, temperature > mChip.Read(ExternalOverTemperatureFaultLimitRegister));
                yield return new Fault(At(phase, StatusTemperatureOffset), UnderFaultBit, temperature < mChip.Read(ExternalUnderTemperatureFaultLimitRegister));
            }
        }

        private class Fault
        {
            public Fault(int register, int bit, bool past)
            {
                Register = register;
                Bit = bit;
                Past = past;
            }

            public int Register { get; private set; }

            public int Bit { get; private set; }

            public bool Past { get; private set; }
        }
    }
}
