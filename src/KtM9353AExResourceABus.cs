/*
 * Puts a Bridge.KtM9353AExResourceABus object into the KAPI tree and forwards name lookup, limit
 * queries and measurement calls to it. Names are passed as strings, and the same name is used to
 * get limits, units and a measurement. This class keeps no state and does not check any argument
 * against the limits the bridge reports.
 */
using Keysight.ApiCoreLibraries;
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Bridge = Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExResourceABus : KapiTreeNode
    {
        #region Constructors

        internal KtM9353AExResourceABus(String name, KapiTreeNode parent, object cppApiObject) : base(name, parent, cppApiObject)
        {
        }

        #endregion

        #region Properties for child objects (< ApiRole:Property category="Child Object" />)

        #endregion

        #region Simple and 1D array public properties (< ApiRole:Property />


        #endregion

        #region Public Methods (< ApiRole:Function />)
        /// <summary>
        /// All five limits come back as out parameters filled by the bridge for the given name.
        /// Measure below does not check its arguments against them.
        /// </summary>
        public void GetLimits(String name, out Double clockRate, out int minClockDivisor, out int maxClockDivisor, out int maxSamples, out int maxAverages)
        {
            CppApi.GetLimits(name, out clockRate, out minClockDivisor, out maxClockDivisor, out maxSamples, out maxAverages);
        }

        /// <summary>
        /// Returns a single String, not an array. Any separator between names is set by the bridge,
        /// and GetNamesByCategory below returns the same form.
        /// </summary>
        public String GetNames()
        {
            return CppApi.GetNames();
        }

        public String GetUnits(String name)
        {
            return CppApi.GetUnits(name);
        }

        /// <summary>
        /// The period, average, ignore and point counts go to the bridge unchecked, and the
        /// returned Double array is passed back as-is.
        /// </summary>
        public Double[] Measure(String name, int samplePeriod, int averages, int ignoreN, int points)
        {
            return CppApi.Measure(name, samplePeriod, averages, ignoreN, points);
        }

        public String GetNamesByCategory(ABusNodeCategoryEx category)
        {
            return CppApi.GetNamesByCategory(category);
        }


        #endregion

        #region Underlying C++ API. This is used for inter-operation, and should NOT be public.

        /// <summary>
        /// A failed cast turns each call above into a NullReferenceException.
        /// </summary>
        private Bridge.KtM9353AExResourceABus CppApi
        {
            get
            {
                return _cppApiObject as Bridge.KtM9353AExResourceABus;
            }
        }

        #endregion
    }
}
