using System;
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    /// <summary>
    /// Node for one writer. Configure queues segments, Go starts writing them, Stop halts, and
    /// IsDone and WaitForDone report completion.
    /// </summary>
    public class KtM9353AExMemoryWriter : KapiTreeNode
    {

        internal KtM9353AExMemoryWriter(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
        }

        /// <summary>
        /// Public property: BitWidth
        /// Gets the writer bit width size (number of bits per sample).
        /// </summary>
        public int BitWidth
        {
            get { return CppApi.BitWidth;  }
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
        /// baseAddress - Fpga address to read first sample from.
        /// length - Length of a applicable.
        /// isAppend - Queue samples after current samples, eventually merging into a long read.
        ///
        /// Public method: Configure
        /// Configure writer.
        /// </summary>
        public void Configure(Int64 baseAddress, Int32 length, bool isAppend)
        {
            CppApi.Configure(baseAddress, length, isAppend);
        }

        /// <summary>
        /// isRepeating - Indicates whether acquisitions run continuously (continuous mode is true).
        ///
        /// Public method: Go
        /// Begin writing to player.
        /// </summary>
        public void Go(bool isRepeating)
        {
            // With isRepeating true, writing keeps running, so completion may only be reported
            // after Stop.
            CppApi.Go(isRepeating);
        }

        /// <summary>
        /// Public method: Stop
        /// Stop writing data.
        /// </summary>
        public void Stop()
        {
            CppApi.Stop();
        }

        /// <summary>
        /// Public method: IsDone
        /// Returns true when the list of waveforms is empty and no data capture is in progress.
        /// </summary>
        public bool IsDone()
        {
            return CppApi.IsDone();
        }

        /// <summary>
        /// timeout - Timeout in milliseconds.
        ///
        /// Public method: WaitForDone
        /// Wait for queue to become done or timeout.  Returns true if last operation returned Ok status and the list is empty.
        /// </summary>
        public bool WaitForDone(int timeout)
        {
            // False means either a timeout or a non-Ok last status, and the bool alone cannot tell
            // which. Calling IsDone afterwards shows whether the queue drained.
            return CppApi.WaitForDone(timeout);
        }

        /// <summary>
        /// Null for any other object type, and every member then throws NullReferenceException.
        /// </summary>
        private Keysight.KtM9353A.Bridge.KtM9353AExMemoryWriter CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExMemoryWriter; } }

    }
}
