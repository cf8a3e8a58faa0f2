using System.Linq;
using Keysight.KtM9353A.Bridge;
using Keysight.ApiCoreLibraries;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExService : KapiTreeNode
    {
        /// <summary>
        /// This is cached after the first non-null lookup and never cleared, so a later change of
        /// primary on the bridge is not seen.
        /// </summary>
        private KtM9353AExResource mPrimaryResource = null;
        public KtM9353AExResource PrimaryResource
        {
            get
            { 
                if (this.mPrimaryResource == null)
                {
                    var resources = this.Resources;
                    // With exactly one resource, that resource is primary without asking the
                    // bridge. With none or several, the bridge's primary is looked up by name.
                    if (resources.Count == 1)
                    {
                        this.mPrimaryResource = resources.First();
                    }
                    else
                    {
                        // A null result is not cached, so the lookup runs again on the next get.
                        this.mPrimaryResource = resources[this.CppApi.GetPrimaryResource().GetName()];
                    }
                }
                return this.mPrimaryResource;
            }
        }

        internal KtM9353AExService(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
            // Built once here, and the private setter keeps this instance for the life of the
            // service.
            this.Resources = new KtM9353AExResourceCollection("", this, CppApi.Resources_);
        }

        /// <summary>
        /// Returns the virtual resource collection opened in this session.
        /// </summary>
        public KtM9353AExResourceCollection Resources { get; private set; }
        
        /// <summary>
        /// Returns the path and file name of a diagnostic engine log file of a specified process type.
        /// </summary>
        public string GetLogFile(string selector)
        {
            return CppApi.GetLogFile(selector);
        }
        /// <summary>
        /// Returns the custom property value corresponding to a specified property identifier.
        /// </summary>
        public string GetValue(string key)
        {
            return CppApi.GetValue(key);
        }
        /// <summary>
        /// Sets a custom property value corresponding to a specified property identifier.
        /// </summary>
        public void SetValue(string key, string value)
        {
            CppApi.SetValue(key, value);
        }

        private Keysight.KtM9353A.Bridge.KtM9353AExService CppApi
        {
            get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExService; }
        }
    }
}
