using System;
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    /// <summary>
    /// Switch node worked in pairs. SelectSwitchPairs has to run once before Close, Open or OpenAll
    /// change positions.
    /// </summary>
    public class KtM9353AExPeripheralCollectionAdg1414 : KapiTreeNode
    {
        internal KtM9353AExPeripheralCollectionAdg1414(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
        }


        /// <summary>
        /// switches - A mask indicating which pair of switches to close.
        ///
        /// Public method: Close
        /// Close a switch pair.
        /// </summary>
        public void Close(Int16 switches)
        {
            // The mask lets one call name more than one pair.
            CppApi.Close(switches);
        }

        /// <summary>
        /// switches - A mask indicating which pair of switches to open.
        ///
        /// Public method: Open
        /// Open a switch pair.
        /// </summary>
        public void Open(Int16 switches)
        {
            // Takes the same mask form as Close.
            CppApi.Open(switches);
        }

        /// <summary>
        /// Public method: OpenAll
        /// Open all switch pairs.
        /// </summary>
        public void OpenAll()
        {
            CppApi.OpenAll();
        }

        /// <summary>
        /// closeS1_2 - Controls the state of S1 and S2.
        /// closeS3_4 - Controls the state of S3 and S4.
        /// closeS5_6 - Controls the state of S5 and S6.
        /// closeS7_8 - Controls the state of S7 and S8.
        ///
        /// Public method: SelectSwitchPairs
        /// Your program must call this function at least once before changing switch positions.
        /// </summary>
        public void SelectSwitchPairs(bool closeS1_2, bool closeS3_4, bool closeS5_6, bool closeS7_8)
        {
            // Each flag covers two switches together, so S1 and S2 cannot be set apart through
            // this call.
            CppApi.SelectSwitchPairs(closeS1_2, closeS3_4, closeS5_6, closeS7_8);
        }
        /// <summary>
        /// Null when the stored object is another type, and every member then throws
        /// NullReferenceException.
        /// </summary>
        private Keysight.KtM9353A.Bridge.KtM9353AExPeripheralCollectionAdg1414 CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExPeripheralCollectionAdg1414; } }

    }
}
