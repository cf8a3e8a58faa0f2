// Stand-in for the driver bridge's recording of module steps and their playback on the simulated module.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Keysight.KtM9353AEx;

namespace Keysight.KtM9353A.Bridge
{
    public class KtM9353AExResourceRecording
    {
        private readonly List<string> mSteps = new List<string>();
        private PlaybackStatusEx mStatus = PlaybackStatusEx.Idle;
        private int mIterationsRun;

        public string Buffer
        {
            get { return string.Join("\n", mSteps); }
        }

        public bool Enabled { get; set; }

        public void Load(string path)
        {
            mSteps.Clear();
            mSteps.AddRange(File.ReadAllLines(path));
        }

        public void Save(string path)
        {
            File.WriteAllLines(path, mSteps);
        }

        public void Stall(double delay)
        {
            Record("Stall " + delay.ToString(CultureInfo.InvariantCulture));
        }

        // Playback runs every iteration at once: no step waits on the simulated module.
        public void Start(int iterations, int timeout)
        {
            mIterationsRun = iterations;
            mStatus = PlaybackStatusEx.Done;
        }

        // Playback ends within Start, so nothing is left running to stop.
        public void Stop()
        {
        }

        public void Synchronize()
        {
            Record("Synchronize");
        }

        public void WaitForEvent(ModuleEventEx eventId, int timeout)
        {
            Record("WaitForEvent " + eventId + " " + timeout);
        }

        public void WaitForRead(int offset, int anyMask, int matchMask, int matchValue)
        {
            Record(string.Join(" ", "WaitForRead", offset, anyMask, matchMask, matchValue));
        }

        public PlaybackStatusEx WaitUntilDone(int timeout, out int currentIteration)
        {
            currentIteration = mIterationsRun;
            return mStatus;
        }

        public void Clear()
        {
            mSteps.Clear();
        }

        // Outside a recording a step answers at once: the simulated module has nothing to wait for.
        private void Record(string step)
        {
            if (Enabled)
            {
                mSteps.Add(step);
            }
        }
    }
}
