// Stand-in for the driver bridge's memory blocks, memory writers and memory readers on the simulated module.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Keysight.KtM9353A.Bridge
{
    public class KtM9353AExMemoryBlockCollection : Dictionary<string, KtM9353AExMemoryBlock>
    {
        internal KtM9353AExMemoryBlockCollection()
        {
            Add("Ram", new KtM9353AExMemoryBlock("Ram", false));
            Add("Nvram", new KtM9353AExMemoryBlock("Nvram", true));
        }
    }

    public class KtM9353AExMemoryBlock
    {
        private const int BlockSize = 65536;
        private const int ReadWriteAccess = 3;
        private const int ValidStatus = 0;

        private readonly MemoryArea mArea = new MemoryArea(BlockSize);

        internal KtM9353AExMemoryBlock(string name, bool isNonvolatile)
        {
            Name = name;
            IsNonvolatile = isNonvolatile;
        }

        public int AccessType
        {
            get { return ReadWriteAccess; }
        }

        public bool IsNonvolatile { get; private set; }

        public long Size
        {
            get { return mArea.Size; }
        }

        public int Status
        {
            get { return ValidStatus; }
        }

        public int WriteProtectMode { get; set; }

        public string Name { get; private set; }

        // Counts are in bytes, as the API's comments say, for every width.
        public void Read8(long address, long count, ref byte[] data)
        {
            data = Array.ConvertAll(mArea.ReadMany(address, count, 1), value => (byte)value);
        }

        public void Read16(long address, long count, ref short[] data)
        {
            data = Array.ConvertAll(mArea.ReadMany(address, count, 2), value => (short)value);
        }

        public void Read32(long address, long count, ref int[] data)
        {
            data = Array.ConvertAll(mArea.ReadMany(address, count, 4), value => (int)value);
        }

        public void Write8(long address, long count, byte[] data)
        {
            Write(address, count, 1, Array.ConvertAll(data, value => (long)value));
        }

        public void Write16(long address, long count, short[] data)
        {
            Write(address, count, 2, Array.ConvertAll(data, value => (long)value));
        }

        public void Write32(long address, long count, int[] data)
        {
            Write(address, count, 4, Array.ConvertAll(data, value => (long)value));
        }

        public bool Test(long startAddress, int blockSizeInByte, long numberOfBlocks, int seed, out string results)
        {
            long end = blockSizeInByte == 0 || numberOfBlocks == 0 ? Size : startAddress + blockSizeInByte * numberOfBlocks;
            long count = end - startAddress;
            byte[] saved = null;
            byte[] readBack = null;
            Read8(startAddress, count, ref saved);
            var pattern = new byte[count];
            new Random(seed).NextBytes(pattern);
            Write8(startAddress, count, pattern);
            Read8(startAddress, count, ref readBack);
            Write8(startAddress, count, saved);
            bool passed = readBack.SequenceEqual(pattern);
            results = Name + ": " + count + " bytes from address " + startAddress + (passed ? " passed" : " failed");
            return passed;
        }

        private void Write(long address, long count, int width, long[] values)
        {
            Check.That(WriteProtectMode == 0, "Memory block " + Name + " is write-protected.");
            mArea.WriteMany(address, count, width, values);
        }
    }

    // The transfer queue that memory writers and readers share. The samples they move go to and from
    // FPGA players and capture engines that the simulated module does not model.
    public abstract class MemoryTransferQueue
    {
        private const int SampleBitWidth = 64;

        private int mQueued;
        private bool mRepeating;

        internal MemoryTransferQueue(string name)
        {
            Name = name;
        }

        public int BitWidth
        {
            get { return SampleBitWidth; }
        }

        public string Name { get; private set; }

        public void Configure(long baseAddress, int length, bool isAppend)
        {
            mQueued = isAppend ? mQueued + 1 : 1;
        }

        // A single run completes at once; a repeating one goes on until Stop.
        public void Go(bool isRepeating)
        {
            mRepeating = isRepeating;
            if (!isRepeating)
            {
                mQueued = 0;
            }
        }

        public void Stop()
        {
            mRepeating = false;
            mQueued = 0;
        }

        public bool IsDone()
        {
            return !mRepeating && mQueued == 0;
        }

        public bool WaitForDone(int timeout)
        {
            return IsDone();
        }
    }

    public class KtM9353AExMemoryWriterCollection : Dictionary<string, KtM9353AExMemoryWriter>
    {
        internal KtM9353AExMemoryWriterCollection()
        {
            Add("Writer1", new KtM9353AExMemoryWriter("Writer1"));
            Add("Writer2", new KtM9353AExMemoryWriter("Writer2"));
        }
    }

    public class KtM9353AExMemoryWriter : MemoryTransferQueue
    {
        internal KtM9353AExMemoryWriter(string name)
            : base(name)
        {
        }
    }

    public class KtM9353AExMemoryReaderCollection : Dictionary<string, KtM9353AExMemoryReader>
    {
        internal KtM9353AExMemoryReaderCollection()
        {
            Add("Reader1", new KtM9353AExMemoryReader("Reader1"));
            Add("Reader2", new KtM9353AExMemoryReader("Reader2"));
        }
    }

    public class KtM9353AExMemoryReader : MemoryTransferQueue
    {
        internal KtM9353AExMemoryReader(string name)
            : base(name)
        {
        }
    }
}
