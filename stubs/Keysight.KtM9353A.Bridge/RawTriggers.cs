// Stand-in for the driver bridge's raw triggers on the simulated module.
using System;
using System.Collections.Generic;
using Keysight.KtM9353AEx;

namespace Keysight.KtM9353A.Bridge
{
    public class KtM9353AExRawTriggerCollection : Dictionary<string, KtM9353AExRawTrigger>
    {
        internal KtM9353AExRawTriggerCollection()
        {
            Add("FrontPanel", new KtM9353AExRawTrigger("FrontPanel", "FrontPanel", TriggerResourceEx.FrontPanel));
            Add("Pxi0", new KtM9353AExRawTrigger("Pxi0", "Backplane", TriggerResourceEx.Pxi));
        }
    }

    public class KtM9353AExRawTrigger
    {
        private const double MinDuration = 1.0e-8;
        private const double MaxDuration = 1.0e-3;
        private const double MinThreshold = -5.0;
        private const double MaxThreshold = 5.0;
        private const double MinDelay = 0.0;
        private const double MaxDelay = 1.0e-3;

        private double mDuration = 1.0e-6;
        private double mThreshold = 1.0;
        private double mDelay;

        internal KtM9353AExRawTrigger(string name, string type, TriggerResourceEx triggerResource)
        {
            Name = name;
            Type = type;
            TriggerResource = triggerResource;
        }

        public TriggerDirectionEx Direction { get; set; }

        public double Duration
        {
            get { return mDuration; }
            set { mDuration = InRange("Duration", value, MinDuration, MaxDuration); }
        }

        public bool Enabled { get; set; }

        public TriggerTerminationEx InputTermination { get; set; }

        public bool Invert { get; set; }

        public TriggerModeEx Mode { get; set; }

        public bool OutputDriveEnabled { get; set; }

        public TriggerPolarityEx Polarity { get; set; }

        public TriggerPxiEx PxiTrigger { get; set; }

        public TriggerSourceEx Source { get; set; }

        public double Threshold
        {
            get { return mThreshold; }
            set { mThreshold = InRange("Threshold", value, MinThreshold, MaxThreshold); }
        }

        public TriggerResourceEx TriggerResource { get; private set; }

        public string Type { get; private set; }

        public TriggerSynchronizationEx Synchronization { get; set; }

        public TriggerDriveModeEx DriveMode { get; set; }

        public double Delay
        {
            get { return mDelay; }
            set { mDelay = InRange("Delay", value, MinDelay, MaxDelay); }
        }

        public string Name { get; private set; }

        public void GetDurationLimits(out double min, out double max)
        {
            min = MinDuration;
            max = MaxDuration;
        }

        public void GetSupportedSources_(out TriggerSourceEx[] sources)
        {
            sources = Enum.GetValues<TriggerSourceEx>();
        }

        public void GetThresholdLimits(out double min, out double max)
        {
            min = MinThreshold;
            max = MaxThreshold;
        }

        public void GetDelayLimits(out double min, out double max)
        {
            min = MinDelay;
            max = MaxDelay;
        }

        private double InRange(string what, double value, double min, double max)
        {
            Check.That(value >= min && value <= max, what + " of " + Name + " outside " + min + " to " + max + ": " + value);
            return value;
        }
    }
}
