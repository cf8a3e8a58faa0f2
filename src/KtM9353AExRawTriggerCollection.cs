/*
 * Presents a Bridge.KtM9353AExRawTriggerCollection object as a repeated-capability collection of
 * KtM9353AExRawTrigger nodes. This class itself adds only Count, which is forwarded to the bridge.
 * Any lookup of single triggers comes from the generic base.
 */
using Keysight.ApiCoreLibraries;
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Bridge = Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    /// <summary>
    /// The generic argument fixes the element type to KtM9353AExRawTrigger; this class defines no
    /// indexer of its own.
    /// </summary>
    public class KtM9353AExRawTriggerCollection : KapiCollectionRepeatedCapability<KtM9353AExRawTrigger>//< ApiRole:RepeatedCapabilityCollection />
    {
        #region Constructors

        internal KtM9353AExRawTriggerCollection(String name, KapiTreeNode parent, object cppApiObject) : base(name, parent, cppApiObject)
        {
        }

        #endregion

        #region Properties for child objects (< ApiRole:Property category="Child Object" />)

        #endregion

        #region Simple and 1D array public properties (< ApiRole:Property />

        /// <summary>
        /// Comes from the bridge on every read, not from counting anything held in this object.
        /// </summary>
        public int Count
        {
            get
            {
                return CppApi.Count;
            }
        }


        #endregion

        #region Public Methods (< ApiRole:Function />)

        #endregion

        #region Underlying C++ API. This is used for inter-operation, and should NOT be public.

        /// <summary>
        /// Count throws NullReferenceException if the stored object fails this cast.
        /// </summary>
        private Bridge.KtM9353AExRawTriggerCollection CppApi
        {
            get
            {
                return _cppApiObject as Bridge.KtM9353AExRawTriggerCollection;
            }
        }

        #endregion

    }
}
