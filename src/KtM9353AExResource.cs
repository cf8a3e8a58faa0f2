/*
 * Builds one resource node of the tree, wrapping a Bridge.KtM9353AExResource object. The
 * constructor creates a fixed set of child wrappers, each over a bridge sub-object taken from this
 * resource's bridge. The public methods forward Apply, Initialize and string key/value access
 * unchanged. The child properties have private setters and are assigned only in the constructor,
 * so each child stays the same object for the life of this node.
 */
using Keysight.ApiCoreLibraries;
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Bridge = Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExResource : KapiTreeNode
    {
        #region Constructors

        /// <summary>
        /// The base constructor runs first and stores cppApiObject. That must happen before these
        /// lines, because each one reads CppApi, which is cast from that stored object.
        /// </summary>
        internal KtM9353AExResource(String name, KapiTreeNode parent, object cppApiObject) : base(name, parent, cppApiObject)
        {
            // Each child gets an empty name, this node as parent and the bridge's matching
            // underscored sub-object. If the cast gives null, this first line throws
            // NullReferenceException and construction stops before any child exists.
            this.ABus = new KtM9353AExResourceABus("", this, this.CppApi.ABus_);
            this.Event = new KtM9353AExResourceEvent("", this, this.CppApi.Event_);
            this.FileSystem = new KtM9353AExResourceFileSystem("", this, this.CppApi.FileSystem_);
            this.Flash = new KtM9353AExResourceFlash("", this, this.CppApi.Flash_);
            this.IO = new KtM9353AExResourceIO("", this, this.CppApi.IO_);
            this.Licensing = new KtM9353AExResourceLicensing("", this, this.CppApi.Licensing_);
            this.Logging = new KtM9353AExResourceLogging("", this, this.CppApi.Logging_);
            this.Recording = new KtM9353AExResourceRecording("", this, this.CppApi.Recording_);
            this.Register = new KtM9353AExResourceRegister("", this, this.CppApi.Register_);
            this.MemoryBlocks = new KtM9353AExMemoryBlockCollection("", this, this.CppApi.MemoryBlocks_);
            this.Peripherals = new KtM9353AExPeripheralCollection("", this, this.CppApi.Peripherals_);
            this.RawTriggers = new KtM9353AExRawTriggerCollection("", this, this.CppApi.RawTriggers_);
            this.Boards = new KtM9353AExBoardCollection("", this, this.CppApi.Boards_);
            this.Action = new KtM9353AExResourceAction("", this, this.CppApi.Action_);
            this.Crossbar = new KtM9353AExResourceCrossbar("", this, this.CppApi.Crossbar_);
            this.MemoryWriters = new KtM9353AExMemoryWriterCollection("", this, this.CppApi.MemoryWriters_);
            this.MemoryReaders = new KtM9353AExMemoryReaderCollection("", this, this.CppApi.MemoryReaders_);
            this.Sequencer = new KtM9353AExResourceSequencer("", this, this.CppApi.Sequencer_);
            this.Fireflys = new KtM9353AExFireflyCollection("", this, this.CppApi.Fireflys_);
            // All twenty children are created eagerly here rather than on first access. Adding a
            // child therefore means adding both a line here and a property below.
            this.RemoteHeads = new KtM9353AExRemoteHeadCollection("", this, this.CppApi.RemoteHeads_);
        }

        #endregion

        #region Properties for child objects (< ApiRole:Property category="Child Object" />)

        /// <summary>
        /// Like every child property here, the setter is private and used only by the constructor,
        /// so callers always see the instance built there.
        /// </summary>
        public KtM9353AExResourceABus ABus { get; private set; }

        public KtM9353AExResourceEvent Event { get; private set; }

        public KtM9353AExResourceFileSystem FileSystem { get; private set; }

        public KtM9353AExResourceFlash Flash { get; private set; }

        public KtM9353AExResourceIO IO { get; private set; }

        public KtM9353AExResourceLicensing Licensing { get; private set; }

        public KtM9353AExResourceLogging Logging { get; private set; }

        public KtM9353AExResourceRecording Recording { get; private set; }

        public KtM9353AExResourceRegister Register { get; private set; }

        public KtM9353AExMemoryBlockCollection MemoryBlocks { get; private set; }

        public KtM9353AExPeripheralCollection Peripherals { get; private set; }

        public KtM9353AExRawTriggerCollection RawTriggers { get; private set; }

        public KtM9353AExBoardCollection Boards { get; private set; }

        public KtM9353AExResourceAction Action { get; private set; }

        public KtM9353AExResourceCrossbar Crossbar { get; private set; }

        public KtM9353AExMemoryWriterCollection MemoryWriters { get; private set; }

        public KtM9353AExMemoryReaderCollection MemoryReaders { get; private set; }

        public KtM9353AExResourceSequencer Sequencer { get; private set; }

        public KtM9353AExFireflyCollection Fireflys { get; private set; }

        public KtM9353AExRemoteHeadCollection RemoteHeads { get; private set; }

        #endregion

        #region Simple and 1D array public properties (< ApiRole:Property />

        /// <summary>
        /// Read from the bridge each time, not stored at construction.
        /// </summary>
        public String Name
        {
            get
            {
                return CppApi.Name;
            }
        }


		#endregion

		#region Unsupported (by IVI-KAPI VS Extension) simple read/write properties

		

		#endregion

		#region Public Methods (< ApiRole:Function />)
        /// <summary>
        /// Forwarded with no arguments. Nothing in this class collects or orders pending settings
        /// before the call.
        /// </summary>
        public void Apply()
        {
            CppApi.Apply();
        }

        /// <summary>
        /// Keys and values are plain strings passed straight through. An unknown key is handled by
        /// the bridge, not here.
        /// </summary>
        public String GetValue(String key)
        {
            return CppApi.GetValue(key);
        }

        public void Initialize()
        {
            CppApi.Initialize();
        }

        /// <summary>
        /// Writes one key/value pair through the bridge; no local copy is kept, so GetValue always
        /// asks the bridge.
        /// </summary>
        public void SetValue(String key, String value)
        {
            CppApi.SetValue(key, value);
        }
        #endregion

        #region Underlying C++ API. This is used for inter-operation, and should NOT be public.

        /// <summary>
        /// Cast again on every use; the constructor's first use of it is where a mismatched object
        /// first fails.
        /// </summary>
        private Bridge.KtM9353AExResource CppApi
        {
            get
            {
                return _cppApiObject as Bridge.KtM9353AExResource;
            }
        }
		
		#endregion

    }
}
