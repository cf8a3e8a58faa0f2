/*
 * Wraps the bridge FPGA collection as a repeated-capability collection of KtM9353AExFpga nodes;
 * each board node builds one from its bridge Fpgas_ member.
 */
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExFpgaCollection : KapiCollectionRepeatedCapability<KtM9353AExFpga>
    {
        internal KtM9353AExFpgaCollection(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
        }


        /// <summary>
        /// Public property: Count
        /// Returns the number of instances.
        /// </summary>
        public int Count
        {
            // Asked of the bridge on every read, so it is never cached here.
            get { return CppApi.Count;  }
        }
        private Keysight.KtM9353A.Bridge.KtM9353AExFpgaCollection CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExFpgaCollection; } }

    }
}
