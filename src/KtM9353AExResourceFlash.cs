/*
 * Puts a Bridge.KtM9353AExResourceFlash object into the KAPI tree and exposes stored identity and
 * calibration fields, options and a write call. Most properties can be read and written. Seed,
 * Version and WriteCount are read-only. Adjustment, verification and option entries are changed
 * through Add, Delete and Remove methods. Write takes a write type and an authorization string.
 * This class holds none of these values itself.
 */
using Keysight.ApiCoreLibraries;
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Bridge = Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExResourceFlash : KapiTreeNode
    {
        #region Constructors

        internal KtM9353AExResourceFlash(String name, KapiTreeNode parent, object cppApiObject) : base(name, parent, cppApiObject)
        {
        }

        #endregion

        #region Properties for child objects (< ApiRole:Property category="Child Object" />)

        #endregion

        #region Simple and 1D array public properties (< ApiRole:Property />

        /// <summary>
        /// Date fields here are plain strings. No parsing or format check happens in this wrapper.
        /// </summary>
        public String AdjustmentDate
        {
            get
            {
                return CppApi.AdjustmentDate;
            }
            set
            {
                CppApi.AdjustmentDate = value;
            }
        }


        /// <summary>
        /// A 64-bit integer passed through unchanged. AddOption and RemoveOption below change
        /// options by name instead.
        /// </summary>
        public Int64 HardwareOptions
        {
            get
            {
                return CppApi.HardwareOptions;
            }
            set
            {
                CppApi.HardwareOptions = value;
            }
        }


        public String ManufacturingNumber
        {
            get
            {
                return CppApi.ManufacturingNumber;
            }
            set
            {
                CppApi.ManufacturingNumber = value;
            }
        }


        /// <summary>
        /// Read-only through this class, with no setter offered.
        /// </summary>
        public String Seed
        {
            get
            {
                return CppApi.Seed;
            }
        }


        public String SerialNumber
        {
            get
            {
                return CppApi.SerialNumber;
            }
            set
            {
                CppApi.SerialNumber = value;
            }
        }


        public String VerificationDate
        {
            get
            {
                return CppApi.VerificationDate;
            }
            set
            {
                CppApi.VerificationDate = value;
            }
        }


        public String Version
        {
            get
            {
                return CppApi.Version;
            }
        }


        /// <summary>
        /// Read-only and fetched from the bridge each time, so it reflects writes made by any
        /// caller, not only through this node.
        /// </summary>
        public int WriteCount
        {
            get
            {
                return CppApi.WriteCount;
            }
        }


        #endregion

        #region Public Methods (< ApiRole:Function />)
        /// <summary>
        /// The value string is forwarded unchanged. Its format is the bridge's to define and check.
        /// </summary>
        public void AddAdjustmentInformation(String value)
        {
            CppApi.AddAdjustmentInformation(value);
        }

        public void AddOption(String name)
        {
            CppApi.AddOption(name);
        }

        public void AddVerificationInformation(String value)
        {
            CppApi.AddVerificationInformation(value);
        }

        /// <summary>
        /// Forwarded with no arguments. Nothing local is cleared because nothing is held here.
        /// </summary>
        public void Clear()
        {
            CppApi.Clear();
        }

        public void DeleteAdjustmentInformation(String value)
        {
            CppApi.DeleteAdjustmentInformation(value);
        }

        public void DeleteVerificationInformation(String value)
        {
            CppApi.DeleteVerificationInformation(value);
        }

        public void RemoveOption(String name)
        {
            CppApi.RemoveOption(name);
        }

        /// <summary>
        /// Returns the bridge's Boolean for the named capability without looking at HardwareOptions
        /// in this class.
        /// </summary>
        public Boolean VerifyCapability(String name)
        {
            return CppApi.VerifyCapability(name);
        }

        /// <summary>
        /// Both the write type and the authorization string go to the bridge unchecked. Any
        /// rejection comes back from the bridge call.
        /// </summary>
        public void Write(FlashWriteTypeEx writeType, String authorization)
        {
            CppApi.Write(writeType, authorization);
        }


        #endregion

        #region Underlying C++ API. This is used for inter-operation, and should NOT be public.

        /// <summary>
        /// If the cast gives null, every property and method above throws NullReferenceException.
        /// </summary>
        private Bridge.KtM9353AExResourceFlash CppApi
        {
            get
            {
                return _cppApiObject as Bridge.KtM9353AExResourceFlash;
            }
        }

        #endregion
    }
}
