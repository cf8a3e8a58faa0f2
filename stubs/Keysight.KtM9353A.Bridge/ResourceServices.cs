// Stand-in for the driver bridge's resource services (ABus, Event, FileSystem, Flash, IO, Licensing, Logging, Action, Crossbar) on the simulated module.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Keysight.ApiCoreLibraries.Exceptions;
using Keysight.KtM9353AEx;

namespace Keysight.KtM9353A.Bridge
{
    public class KtM9353AExResourceABus
    {
        private const double ClockRate = 1.0e6;
        private const int MinClockDivisor = 1;
        private const int MaxClockDivisor = 65535;
        private const int MaxSamples = 1024;
        private const int MaxAverages = 256;

        private readonly Dictionary<string, Node> mNodes = new Dictionary<string, Node>
        {
            { "+12V", new Node(ABusNodeCategoryEx.Voltage, "V", Nominal.Rail12V) },
            { "+3.3V", new Node(ABusNodeCategoryEx.Voltage, "V", Nominal.Rail3V3) },
            { "+1.0V", new Node(ABusNodeCategoryEx.Voltage, "V", Nominal.Rail1V0) },
            { "BoardTemperature", new Node(ABusNodeCategoryEx.Temperature, "C", Nominal.BoardTemperature) },
        };

        public void GetLimits(string name, out double clockRate, out int minClockDivisor, out int maxClockDivisor, out int maxSamples, out int maxAverages)
        {
            Check.Find(mNodes, name, "ABus node");
            clockRate = ClockRate;
            minClockDivisor = MinClockDivisor;
            maxClockDivisor = MaxClockDivisor;
            maxSamples = MaxSamples;
            maxAverages = MaxAverages;
        }

        public string GetNames()
        {
            return string.Join(";", mNodes.Keys);
        }

        public string GetNamesByCategory(ABusNodeCategoryEx category)
        {
            return string.Join(";", mNodes.Where(node => node.Value.Category == category).Select(node => node.Key));
        }

        public string GetUnits(string name)
        {
            return Check.Find(mNodes, name, "ABus node").Units;
        }

        public double[] Measure(string name, int samplePeriod, int averages, int ignoreN, int points)
        {
            Node node = Check.Find(mNodes, name, "ABus node");
            Check.That(points <= MaxSamples, "Points past the limit of " + MaxSamples + ": " + points);
            return Enumerable.Repeat(node.Value, points).ToArray();
        }

        private class Node
        {
            public Node(ABusNodeCategoryEx category, string units, double value)
            {
                Category = category;
                Units = units;
                Value = value;
            }

            public ABusNodeCategoryEx Category { get; private set; }

            public string Units { get; private set; }

            public double Value { get; private set; }
        }
    }

    public class KtM9353AExResourceEvent
    {
        private readonly HashSet<ModuleEventEx> mStatus = new HashSet<ModuleEventEx>();
        private readonly HashSet<ModuleEventEx> mMasks = new HashSet<ModuleEventEx>();

        public void Clear(ModuleEventEx eventId)
        {
            mStatus.Remove(eventId);
        }

        // The delay is not modelled: the event is set at once.
        public void GenerateEvent(ModuleEventEx eventId, double delay)
        {
            mStatus.Add(eventId);
        }

        public bool GetMaskEnabled(ModuleEventEx eventId)
        {
            return mMasks.Contains(eventId);
        }

        public bool GetStatus(ModuleEventEx eventId)
        {
            return mStatus.Contains(eventId);
        }

        public void GetSupportedEvents_(out ModuleEventEx[] supported)
        {
            supported = Enum.GetValues<ModuleEventEx>();
        }

        public void SetMaskEnabled(ModuleEventEx eventId, bool enabled)
        {
            if (enabled)
            {
                mMasks.Add(eventId);
            }
            else
            {
                mMasks.Remove(eventId);
            }
        }

        public bool WaitForEvent(ModuleEventEx eventId, int timeout)
        {
            return GetStatus(eventId);
        }
    }

    public class KtM9353AExResourceFileSystem
    {
        private const int FileSystemCapacity = 65536;

        private readonly Dictionary<string, SortedDictionary<string, byte[]>> mFileSystems = new Dictionary<string, SortedDictionary<string, byte[]>>
        {
            { "Internal", new SortedDictionary<string, byte[]>(StringComparer.Ordinal) },
            { "Flash", new SortedDictionary<string, byte[]>(StringComparer.Ordinal) },
        };
        private string mActiveFileSystem = "Internal";

        public string ActiveFileSystem
        {
            get { return mActiveFileSystem; }
            set
            {
                Check.Find(mFileSystems, value, "file system");
                mActiveFileSystem = value;
            }
        }

        public int Available
        {
            get { return FileSystemCapacity - Files.Values.Sum(data => data.Length); }
        }

        public int Capacity
        {
            get { return FileSystemCapacity; }
        }

        public string Catalog
        {
            get { return string.Join(";", Files.Keys); }
        }

        public int Count
        {
            get { return Files.Count; }
        }

        private SortedDictionary<string, byte[]> Files
        {
            get { return mFileSystems[mActiveFileSystem]; }
        }

        // Apply commits the file system to storage that the simulated module keeps in memory already.
        public void Apply()
        {
        }

        public void Delete(string filename)
        {
            Check.That(Files.Remove(filename), "Unknown file: " + filename);
        }

        public void Load(string source, string destination)
        {
            Write(destination, File.ReadAllBytes(source));
        }

        public string Name(int index)
        {
            Check.That(index >= 0 && index < Files.Count, "File index out of range: " + index);
            return Files.Keys.ElementAt(index);
        }

        public byte[] Read(string filename)
        {
            return (byte[])Check.Find(Files, filename, "file").Clone();
        }

        public void Save(string source, string destination)
        {
            File.WriteAllBytes(destination, Read(source));
        }

        public void Write(string filename, byte[] data)
        {
            byte[] replaced;
            int freed = Files.TryGetValue(filename, out replaced) ? replaced.Length : 0;
            Check.That(data.Length <= Available + freed, "Not enough space for " + filename + ": " + data.Length + " bytes");
            Files[filename] = (byte[])data.Clone();
        }
    }

    public class KtM9353AExResourceFlash
    {
        private readonly List<string> mOptions = new List<string>();
        private readonly List<string> mAdjustmentInformation = new List<string>();
        private readonly List<string> mVerificationInformation = new List<string>();

        public KtM9353AExResourceFlash()
        {
            Seed = Guid.NewGuid().ToString("N");
            AdjustmentDate = "";
            ManufacturingNumber = "";
            SerialNumber = "";
            VerificationDate = "";
        }

        public string AdjustmentDate { get; set; }

        public long HardwareOptions { get; set; }

        public string ManufacturingNumber { get; set; }

        public string Seed { get; private set; }

        public string SerialNumber { get; set; }

        public string VerificationDate { get; set; }

        public string Version
        {
            get { return "1.0"; }
        }

        public int WriteCount { get; private set; }

        public void AddAdjustmentInformation(string value)
        {
            mAdjustmentInformation.Add(value);
        }

        public void AddOption(string name)
        {
            if (!mOptions.Contains(name))
            {
                mOptions.Add(name);
            }
        }

        public void AddVerificationInformation(string value)
        {
            mVerificationInformation.Add(value);
        }

        public void Clear()
        {
            mAdjustmentInformation.Clear();
            mVerificationInformation.Clear();
        }

        public void DeleteAdjustmentInformation(string value)
        {
            Check.That(mAdjustmentInformation.Remove(value), "Unknown adjustment information: " + value);
        }

        public void DeleteVerificationInformation(string value)
        {
            Check.That(mVerificationInformation.Remove(value), "Unknown verification information: " + value);
        }

        public void RemoveOption(string name)
        {
            Check.That(mOptions.Remove(name), "Unknown option: " + name);
        }

        public bool VerifyCapability(string name)
        {
            return mOptions.Contains(name);
        }

        public void Write(FlashWriteTypeEx writeType, string authorization)
        {
            throw new KapiException("Flash write refused: no authorization key exists for the simulated module.");
        }
    }

    public class KtM9353AExResourceIO
    {
        private const int BarSize = 4096;

        private readonly Dictionary<int, MemoryArea> mBars = new Dictionary<int, MemoryArea>
        {
            { 0, new MemoryArea(BarSize) },
            { 2, new MemoryArea(BarSize) },
        };
        private readonly string[] mLinks = { "Pcie0", "Pcie1" };
        private int mPeekPokeBar;
        private string mPeekPokeLink = "Pcie0";

        public int PeekPokeBar
        {
            get { return mPeekPokeBar; }
            set
            {
                Check.Find(mBars, value, "BAR");
                mPeekPokeBar = value;
            }
        }

        public string PeekPokeLink
        {
            get { return mPeekPokeLink; }
            set
            {
                Check.That(mLinks.Contains(value), "Unknown link: " + value);
                mPeekPokeLink = value;
            }
        }

        private MemoryArea Bar
        {
            get { return mBars[mPeekPokeBar]; }
        }

        public int[] GetBars()
        {
            return mBars.Keys.ToArray();
        }

        public StringVector GetLinks()
        {
            var links = new StringVector();
            links.AddRange(mLinks);
            return links;
        }

        public byte Peek8(int offset)
        {
            return (byte)Bar.Read(offset, 1);
        }

        public short Peek16(int offset)
        {
            return (short)Bar.Read(offset, 2);
        }

        public int Peek32(int offset)
        {
            return (int)Bar.Read(offset, 4);
        }

        public void Poke8(int offset, byte value)
        {
            Bar.Write(offset, 1, value);
        }

        public void Poke16(int offset, short value)
        {
            Bar.Write(offset, 2, value);
        }

        public void Poke32(int offset, int value)
        {
            Bar.Write(offset, 4, value);
        }

        public void Poke32Multiple(int offset, int value, int count)
        {
            Bar.WriteMany(offset, 4L * count, 4, Enumerable.Repeat((long)value, count).ToArray());
        }
    }

    // Stand-in for the licence server: it always refuses, and holds no licences.
    public class KtM9353AExResourceLicensing
    {
        public string CoreReplacementLicenses
        {
            get { return ""; }
        }

        public string ModuleAssignments
        {
            get { return ""; }
        }

        public string UpgradeLicenses
        {
            get { return ""; }
        }

        public bool RemoveCoreReplacementLicense(string feature, string serialNumber, string replacement)
        {
            return false;
        }

        public bool RemoveUpgradeLicense(string feature, string serialNumber)
        {
            return false;
        }

        // The connection to the licence server is not modelled.
        public void RestartLicenseConnection()
        {
        }

        public bool ValidateCoreReplacementLicense(string feature, string serialNumber, string replacement)
        {
            return false;
        }

        public bool ValidateUpgradeLicense(string feature, string serialNumber)
        {
            return false;
        }
    }

    public class KtM9353AExResourceLogging
    {
        private readonly List<string> mEntries = new List<string>();

        public KtM9353AExResourceLogging()
        {
            MaxItems = 100;
            Level = LogLevelEx.Information;
        }

        public bool Enabled { get; set; }

        public int MaxItems { get; set; }

        public LogLevelEx Level { get; set; }

        public void Insert(string value)
        {
            if (Enabled)
            {
                mEntries.Add(value);
                mEntries.RemoveRange(0, Math.Max(0, mEntries.Count - MaxItems));
            }
        }

        public void Print(string filePath)
        {
            File.WriteAllLines(filePath, mEntries);
        }
    }

    public class KtM9353AExResourceAction
    {
        private readonly Dictionary<string, Settings> mActions = new Dictionary<string, Settings>
        {
            { "SequencerStart", new Settings() },
            { "SequencerStop", new Settings() },
        };

        private readonly KtM9353AExResourceSequencerChannel mChannel;

        internal KtM9353AExResourceAction(KtM9353AExResourceSequencerChannel channel)
        {
            mChannel = channel;
        }

        public void GenerateAction(string name)
        {
            Check.Find(mActions, name, "action");
            if (name == "SequencerStart")
            {
                mChannel.InitiateGeneration();
            }
            else
            {
                mChannel.AbortGeneration();
            }
        }

        public void GetSupportedActions(ref StringVector actions)
        {
            actions = new StringVector();
            actions.AddRange(mActions.Keys);
        }

        public void GetSupportedSources_(out TriggerSourceEx[] sources)
        {
            sources = Enum.GetValues<TriggerSourceEx>();
        }

        public TriggerSourceEx GetSource(string name)
        {
            return Check.Find(mActions, name, "action").Source;
        }

        public void SetSource(string name, TriggerSourceEx source)
        {
            Check.Find(mActions, name, "action").Source = source;
        }

        public void SetModeSingleShot(string name, TriggerSynchronizationEx syncMode, double width, double delay)
        {
            Settings settings = Check.Find(mActions, name, "action");
            settings.SyncMode = syncMode;
            settings.Width = width;
            settings.Delay = delay;
        }

        public void SetModeContinuous(string name, TriggerSynchronizationEx syncMode, double delay)
        {
            Settings settings = Check.Find(mActions, name, "action");
            settings.SyncMode = syncMode;
            settings.Delay = delay;
        }

        public double GetDelay(string name)
        {
            return Check.Find(mActions, name, "action").Delay;
        }

        public double GetWidth(string name)
        {
            return Check.Find(mActions, name, "action").Width;
        }

        public TriggerSynchronizationEx GetSyncMode(string name)
        {
            return Check.Find(mActions, name, "action").SyncMode;
        }

        private class Settings
        {
            public TriggerSourceEx Source { get; set; }

            public TriggerSynchronizationEx SyncMode { get; set; }

            public double Width { get; set; }

            public double Delay { get; set; }
        }
    }

    public class KtM9353AExResourceCrossbar
    {
        private readonly Dictionary<string, string> mRoutes = new Dictionary<string, string>();

        public string GetCrossbarSwitchDestination(string crossbarName, string slaveSink)
        {
            string masterSource;
            return mRoutes.TryGetValue(crossbarName + "/" + slaveSink, out masterSource) ? masterSource : "";
        }

        public void SetCrossbarSwitchDestination(string crossbarName, string slaveSink, string masterSource)
        {
            mRoutes[crossbarName + "/" + slaveSink] = masterSource;
        }
    }
}
