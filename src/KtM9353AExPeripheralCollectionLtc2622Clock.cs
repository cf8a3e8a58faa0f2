using System;
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    /// <summary>
    /// Node for a four-channel DAC; index 4 addresses all channels at once.
    /// </summary>
    public class KtM9353AExPeripheralCollectionLtc2622Clock : KapiTreeNode
    {
        internal KtM9353AExPeripheralCollectionLtc2622Clock(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
        }


        /// <summary>
        /// dac - If {0, 1, 2, 3 }, write DAC A, B, C or D register.  If 4, write to all DAC channels.
        ///
        /// Public method: Update
        /// Force DAC register write.
        /// </summary>
        public void Update(Int16 dac)
        {
            // For example, dac 2 selects register C. Update takes no value and pairs with an
            // earlier Write to the same index.
            CppApi.Update(dac);
        }

        /// <summary>
        /// dac - If {0, 1, 2, 3 }, write DAC A, B, C or D register.  If 4, write to all DAC channels.
        /// value - The value to be written.
        ///
        /// Public method: Write
        /// Write DAC register.
        /// </summary>
        public void Write(Int16 dac, Int16 value)
        {
            CppApi.Write(dac, value);
        }

        /// <summary>
        /// dac - If {0, 1, 2, 3 }, write DAC A, B, C or D register.  If 4, write to all DAC channels.
        /// value - The value to be written.
        ///
        /// Public method: WriteAndUpdate
        /// Write and update DAC register.
        /// </summary>
        public void WriteAndUpdate(Int16 dac, Int16 value)
        {
            // Combines Write and Update in one call for the same dac index.
            CppApi.WriteAndUpdate(dac, value);
        }
        /// <summary>
        /// Null when the stored object is another type, and every member then throws
        /// NullReferenceException.
        /// </summary>
        private Keysight.KtM9353A.Bridge.KtM9353AExPeripheralCollectionLtc2622Clock CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExPeripheralCollectionLtc2622Clock; } }

    }
}
