/*
 * Puts a Bridge.KtM9353AExResourceFileSystem object into the KAPI tree and forwards file and
 * storage calls to it. The properties report space and a catalog, and Count with Name(index) lets
 * callers list entries by position. The methods read, write, copy and delete files by name.
 * Nothing is cached, so each count, name or size reflects the bridge at the moment of the call.
 */
using Keysight.ApiCoreLibraries;
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Bridge = Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExResourceFileSystem : KapiTreeNode
    {
        #region Constructors

        internal KtM9353AExResourceFileSystem(String name, KapiTreeNode parent, object cppApiObject) : base(name, parent, cppApiObject)
        {
        }

        #endregion

        #region Properties for child objects (< ApiRole:Property category="Child Object" />)

        #endregion

        #region Simple and 1D array public properties (< ApiRole:Property />

        /// <summary>
        /// Read and written through the bridge. No check is made here that the string names a valid
        /// file system.
        /// </summary>
        public String ActiveFileSystem
        {
            get
            {
                return CppApi.ActiveFileSystem;
            }
            set
            {
                CppApi.ActiveFileSystem = value;
            }
        }


        /// <summary>
        /// Available and Capacity are ints from the bridge; their unit is not set at this layer.
        /// </summary>
        public int Available
        {
            get
            {
                return CppApi.Available;
            }
        }


        public int Capacity
        {
            get
            {
                return CppApi.Capacity;
            }
        }


        /// <summary>
        /// Returned as one string straight from the bridge, with no parsing here.
        /// </summary>
        public String Catalog
        {
            get
            {
                return CppApi.Catalog;
            }
        }


        /// <summary>
        /// Count pairs with Name(index). Since both are read live, a write or delete between the
        /// two calls can shift which index holds which name.
        /// </summary>
        public int Count
        {
            get
            {
                return CppApi.Count;
            }
        }


        #endregion

        #region Public Methods (< ApiRole:Function />)
        /// <summary>
        /// Forwarded with no arguments; nothing in this class queues the other calls before it.
        /// </summary>
        public void Apply()
        {
            CppApi.Apply();
        }

        public void Delete(String filename)
        {
            CppApi.Delete(filename);
        }

        public void Load(String source, String destination)
        {
            CppApi.Load(source, destination);
        }

        /// <summary>
        /// A method rather than an indexer. The index goes to the bridge unchecked, so out-of-range
        /// handling is the bridge's.
        /// </summary>
        public String Name(int index)
        {
            return CppApi.Name(index);
        }

        /// <summary>
        /// Returns the whole file as one byte array from the bridge.
        /// </summary>
        public Byte[] Read(String filename)
        {
            return CppApi.Read(filename);
        }

        public void Save(String source, String destination)
        {
            CppApi.Save(source, destination);
        }

        /// <summary>
        /// The byte array is passed as-is; a null or empty array is not rejected here.
        /// </summary>
        public void Write(String filename, Byte[] data)
        {
            CppApi.Write(filename, data);
        }


        #endregion

        #region Underlying C++ API. This is used for inter-operation, and should NOT be public.

        /// <summary>
        /// A failed cast makes each member above throw NullReferenceException.
        /// </summary>
        private Bridge.KtM9353AExResourceFileSystem CppApi
        {
            get
            {
                return _cppApiObject as Bridge.KtM9353AExResourceFileSystem;
            }
        }

        #endregion
    }
}
