/*
 * Wraps the bridge Firefly collection as a repeated-capability collection of KtM9353AExFirefly
 * nodes and reports how many instances it holds by asking the bridge object.
 */
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExFireflyCollection : KapiCollectionRepeatedCapability<KtM9353AExFirefly>
    {
        internal KtM9353AExFireflyCollection(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
        }


        /// <summary>
        /// Public property: Count
        /// Returns the number of instances.
        /// </summary>
        public int Count
        {
            get { return CppApi.Count;  }
        }
        /// <summary>
        /// Reads the object kept in _cppApiObject, typed as the bridge Firefly collection, on every
        /// use.
        /// </summary>
        private Keysight.KtM9353A.Bridge.KtM9353AExFireflyCollection CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExFireflyCollection; } }

    }
}
