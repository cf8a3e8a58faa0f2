/*
 * Gives the peripheral collection a node that passes a device reset on to the matching bridge
 * object; the collection builds it from its bridge Ad9520_ member.
 */
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExPeripheralCollectionAd9520 : KapiTreeNode
    {
        internal KtM9353AExPeripheralCollectionAd9520(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
        }


        /// <summary>
        /// Public method: DeviceReset
        /// Reset device to default state.
        /// </summary>
        public void DeviceReset()
        {
            // No state is held on this side, so nothing here changes when the device resets.
            CppApi.DeviceReset();
        }
        private Keysight.KtM9353A.Bridge.KtM9353AExPeripheralCollectionAd9520 CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExPeripheralCollectionAd9520; } }

    }
}
