/*
 * Puts a Bridge.KtM9353AExRawTrigger object into the KAPI tree and exposes a trigger's settings as
 * properties forwarded to it. Most properties can be read and written. TriggerResource, Type and
 * Name are read-only. Duration, Threshold and Delay each have a Get…Limits method that reports the
 * bridge's minimum and maximum. Those limits are never applied by the setters here, so a caller
 * that wants to stay in range must query them first.
 */
using Keysight.ApiCoreLibraries;
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Bridge = Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExRawTrigger : KapiTreeNode
    {
        #region Constructors

        internal KtM9353AExRawTrigger(String name, KapiTreeNode parent, object cppApiObject) : base(name, parent, cppApiObject)
        {
        }

        #endregion

        #region Properties for child objects (< ApiRole:Property category="Child Object" />)

        #endregion

        #region Simple and 1D array public properties (< ApiRole:Property />

        /// <summary>
        /// Every accessor in this region goes to the bridge each time, so settings are not held or
        /// compared locally.
        /// </summary>
        public TriggerDirectionEx Direction
        {
            get
            {
                return CppApi.Direction;
            }
            set
            {
                CppApi.Direction = value;
            }
        }


        /// <summary>
        /// The setter does not clamp to GetDurationLimits. For example, if the limits report 0 and
        /// 1, passing 2 still reaches the bridge unchanged.
        /// </summary>
        public Double Duration
        {
            get
            {
                return CppApi.Duration;
            }
            set
            {
                CppApi.Duration = value;
            }
        }


        /// <summary>
        /// Enabling is just one more forwarded property. No other setting is checked or committed
        /// here when it changes.
        /// </summary>
        public Boolean Enabled
        {
            get
            {
                return CppApi.Enabled;
            }
            set
            {
                CppApi.Enabled = value;
            }
        }


        public TriggerTerminationEx InputTermination
        {
            get
            {
                return CppApi.InputTermination;
            }
            set
            {
                CppApi.InputTermination = value;
            }
        }


        public Boolean Invert
        {
            get
            {
                return CppApi.Invert;
            }
            set
            {
                CppApi.Invert = value;
            }
        }


        public TriggerModeEx Mode
        {
            get
            {
                return CppApi.Mode;
            }
            set
            {
                CppApi.Mode = value;
            }
        }


        public Boolean OutputDriveEnabled
        {
            get
            {
                return CppApi.OutputDriveEnabled;
            }
            set
            {
                CppApi.OutputDriveEnabled = value;
            }
        }


        public TriggerPolarityEx Polarity
        {
            get
            {
                return CppApi.Polarity;
            }
            set
            {
                CppApi.Polarity = value;
            }
        }


        /// <summary>
        /// The enum value is passed through unchecked, like the other enum-typed properties in this
        /// class.
        /// </summary>
        public TriggerPxiEx PxiTrigger
        {
            get
            {
                return CppApi.PxiTrigger;
            }
            set
            {
                CppApi.PxiTrigger = value;
            }
        }


        /// <summary>
        /// GetSupportedSources reports which TriggerSourceEx values are supported, but this setter
        /// does not check against that list.
        /// </summary>
        public TriggerSourceEx Source
        {
            get
            {
                return CppApi.Source;
            }
            set
            {
                CppApi.Source = value;
            }
        }


        /// <summary>
        /// Not clamped to GetThresholdLimits; out-of-range values go straight to the bridge.
        /// </summary>
        public Double Threshold
        {
            get
            {
                return CppApi.Threshold;
            }
            set
            {
                CppApi.Threshold = value;
            }
        }


        /// <summary>
        /// Read-only here, with no setter, so the resource can be inspected but not changed through
        /// this class.
        /// </summary>
        public TriggerResourceEx TriggerResource
        {
            get
            {
                return CppApi.TriggerResource;
            }
        }


        public String Type
        {
            get
            {
                return CppApi.Type;
            }
        }


        public TriggerSynchronizationEx Synchronization
        {
            get
            {
                return CppApi.Synchronization;
            }
            set
            {
                CppApi.Synchronization = value;
            }
        }


        public TriggerDriveModeEx DriveMode
        {
            get
            {
                return CppApi.DriveMode;
            }
            set
            {
                CppApi.DriveMode = value;
            }
        }


        /// <summary>
        /// Not clamped to GetDelayLimits, which is the only range check this wrapper offers for the
        /// value.
        /// </summary>
        public Double Delay
        {
            get
            {
                return CppApi.Delay;
            }
            set
            {
                CppApi.Delay = value;
            }
        }


        public String Name
        {
            get
            {
                return CppApi.Name;
            }
        }


        #endregion

        #region Public Methods (< ApiRole:Function />)
        /// <summary>
        /// Both bounds come back as out parameters assigned by the bridge. Nothing is cached, so
        /// each call queries it again.
        /// </summary>
        public void GetDurationLimits(out Double min, out Double max)
        {
            CppApi.GetDurationLimits(out min, out max);
        }

        /// <summary>
        /// Calls the bridge's underscored GetSupportedSources_, which assigns the array directly
        /// through the out parameter.
        /// </summary>
        public void GetSupportedSources(out TriggerSourceEx[] sources)
        {
            CppApi.GetSupportedSources_(out sources);
        }

        public void GetThresholdLimits(out Double min, out Double max)
        {
            CppApi.GetThresholdLimits(out min, out max);
        }

        public void GetDelayLimits(out Double min, out Double max)
        {
            CppApi.GetDelayLimits(out min, out max);
        }


        #endregion

        #region Underlying C++ API. This is used for inter-operation, and should NOT be public.

        /// <summary>
        /// The cast returns null for a stored object of another type, which makes every property
        /// and method above throw NullReferenceException.
        /// </summary>
        private Bridge.KtM9353AExRawTrigger CppApi
        {
            get
            {
                return _cppApiObject as Bridge.KtM9353AExRawTrigger;
            }
        }

        #endregion
    }
}
