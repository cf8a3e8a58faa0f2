/*
 * Puts a Bridge.KtM9353AExPeripheralCollectionSpi object into the KAPI tree and forwards session,
 * select and transfer calls to it. This class does not track whether a session is open or a device
 * is selected. Any ordering between OpenSession, Select, Transfer, Deselect and CloseSession is
 * therefore left to the bridge.
 */
using Keysight.ApiCoreLibraries;
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Bridge = Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExPeripheralCollectionSpi : KapiTreeNode
    {
        #region Constructors

        internal KtM9353AExPeripheralCollectionSpi(String name, KapiTreeNode parent, object cppApiObject) : base(name, parent, cppApiObject)
        {
        }

        #endregion

        #region Properties for child objects (< ApiRole:Property category="Child Object" />)

        #endregion

        #region Simple and 1D array public properties (< ApiRole:Property />

        /// <summary>
        /// Read-only and fetched from the bridge on each access, so it reflects the bridge's
        /// current value rather than a snapshot.
        /// </summary>
        public short Status
        {
            get
            {
                return CppApi.Status;
            }
        }


        #endregion

        #region Public Methods (< ApiRole:Function />)
        public void CloseSession()
        {
            CppApi.CloseSession();
        }

        public void Deselect()
        {
            CppApi.Deselect();
        }

        /// <summary>
        /// The master string, slaveSelect number and mode go to the bridge unchecked. A null or
        /// unknown master is the bridge's to reject.
        /// </summary>
        public void OpenSession(String master, short slaveSelect, SpiModeEx mode)
        {
            CppApi.OpenSession(master, slaveSelect, mode);
        }

        public void Select()
        {
            CppApi.Select();
        }

        /// <summary>
        /// Sends one short and returns one short. The success result comes back as a String rather
        /// than a Boolean, and both out values are exactly what the bridge assigns.
        /// </summary>
        public void Transfer(short send, out short receive, out String success)
        {
            CppApi.Transfer(send, out receive, out success);
        }


        #endregion

        #region Underlying C++ API. This is used for inter-operation, and should NOT be public.

        /// <summary>
        /// Recast on every call; a null result from the cast makes each SPI call throw
        /// NullReferenceException.
        /// </summary>
        private Bridge.KtM9353AExPeripheralCollectionSpi CppApi
        {
            get
            {
                return _cppApiObject as Bridge.KtM9353AExPeripheralCollectionSpi;
            }
        }

        #endregion
    }
}
