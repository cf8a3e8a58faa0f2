// Stand-in for the driver bridge's remote heads on the simulated module.
using System;
using System.Collections.Generic;

namespace Keysight.KtM9353A.Bridge
{
    public class KtM9353AExRemoteHeadCollection : Dictionary<string, KtM9353AExRemoteHead>
    {
        internal KtM9353AExRemoteHeadCollection()
        {
            Add("RemoteHead1", new KtM9353AExRemoteHead("RemoteHead1"));
            Add("RemoteHead2", new KtM9353AExRemoteHead("RemoteHead2"));
        }
    }

    public class KtM9353AExRemoteHead
    {
        private readonly Dictionary<ushort, byte[]> mRegisters = new Dictionary<ushort, byte[]>();
        private bool mDCPowerState;
        private bool mModemRFEnable;
        private bool mTriggerVcoEnable;

        internal KtM9353AExRemoteHead(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public bool GetDCPowerState()
        {
            return mDCPowerState;
        }

        public bool GetModemRFEnable()
        {
            return mModemRFEnable;
        }

        public bool GetTriggerVcoEnable()
        {
            return mTriggerVcoEnable;
        }

        public void SetDCPowerState(bool dcPowerState)
        {
            mDCPowerState = dcPowerState;
        }

        public void SetModemRFEnable(bool rfEnable)
        {
            mModemRFEnable = rfEnable;
        }

        public void SetTriggerVcoEnable(bool enableTrigger)
        {
            mTriggerVcoEnable = enableTrigger;
        }

        public bool IsModemOscillatorStable()
        {
            return mDCPowerState && mModemRFEnable;
        }

        public bool RxFifoReady(uint timeout)
        {
            return mDCPowerState;
        }

        public bool TxFifoReady(uint timeout)
        {
            return mDCPowerState;
        }

        // A register never written reads zeros; a read past the bytes written pads with zeros.
        public void ReadRegister_(ushort reg, uint dataSize, out byte[] ret)
        {
            ret = new byte[dataSize];
            byte[] stored;
            if (mRegisters.TryGetValue(reg, out stored))
            {
                Array.Copy(stored, ret, Math.Min(stored.Length, ret.Length));
            }
        }

        public void WriteRegister(ushort reg, byte[] data)
        {
            mRegisters[reg] = (byte[])data.Clone();
        }
    }
}
