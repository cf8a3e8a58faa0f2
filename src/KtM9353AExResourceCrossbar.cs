/*
 * Puts a Bridge.KtM9353AExResourceCrossbar object into the KAPI tree and exposes a get/set pair
 * for routing. The crossbar and slave sink are named by strings, and the setter also takes a
 * master source. Both calls go straight to the bridge, so a get reflects the bridge's current
 * routing.
 */
using Keysight.ApiCoreLibraries;
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Bridge = Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExResourceCrossbar : KapiTreeNode
    {
        #region Constructors

        internal KtM9353AExResourceCrossbar(String name, KapiTreeNode parent, object cppApiObject) : base(name, parent, cppApiObject)
        {
        }

        #endregion

        #region Properties for child objects (< ApiRole:Property category="Child Object" />)

        #endregion

        #region Simple and 1D array public properties (< ApiRole:Property />


        #endregion

        #region Public Methods (< ApiRole:Function />)
        /// <summary>
        /// Returns the bridge's current source string for the sink. No mapping is cached at this
        /// layer.
        /// </summary>
        public String GetCrossbarSwitchDestination(String crossbarName, String slaveSink)
        {
            return CppApi.GetCrossbarSwitchDestination(crossbarName, slaveSink);
        }

        /// <summary>
        /// All three strings are passed unchecked. An unknown crossbar, sink or source is the
        /// bridge's to reject.
        /// </summary>
        public void SetCrossbarSwitchDestination(String crossbarName, String slaveSink, String masterSource)
        {
            CppApi.SetCrossbarSwitchDestination(crossbarName, slaveSink, masterSource);
        }


        #endregion

        #region Underlying C++ API. This is used for inter-operation, and should NOT be public.

        /// <summary>
        /// A failed cast makes both calls throw NullReferenceException.
        /// </summary>
        private Bridge.KtM9353AExResourceCrossbar CppApi
        {
            get
            {
                return _cppApiObject as Bridge.KtM9353AExResourceCrossbar;
            }
        }

        #endregion
    }
}
