using System;
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    /// <summary>
    /// Node for a single-select switch device: at most one switch is closed at a time.
    /// </summary>
    public class KtM9353AExPeripheralCollectionAdg738 : KapiTreeNode
    {
        internal KtM9353AExPeripheralCollectionAdg738(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
        }


        /// <summary>
        /// Public method: OpenAll
        /// Open all switches in a ADG738 device.
        /// </summary>
        public void OpenAll()
        {
            CppApi.OpenAll();
        }

        /// <summary>
        /// switchSelect - Specify the switch to close (1 .. NumberOfSwitches), leave other switches open.
        ///
        /// Public method: Select
        /// Close a single switch in an ADG738 device.
        /// </summary>
        public void Select(Int32 switchSelect)
        {
            // switchSelect is 1-based, so 1 closes the first switch and 0 is below the documented
            // range.
            CppApi.Select(switchSelect);
        }
        /// <summary>
        /// Null for any other object type, and every member then throws NullReferenceException.
        /// </summary>
        private Keysight.KtM9353A.Bridge.KtM9353AExPeripheralCollectionAdg738 CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExPeripheralCollectionAdg738; } }

    }
}
