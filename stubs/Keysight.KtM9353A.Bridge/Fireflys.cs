// Stand-in for the driver bridge's Firefly optical transceivers on the simulated module.
using System.Collections.Generic;

namespace Keysight.KtM9353A.Bridge
{
    public class KtM9353AExFireflyCollection : Dictionary<string, KtM9353AExFirefly>
    {
        internal KtM9353AExFireflyCollection()
        {
            Add("Firefly1", new KtM9353AExFirefly("Firefly1"));
            Add("Firefly2", new KtM9353AExFirefly("Firefly2"));
        }
    }

    public class KtM9353AExFirefly
    {
        private const int ChannelCount = 4;

        private readonly ChannelBank<(bool Enabled, bool Inverted, bool SquelchEnabled, int ClockDataRecovery, int OutputAmplitude, int Emphasis)> mRx
            = new ChannelBank<(bool, bool, bool, int, int, int)>("Rx", ChannelCount);
        private readonly ChannelBank<(bool Enabled, bool Inverted, bool SquelchEnabled, int ClockDataRecovery, int Equalization)> mTx
            = new ChannelBank<(bool, bool, bool, int, int)>("Tx", ChannelCount);

        internal KtM9353AExFirefly(string name)
        {
            Name = name;
        }

        public string RxChannelNames
        {
            get { return mRx.Names; }
        }

        public string TxChannelNames
        {
            get { return mTx.Names; }
        }

        public bool AlarmSummary
        {
            get { return false; }
        }

        public double Temperature
        {
            get { return Nominal.FireflyTemperature; }
        }

        public string Name { get; private set; }

        public void Apply()
        {
            mRx.Apply();
            mTx.Apply();
        }

        public void Refresh()
        {
            mRx.Refresh();
            mTx.Refresh();
        }

        public void GetRxChannel(string name, out bool enabled, out bool inverted, out bool squelchEnabled, out int clockDataRecovery, out int outputAmplitude, out int emphasis, out double signal, out string status)
        {
            (enabled, inverted, squelchEnabled, clockDataRecovery, outputAmplitude, emphasis) = mRx.Get(name, out status);
            signal = Nominal.FireflySignal;
        }

        public void SetRxChannel(string name, bool enabled, bool inverted, bool squelchEnabled, int clockDataRecovery, int outputAmplitude, int emphasis)
        {
            mRx.Set(name, (enabled, inverted, squelchEnabled, clockDataRecovery, outputAmplitude, emphasis));
        }

        public void GetTxChannel(string name, out bool enabled, out bool inverted, out bool squelchEnabled, out int clockDataRecovery, out int equalization, out string status)
        {
            (enabled, inverted, squelchEnabled, clockDataRecovery, equalization) = mTx.Get(name, out status);
        }

        public void SetTxChannel(string name, bool enabled, bool inverted, bool squelchEnabled, int clockDataRecovery, int equalization)
        {
            mTx.Set(name, (enabled, inverted, squelchEnabled, clockDataRecovery, equalization));
        }
    }

    // Channel settings as applied to the transceiver, and as changed since.
    internal class ChannelBank<T>
        where T : struct
    {
        private readonly Dictionary<string, T> mApplied = new Dictionary<string, T>();
        private readonly Dictionary<string, T> mChanged = new Dictionary<string, T>();

        public ChannelBank(string prefix, int count)
        {
            for (int i = 1; i <= count; i++)
            {
                mApplied.Add(prefix + i, default(T));
                mChanged.Add(prefix + i, default(T));
            }
        }

        public string Names
        {
            get { return string.Join(";", mChanged.Keys); }
        }

        public T Get(string name, out string status)
        {
            T settings = Check.Find(mChanged, name, "channel");
            status = settings.Equals(mApplied[name]) ? "Applied" : "Changed, not applied";
            return settings;
        }

        public void Set(string name, T settings)
        {
            Check.Find(mChanged, name, "channel");
            mChanged[name] = settings;
        }

        public void Apply()
        {
            foreach (KeyValuePair<string, T> channel in mChanged)
            {
                mApplied[channel.Key] = channel.Value;
            }
        }

        public void Refresh()
        {
            foreach (KeyValuePair<string, T> channel in mApplied)
            {
                mChanged[channel.Key] = channel.Value;
            }
        }
    }
}
