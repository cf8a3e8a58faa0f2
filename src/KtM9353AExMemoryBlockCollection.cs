/*
 * Wraps the bridge memory block collection as a repeated-capability collection of
 * KtM9353AExMemoryBlock nodes and reports how many instances it holds by asking the bridge object.
 */
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExMemoryBlockCollection : KapiCollectionRepeatedCapability<KtM9353AExMemoryBlock>
    {
        internal KtM9353AExMemoryBlockCollection(string name, KapiTreeNode parent, object cppApiObject)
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
        private Keysight.KtM9353A.Bridge.KtM9353AExMemoryBlockCollection CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExMemoryBlockCollection; } }

    }
}
