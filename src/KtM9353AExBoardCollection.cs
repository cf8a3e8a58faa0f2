/*
 * Wraps the bridge board collection as a repeated-capability collection of KtM9353AExBoard nodes
 * and reports how many instances it holds by asking the bridge object.
 */
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExBoardCollection : KapiCollectionRepeatedCapability<KtM9353AExBoard>
    {
        internal KtM9353AExBoardCollection(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
        }


        /// <summary>
        /// Public property: Count
        /// Returns the number of instances.
        /// </summary>
        public int Count
        {
            // Read through on each access, so the count is never cached on this side.
            get { return CppApi.Count;  }
        }
        private Keysight.KtM9353A.Bridge.KtM9353AExBoardCollection CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExBoardCollection; } }

    }
}
