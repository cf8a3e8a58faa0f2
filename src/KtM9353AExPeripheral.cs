using System;
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    /// <summary>
    /// Generic peripheral node addressed by register offset. Read and Write pass offsets and values
    /// to the bridge with no checks here.
    /// </summary>
    public class KtM9353AExPeripheral : KapiTreeNode
    {
        internal KtM9353AExPeripheral(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
        }


        /// <summary>
        /// Public property: Name
        /// Returns the physical instrument identifier of the hardware specified in the Virtual Resource Name parameter.
        /// </summary>
        public string Name
        {
            get { return CppApi.Name;  }
        }

        /// <summary>
        /// Public method: Initialize
        /// Initialize
        /// </summary>
        public void Initialize()
        {
            CppApi.Initialize();
        }

        /// <summary>
        /// offset - Offset to read
        ///
        /// Public method: Read
        /// Read
        /// </summary>
        public Int32 Read(Int32 offset)
        {
            return CppApi.Read(offset);
        }

        /// <summary>
        /// description - A description of the test result.
        ///
        /// Public method: Test
        /// Test
        /// </summary>
        public bool Test(out string description)
        {
            // Both the bool and description come from one bridge call, so they always describe the
            // same test run.
            return CppApi.Test(out description);
        }

        /// <summary>
        /// offset - Offset to write
        /// value - Value to write
        ///
        /// Public method: Write
        /// Write
        /// </summary>
        public void Write(Int32 offset, Int32 value)
        {
            CppApi.Write(offset, value);
        }
        /// <summary>
        /// Null when the stored object is another type, and every member then throws
        /// NullReferenceException.
        /// </summary>
        private Keysight.KtM9353A.Bridge.KtM9353AExPeripheral CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExPeripheral; } }

    }
}
