using System;
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    /// <summary>
    /// Node for a two-channel DAC, with one write method per channel.
    /// </summary>
    public class KtM9353AExPeripheralCollectionAd5312 : KapiTreeNode
    {
        internal KtM9353AExPeripheralCollectionAd5312(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
        }


        /// <summary>
        /// Public method: WriteVoltageDacA
        /// Write a DAC A voltage
        /// </summary>
        public void WriteVoltageDacA(Int16 voltage)
        {
            // Int16 limits the argument to -32768..32767; no range check happens here.
            CppApi.WriteVoltageDacA(voltage);
        }

        /// <summary>
        /// voltage - DAC B voltage in millivolts.
        ///
        /// Public method: WriteVoltageDacB
        /// Write a DAC B voltage
        /// </summary>
        public void WriteVoltageDacB(Int16 voltage)
        {
            // In millivolts, 1.5 V is passed as 1500, and the Int16 type caps the value at 32767
            // mV.
            CppApi.WriteVoltageDacB(voltage);
        }
        private Keysight.KtM9353A.Bridge.KtM9353AExPeripheralCollectionAd5312 CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExPeripheralCollectionAd5312; } }

    }
}
