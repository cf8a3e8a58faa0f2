/*
 * Puts a Bridge.KtM9353AExPeripheralCollectionMaxim1031 object into the KAPI tree and forwards an
 * averaging setting plus two reads to it. No state is kept here; each access casts the inherited
 * _cppApiObject field again through CppApi. Any effect of Averaging on the reads happens inside
 * the bridge.
 */
using Keysight.ApiCoreLibraries;
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Bridge = Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExPeripheralCollectionMaxim1031 : KapiTreeNode
    {
        #region Constructors

        internal KtM9353AExPeripheralCollectionMaxim1031(String name, KapiTreeNode parent, object cppApiObject) : base(name, parent, cppApiObject)
        {
        }

        #endregion

        #region Properties for child objects (< ApiRole:Property category="Child Object" />)

        #endregion

        #region Simple and 1D array public properties (< ApiRole:Property />

        /// <summary>
        /// Set and read through the bridge on every access. No range check is made here, so zero or
        /// negative counts reach the bridge unchanged.
        /// </summary>
        public int Averaging
        {
            get
            {
                return CppApi.Averaging;
            }
            set
            {
                CppApi.Averaging = value;
            }
        }


        #endregion

        #region Public Methods (< ApiRole:Function />)
        /// <summary>
        /// The short pin number is passed through unchecked. Out-of-range pins are handled, if at
        /// all, by the bridge.
        /// </summary>
        public Double ReadChannel(short pin)
        {
            return CppApi.ReadChannel(pin);
        }

        public Double ReadTemperature()
        {
            return CppApi.ReadTemperature();
        }


        #endregion

        #region Underlying C++ API. This is used for inter-operation, and should NOT be public.

        /// <summary>
        /// Recast on each access; a stored object of another type makes every call above throw
        /// NullReferenceException.
        /// </summary>
        private Bridge.KtM9353AExPeripheralCollectionMaxim1031 CppApi
        {
            get
            {
                return _cppApiObject as Bridge.KtM9353AExPeripheralCollectionMaxim1031;
            }
        }

        #endregion
    }
}
