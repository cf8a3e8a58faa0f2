using System;
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    /// <summary>
    /// Node for one memory region. Reads, writes and tests go straight to the bridge, which reports
    /// unreadable, unwritable or stale blocks.
    /// </summary>
    public class KtM9353AExMemoryBlock : KapiTreeNode
    {

        internal KtM9353AExMemoryBlock(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
        }

        /// <summary>
        /// Public property: AccessType
        /// Get the access type for this memory block.
        /// </summary>
        public int AccessType
        {
            // Raw integer code from the bridge; no enum mapping is applied here.
            get { return CppApi.AccessType;  }
        }
        /// <summary>
        /// Public property: IsNonvolatile
        /// Determine if this memory block is non-volatile.
        /// </summary>
        public bool IsNonvolatile
        {
            get { return CppApi.IsNonvolatile;  }
        }
        /// <summary>
        /// Public property: Size
        /// Gets the count of bytes in this memory block.
        /// </summary>
        public Int64 Size
        {
            // Int64, like the address and count arguments below, so sizes past Int32.MaxValue
            // (about 2 GB) fit.
            get { return CppApi.Size;  }
        }
        /// <summary>
        /// Public property: Status
        /// Get the status of this memory block.
        /// </summary>
        public int Status
        {
            get { return CppApi.Status;  }
        }
        /// <summary>
        /// Public property: WriteProtectMode
        /// Get or set the write protect mode for this memory block.
        /// </summary>
        public int WriteProtectMode
        {
            // The only settable property in this class. The value goes to the bridge with no range
            // check here.
            get { return CppApi.WriteProtectMode;  }
            set { CppApi.WriteProtectMode=value; }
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
        /// address - The base address from which the device starts reading bytes.
        /// count - The number of bytes to read.
        ///
        /// Public method: Read32
        /// Read a portion of this memory block into integer array.  An error is returned if the block is not readable.  An error is returned if the contents of the block are no longer valid.
        /// </summary>
        public void Read32(Int64 address, Int64 count, ref Int32[] data)
        {
            // data is passed by ref, so the bridge may assign a new array. Read the caller's
            // variable after the call rather than an earlier copy of the reference.
            CppApi.Read32(address, count, ref data);
        }

        /// <summary>
        /// address - The base address from which the device starts reading bytes.
        /// count - The number of bytes to read.
        ///
        /// Public method: Read8
        /// Read a portion of this memory block into byte array.  An error is returned if the block is not readable.  An error is returned if the contents of the block are no longer valid.
        /// </summary>
        public void Read8(Int64 address, Int64 count, ref byte[] data)
        {
            // Same ref contract as Read32, with one byte per element.
            CppApi.Read8(address, count, ref data);
        }

        /// <summary>
        /// startAddress - the block relative starting address of the test.
        /// blockSizeInByte - the block size of the test area, if 0, end at block end
        /// numberOfBlocks - This parameter is the amount of blocks, if 0, end at block end.
        /// seed - an uniq seed for random generator
        ///
        /// Public method: Test
        /// Test this memory block.
        /// </summary>
        public bool Test(Int64 startAddress, Int32 blockSizeInByte, Int64 numberOfBlocks, Int32 seed, out string results)
        {
            // Passing 0 for blockSizeInByte or numberOfBlocks extends the test to the block end.
            // results carries the bridge's text output alongside the bool.
            return CppApi.Test(startAddress, blockSizeInByte, numberOfBlocks, seed, out results);
        }

        /// <summary>
        /// address - The base address from which the device starts writing bytes.
        /// count - The number of bytes to write.
        /// data - The data that is written to the device.
        ///
        /// Public method: Write32
        /// Write a portion of this memory block from integer array.  An error is returned if the block is not writable.
        /// </summary>
        public void Write32(Int64 address, Int64 count, Int32[] data)
        {
            // The array is passed as given; this wrapper neither copies it nor checks its length
            // against count.
            CppApi.Write32(address, count, data);
        }

        /// <summary>
        /// address - The base address from which the device starts writing bytes.
        /// count - The number of bytes to write.
        /// data - The data that is written to the device.
        ///
        /// Public method: Write8
        /// Write a portion of this memory block from byte array.  An error is returned if the block is not writable.
        /// </summary>
        public void Write8(Int64 address, Int64 count, byte[] data)
        {
            CppApi.Write8(address, count, data);
        }

        /// <summary>
        /// address - The base address from which the device starts reading bytes.
        /// count - The number of bytes to read.
        ///
        /// Public method: Read16
        /// Read a portion of this memory block into short array.  An error is returned if the block is not readable.  An error is returned if the contents of the block are no longer valid.
        /// </summary>
        public void Read16(Int64 address, Int64 count, ref short[] data)
        {
            // Same ref contract as Read32, with 16-bit elements.
            CppApi.Read16(address, count, ref data);
        }

        /// <summary>
        /// address - The base address from which the device starts writing bytes.
        /// count - The number of bytes to write.
        /// data - The data that is written to the device.
        ///
        /// Public method: Write16
        /// Write a portion of this memory block from short array.  An error is returned if the block is not writable.
        /// </summary>
        public void Write16(Int64 address, Int64 count, short[] data)
        {
            // As with Write32, no copy or length check happens here.
            CppApi.Write16(address, count, data);
        }

        /// <summary>
        /// Null when the stored object is another type, and every member then throws
        /// NullReferenceException.
        /// </summary>
        private Keysight.KtM9353A.Bridge.KtM9353AExMemoryBlock CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExMemoryBlock; } }

    }
}
