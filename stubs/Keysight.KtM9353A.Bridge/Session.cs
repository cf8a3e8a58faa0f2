// Stand-in for the driver bridge's session, service and resources: simulated modules that live for the process, keyed by resource name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Keysight.KtM9353A.Bridge
{
    public class KtM9353AEx
    {
        private static readonly object sLock = new object();
        private static readonly Dictionary<string, KtM9353AExResource> sModules = new Dictionary<string, KtM9353AExResource>();
        private static readonly Dictionary<IntPtr, KtM9353AExService> sSessions = new Dictionary<IntPtr, KtM9353AExService>();
        private static long sLastInstance;

        private readonly IntPtr mInstance;

        public KtM9353AEx(string resourceName, bool idQuery, bool reset)
            : this(resourceName, idQuery, reset, "")
        {
        }

        public KtM9353AEx(string resourceName, bool idQuery, bool reset, string options)
        {
            var resources = new KtM9353AExResourceCollection();
            lock (sLock)
            {
                foreach (string part in (resourceName ?? "").Split(','))
                {
                    string name = part.Trim();
                    Check.That(name.Length > 0, "The resource name is empty: '" + resourceName + "'");
                    if (reset || !sModules.ContainsKey(name))
                    {
                        sModules[name] = new KtM9353AExResource(name);
                    }
                    resources[name] = sModules[name];
                }
                mInstance = new IntPtr(++sLastInstance);
                Service_ = new KtM9353AExService(resources);
                sSessions.Add(mInstance, Service_);
            }
        }

        public KtM9353AEx(IntPtr instance)
        {
            lock (sLock)
            {
                Service_ = Check.Find(sSessions, instance, "session");
            }
            mInstance = instance;
        }

        public KtM9353AExService Service_ { get; private set; }

        public IntPtr GetInstance()
        {
            return mInstance;
        }

        public void Close()
        {
            lock (sLock)
            {
                sSessions.Remove(mInstance);
            }
        }
    }

    public class KtM9353AExService
    {
        private readonly Dictionary<string, string> mValues = new Dictionary<string, string>();

        internal KtM9353AExService(KtM9353AExResourceCollection resources)
        {
            Resources_ = resources;
        }

        public KtM9353AExResourceCollection Resources_ { get; private set; }

        public KtM9353AExResource GetPrimaryResource()
        {
            return Resources_.Values.First();
        }

        public string GetLogFile(string selector)
        {
            return Path.Combine(Path.GetTempPath(), "KtM9353A_" + selector + ".log");
        }

        public string GetValue(string key)
        {
            return Check.Find(mValues, key, "custom value key");
        }

        public void SetValue(string key, string value)
        {
            mValues[key] = value;
        }
    }

    public class KtM9353AExResourceCollection : Dictionary<string, KtM9353AExResource>
    {
    }

    public class KtM9353AExResource
    {
        private readonly Dictionary<string, string> mValues = new Dictionary<string, string>();

        internal KtM9353AExResource(string name)
        {
            Name = name;
            ABus_ = new KtM9353AExResourceABus();
            Event_ = new KtM9353AExResourceEvent();
            FileSystem_ = new KtM9353AExResourceFileSystem();
            Flash_ = new KtM9353AExResourceFlash();
            IO_ = new KtM9353AExResourceIO();
            Licensing_ = new KtM9353AExResourceLicensing();
            Logging_ = new KtM9353AExResourceLogging();
            Recording_ = new KtM9353AExResourceRecording();
            Register_ = new KtM9353AExResourceRegister();
            MemoryBlocks_ = new KtM9353AExMemoryBlockCollection();
            Peripherals_ = new KtM9353AExPeripheralCollection();
            RawTriggers_ = new KtM9353AExRawTriggerCollection();
            Boards_ = new KtM9353AExBoardCollection();
            Sequencer_ = new KtM9353AExResourceSequencer(RawTriggers_);
            Action_ = new KtM9353AExResourceAction(Sequencer_.Channel_);
            Crossbar_ = new KtM9353AExResourceCrossbar();
            MemoryWriters_ = new KtM9353AExMemoryWriterCollection();
            MemoryReaders_ = new KtM9353AExMemoryReaderCollection();
            Fireflys_ = new KtM9353AExFireflyCollection();
            RemoteHeads_ = new KtM9353AExRemoteHeadCollection();
        }

        public string Name { get; private set; }

        public KtM9353AExResourceABus ABus_ { get; private set; }

        public KtM9353AExResourceEvent Event_ { get; private set; }

        public KtM9353AExResourceFileSystem FileSystem_ { get; private set; }

        public KtM9353AExResourceFlash Flash_ { get; private set; }

        public KtM9353AExResourceIO IO_ { get; private set; }

        public KtM9353AExResourceLicensing Licensing_ { get; private set; }

        public KtM9353AExResourceLogging Logging_ { get; private set; }

        public KtM9353AExResourceRecording Recording_ { get; private set; }

        public KtM9353AExResourceRegister Register_ { get; private set; }

        public KtM9353AExMemoryBlockCollection MemoryBlocks_ { get; private set; }

        public KtM9353AExPeripheralCollection Peripherals_ { get; private set; }

        public KtM9353AExRawTriggerCollection RawTriggers_ { get; private set; }

        public KtM9353AExBoardCollection Boards_ { get; private set; }

        public KtM9353AExResourceAction Action_ { get; private set; }

        public KtM9353AExResourceCrossbar Crossbar_ { get; private set; }

        public KtM9353AExMemoryWriterCollection MemoryWriters_ { get; private set; }

        public KtM9353AExMemoryReaderCollection MemoryReaders_ { get; private set; }

        public KtM9353AExResourceSequencer Sequencer_ { get; private set; }

        public KtM9353AExFireflyCollection Fireflys_ { get; private set; }

        public KtM9353AExRemoteHeadCollection RemoteHeads_ { get; private set; }

        public string GetName()
        {
            return Name;
        }

        // Initialize and Apply act on hardware settings that the simulated module does not model.
        public void Initialize()
        {
        }

        public void Apply()
        {
        }

        public string GetValue(string key)
        {
            return Check.Find(mValues, key, "custom value key");
        }

        public void SetValue(string key, string value)
        {
            mValues[key] = value;
        }
    }
}
