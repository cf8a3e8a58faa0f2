/*
 * Puts a Bridge.KtM9353AExRemoteHead object into the KAPI tree and forwards state queries, enable
 * switches, FIFO readiness checks and raw register access to it. Each Get/Set pair reads or writes
 * the bridge directly, so a Get reports the bridge's state, not a value remembered from the last
 * Set. No state or call order is kept in this class.
 */
using Keysight.ApiCoreLibraries;
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Bridge = Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExRemoteHead : KapiTreeNode
    {
        #region Constructors

        internal KtM9353AExRemoteHead(String name, KapiTreeNode parent, object cppApiObject) : base(name, parent, cppApiObject)
        {
        }

        #endregion

        #region Properties for child objects (< ApiRole:Property category="Child Object" />)

        #endregion

        #region Simple and 1D array public properties (< ApiRole:Property />

        /// <summary>
        /// Read-only and fetched from the bridge each time.
        /// </summary>
        public String Name
        {
            get
            {
                return CppApi.Name;
            }
        }


		#endregion
		
		#region Unsupported (by IVI-KAPI VS Extension) simple read/write properties

		

		#endregion

		#region Public Methods (< ApiRole:Function />)
        /// <summary>
        /// This getter and the next two read the bridge's current state. The matching setters below
        /// write through without caching.
        /// </summary>
        public Boolean GetDCPowerState()
        {
            return CppApi.GetDCPowerState();
        }

        public Boolean GetModemRFEnable()
        {
            return CppApi.GetModemRFEnable();
        }

        public Boolean GetTriggerVcoEnable()
        {
            return CppApi.GetTriggerVcoEnable();
        }

        /// <summary>
        /// The Boolean is forwarded unchanged. There is no check that the new state differs from
        /// the current one.
        /// </summary>
        public void SetDCPowerState(Boolean dcPowerState)
        {
            CppApi.SetDCPowerState(dcPowerState);
        }

        public void SetModemRFEnable(Boolean rfEnable)
        {
            CppApi.SetModemRFEnable(rfEnable);
        }

        public void SetTriggerVcoEnable(Boolean enableTrigger)
        {
            CppApi.SetTriggerVcoEnable(enableTrigger);
        }

        public Boolean IsModemOscillatorStable()
        {
            return CppApi.IsModemOscillatorStable();
        }

        /// <summary>
        /// The timeout is an unsigned 32-bit value passed through unchanged; its unit is set by the
        /// bridge. The Boolean result is the bridge's answer, and TxFifoReady works the same way.
        /// </summary>
        public Boolean RxFifoReady(UInt32 timeout)
        {
            return CppApi.RxFifoReady(timeout);
        }

        public Boolean TxFifoReady(UInt32 timeout)
        {
            return CppApi.TxFifoReady(timeout);
        }

        /// <summary>
        /// Forwards to the bridge's underscored ReadRegister_, which assigns the returned array.
        /// Nothing here checks that its length matches dataSize.
        /// </summary>
        public void ReadRegister(UInt16 reg, UInt32 dataSize, out Byte[] ret)
        {
            CppApi.ReadRegister_(reg, dataSize, out ret);
        }

        /// <summary>
        /// The array is handed to the bridge as-is. A null or empty array is not rejected at this
        /// layer.
        /// </summary>
        public void WriteRegister(UInt16 reg, Byte[] data)
        {
            CppApi.WriteRegister(reg, data);
        }
        #endregion

        #region Underlying C++ API. This is used for inter-operation, and should NOT be public.

        /// <summary>
        /// A failed cast makes every call above throw NullReferenceException.
        /// </summary>
        private Bridge.KtM9353AExRemoteHead CppApi
        {
            get
            {
                return _cppApiObject as Bridge.KtM9353AExRemoteHead;
            }
        }
		
		#endregion

    }
}
