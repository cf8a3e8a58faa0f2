using System;
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    /// <summary>
    /// Root of the wrapper tree. Every member forwards to the bridge object held by the base node.
    /// Only the Service child is kept here.
    /// </summary>
    public class KtM9353AEx : KapiTreeNode
    {
        internal KtM9353AEx(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
            // Base constructors run before this body, so CppApi already resolves to the bridge
            // object passed in.
            this.Service = new KtM9353AExService("", this, CppApi.Service_);
        }


        /// <summary>
        /// Set once in the constructor, so callers always get the same Service node for this
        /// instance.
        /// </summary>
        public KtM9353AExService Service { get; private set; }


		/// <summary>
		/// resourceName - A VISA resource string that identifies the device, e.g., "PCI0::24".
		/// idQuery - If set to true, an identification query is performed during initialization, adding a small delay. 
		/// Set this input to false to omit the query and to improve initialization time. If set to false, some properties 
		/// will be unavailable or will return default values.
		/// reset - If set to true, the device is reset to its factory default state.
		/// </summary>
        public KtM9353AEx(string resourceName, bool idQuery, bool reset)
            : this("", null, new Keysight.KtM9353A.Bridge.KtM9353AEx(resourceName, idQuery, reset))
        {}

		/// <summary>
		/// resourceName - A VISA resource string that identifies the device, e.g., "PCI0::24".
		/// idQuery - If set to true, an identification query is performed during initialization, adding a small delay. 
		/// Set this input to false to omit the query and to improve initialization time. If set to false, some properties 
		/// will be unavailable or will return default values.
		/// reset - If set to true, the device is reset to its factory default state.
		/// options - Module specific initialization options.
		/// </summary>
        public KtM9353AEx(string resourceName, bool idQuery, bool reset, string options)
            : this("", null, new Keysight.KtM9353A.Bridge.KtM9353AEx(resourceName, idQuery, reset, options))
        {}

		/// <summary>
		/// Public method: Close
		/// Closes the PCI Express driver and deallocates the instrument driver session. If the session is not already closed, 
		/// the driver continues the supplied operation even if one is pending (such as a flash update); any uncompleted operations 
		/// also complete in the background.
		/// </summary>
        public void Close()
        {
            CppApi.Close();
        }

        /// <summary>
        /// The as cast yields null for any other bridge type, and every member would then throw
        /// NullReferenceException.
        /// </summary>
        private Keysight.KtM9353A.Bridge.KtM9353AEx CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AEx; } }

        /// <summary>
        /// instance - The instrument driver session.
        /// </summary>
        public KtM9353AEx(IntPtr instance) : this("", null, new Keysight.KtM9353A.Bridge.KtM9353AEx(instance)) 
        {}

		public IntPtr Instance
		{
			// Asked of the bridge on every read rather than stored.
			get { return CppApi.GetInstance(); }
		}

    }
}
