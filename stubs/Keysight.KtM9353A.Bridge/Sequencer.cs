// Stand-in for the driver bridge's sequencer, its sequence builder and its channel on the simulated module.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Keysight.KtM9353AEx;

namespace Keysight.KtM9353A.Bridge
{
    public class KtM9353AExResourceSequencer
    {
        private const long MemoryCapacity = 1 << 20;

        // Each statement with the count of the arguments that follow it, in the text form of GetStatement.
        internal static readonly Dictionary<string, int> StatementArgumentCounts = new Dictionary<string, int>
        {
            { "Play", 2 },
            { "Wait", 1 },
            { "LoopBegin", 1 },
            { "LoopEnd", 0 },
            { "Break", 2 },
            { "ModifyBreak", 2 },
            { "NoOperation", 0 },
        };

        private readonly SortedDictionary<int, Entry> mEntries = new SortedDictionary<int, Entry>();
        private int mLastHandle;

        internal KtM9353AExResourceSequencer(KtM9353AExRawTriggerCollection rawTriggers)
        {
            Builder_ = new KtM9353AExResourceSequencerBuilder(this, rawTriggers);
            Channel_ = new KtM9353AExResourceSequencerChannel(this);
        }

        public KtM9353AExResourceSequencerBuilder Builder_ { get; private set; }

        public KtM9353AExResourceSequencerChannel Channel_ { get; private set; }

        // In samples.
        public long AvailableMemory
        {
            get { return MemoryCapacity - mEntries.Values.Where(entry => entry.Samples != null).Sum(entry => (long)entry.Samples.Length); }
        }

        public string SequenceCatalog
        {
            get { return Catalog(false); }
        }

        public string WaveformCatalog
        {
            get { return Catalog(true); }
        }

        internal IEnumerable<string> WaveformNames
        {
            get { return mEntries.Values.Where(entry => entry.Samples != null).Select(entry => entry.Name); }
        }

        // A waveform file holds one sample a line. The channels and segmenting are not modelled.
        public void AddWaveformSegment(string path, string segmentName, long maxLength, int[] channels, bool forceSingleSegment)
        {
            double[] samples = File.ReadAllLines(path)
                .Where(line => line.Trim().Length > 0)
                .Select(line => double.Parse(line, CultureInfo.InvariantCulture))
                .ToArray();
            Check.That(samples.Length <= maxLength, "Waveform " + segmentName + " has " + samples.Length + " samples, past " + maxLength);
            Check.That(samples.Length <= AvailableMemory, "Not enough sequencer memory for waveform " + segmentName);
            Add(new Entry(segmentName, samples, null));
        }

        public void AddSequence(string path, string sequenceName)
        {
            Add(new Entry(sequenceName, null, ReadSequence(path)));
        }

        public int GetSequenceNestingDepth(int handle)
        {
            Entry entry = Find(handle);
            Check.That(entry.Statements != null, "Entry " + handle + " is not a sequence");
            int depth = 0;
            int deepest = 0;
            foreach (string[] statement in entry.Statements)
            {
                depth += LoopDepthChange(statement[0]);
                deepest = Math.Max(deepest, depth);
            }
            return deepest;
        }

        public long GetWaveformSampleCount(int handle)
        {
            Entry entry = Find(handle);
            Check.That(entry.Samples != null, "Entry " + handle + " is not a waveform");
            return entry.Samples.Length;
        }

        public void RemoveEntry(int handle)
        {
            Check.That(mEntries.Remove(handle), "Unknown sequencer entry: " + handle);
        }

        internal Entry Find(int handle)
        {
            return Check.Find(mEntries, handle, "sequencer entry");
        }

        internal Entry Add(Entry entry)
        {
            entry.Handle = ++mLastHandle;
            mEntries.Add(entry.Handle, entry);
            return entry;
        }

        internal static int LoopDepthChange(string statementKind)
        {
            return statementKind == "LoopBegin" ? 1 : statementKind == "LoopEnd" ? -1 : 0;
        }

        // A sequence file holds one statement a line, as GetStatement gives it.
        internal static List<string[]> ReadSequence(string path)
        {
            var statements = new List<string[]>();
            foreach (string line in File.ReadAllLines(path).Where(line => line.Trim().Length > 0))
            {
                string[] statement = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                int argumentCount;
                Check.That(StatementArgumentCounts.TryGetValue(statement[0], out argumentCount) && statement.Length == argumentCount + 1, "Not a statement: " + line);
                statements.Add(statement);
            }
            return statements;
        }

        private string Catalog(bool waveforms)
        {
            return string.Join(";", mEntries.Values.Where(entry => (entry.Samples != null) == waveforms).Select(entry => entry.Name + ":" + entry.Handle));
        }

        internal class Entry
        {
            public Entry(string name, double[] samples, List<string[]> statements)
            {
                Name = name;
                Samples = samples;
                Statements = statements;
            }

            public int Handle { get; set; }

            public string Name { get; private set; }

            public double[] Samples { get; private set; }

            public List<string[]> Statements { get; private set; }
        }
    }

    public class KtM9353AExResourceSequencerBuilder
    {
        private readonly KtM9353AExResourceSequencer mSequencer;
        private readonly KtM9353AExRawTriggerCollection mRawTriggers;
        private List<string[]> mStatements;

        internal KtM9353AExResourceSequencerBuilder(KtM9353AExResourceSequencer sequencer, KtM9353AExRawTriggerCollection rawTriggers)
        {
            mSequencer = sequencer;
            mRawTriggers = rawTriggers;
        }

        private List<string[]> Statements
        {
            get
            {
                Check.That(mStatements != null, "No sequence is being built: Create one first.");
                return mStatements;
            }
        }

        public void Create(string name)
        {
            mStatements = mSequencer.Add(new KtM9353AExResourceSequencer.Entry(name, null, new List<string[]>())).Statements;
        }

        public int GetLoopCount(int statementIndex)
        {
            return int.Parse(Statement(statementIndex, "LoopBegin")[1], CultureInfo.InvariantCulture);
        }

        public string GetPlayWaveformName(int statementIndex)
        {
            return Statement(statementIndex, "Play")[1];
        }

        public int GetPlayWaveformType(int statementIndex)
        {
            return int.Parse(Statement(statementIndex, "Play")[2], CultureInfo.InvariantCulture);
        }

        public string GetStatement(int statementIndex)
        {
            return string.Join(" ", Statement(statementIndex));
        }

        public int GetStatementCount()
        {
            return Statements.Count;
        }

        public string GetWaitTriggerName(int statementIndex)
        {
            return Statement(statementIndex, "Wait")[1];
        }

        public string GetBreakEventName(int statementIndex)
        {
            return Statement(statementIndex, "Break", "ModifyBreak")[1];
        }

        public string GetBreakMode(int statementIndex)
        {
            return Statement(statementIndex, "Break", "ModifyBreak")[2];
        }

        public void InsertLoopBegin(int statementIndex, int loopCount)
        {
            Insert(statementIndex, "LoopBegin", loopCount.ToString(CultureInfo.InvariantCulture));
        }

        public void InsertLoopEnd(int statementIndex)
        {
            Insert(statementIndex, "LoopEnd");
        }

        public void InsertPlay(int statementIndex, string waveformName, int waveformType)
        {
            Insert(statementIndex, "Play", waveformName, waveformType.ToString(CultureInfo.InvariantCulture));
        }

        public void InsertWait(int statementIndex, string triggerName)
        {
            Insert(statementIndex, "Wait", triggerName);
        }

        public void InsertBreak(int statementIndex, string eventName, string breakMode)
        {
            Insert(statementIndex, "Break", eventName, breakMode);
        }

        public void InsertModifyBreak(int statementIndex, string eventName, string breakMode)
        {
            Insert(statementIndex, "ModifyBreak", eventName, breakMode);
        }

        public void InsertNoOperation(int statementIndex)
        {
            Insert(statementIndex, "NoOperation");
        }

        public void Load(string path)
        {
            List<string[]> statements = KtM9353AExResourceSequencer.ReadSequence(path);
            Statements.Clear();
            Statements.AddRange(statements);
        }

        public void Move(int statementIndex, int offset)
        {
            string[] statement = Statement(statementIndex);
            int target = statementIndex + offset;
            Check.That(target >= 0 && target < Statements.Count, "Cannot move statement " + statementIndex + " by " + offset);
            Statements.RemoveAt(statementIndex);
            Statements.Insert(target, statement);
        }

        public void RemoveAt(int statementIndex)
        {
            Statement(statementIndex);
            Statements.RemoveAt(statementIndex);
        }

        public void Reset()
        {
            Statements.Clear();
        }

        public string Validate()
        {
            var problems = new List<string>();
            string[] waveforms = mSequencer.WaveformNames.ToArray();
            string[] events = Enum.GetNames<ModuleEventEx>();
            int depth = 0;
            for (int index = 0; index < Statements.Count; index++)
            {
                string[] statement = Statements[index];
                string kind = statement[0];
                depth += KtM9353AExResourceSequencer.LoopDepthChange(kind);
                if (depth < 0)
                {
                    problems.Add("LoopEnd at " + index + " has no LoopBegin");
                    depth = 0;
                }
                if ((kind == "Play" && !waveforms.Contains(statement[1]))
                    || (kind == "Wait" && !mRawTriggers.ContainsKey(statement[1]))
                    || ((kind == "Break" || kind == "ModifyBreak") && !events.Contains(statement[1])))
                {
                    problems.Add(kind + " at " + index + " names " + statement[1] + ", which isn't there");
                }
            }
            if (depth > 0)
            {
                problems.Add(depth + " LoopBegin without LoopEnd");
            }
            return string.Join("; ", problems);
        }

        public string GetSupportedStatements()
        {
            return string.Join(";", KtM9353AExResourceSequencer.StatementArgumentCounts.Keys);
        }

        public string GetSupportedEvents()
        {
            return string.Join(";", Enum.GetNames<ModuleEventEx>());
        }

        public string GetSupportedTriggers()
        {
            return string.Join(";", mRawTriggers.Keys);
        }

        private string[] Statement(int statementIndex, params string[] kinds)
        {
            Check.That(statementIndex >= 0 && statementIndex < Statements.Count, "No statement at " + statementIndex);
            string[] statement = Statements[statementIndex];
            Check.That(kinds.Length == 0 || kinds.Contains(statement[0]), "Statement " + statementIndex + " is " + statement[0] + ", not " + string.Join(" or ", kinds));
            return statement;
        }

        private void Insert(int statementIndex, params string[] statement)
        {
            Check.That(statementIndex >= 0 && statementIndex <= Statements.Count, "Cannot insert at " + statementIndex);
            Statements.Insert(statementIndex, statement);
        }
    }

    public class KtM9353AExResourceSequencerChannel
    {
        private const int StatusOk = 0;

        private readonly KtM9353AExResourceSequencer mSequencer;
        private int mLoadedHandle;
        private bool mGenerating;
        private int mBurstCount = 1;
        private bool mContinuousMode;

        internal KtM9353AExResourceSequencerChannel(KtM9353AExResourceSequencer sequencer)
        {
            mSequencer = sequencer;
        }

        public void AbortGeneration()
        {
            mGenerating = false;
        }

        public int GetBurstCount()
        {
            return mBurstCount;
        }

        public bool GetContinuousMode()
        {
            return mContinuousMode;
        }

        // In continuous mode generation goes on until AbortGeneration; otherwise the burst ends within this call.
        // The samples go to outputs that the simulated module does not model.
        public void InitiateGeneration()
        {
            Check.That(mLoadedHandle != 0, "Nothing is loaded to generate.");
            mGenerating = mContinuousMode;
        }

        public void Load(int handle)
        {
            mSequencer.Find(handle);
            mLoadedHandle = handle;
        }

        public void SetBurstCount(int count)
        {
            mBurstCount = count;
        }

        public void SetContinuousMode(bool enable)
        {
            mContinuousMode = enable;
        }

        public int GetStatus(out bool halted, out bool busy, out bool error, out string state, out long pc)
        {
            halted = !mGenerating;
            busy = mGenerating;
            error = false;
            state = mGenerating ? "Running" : "Idle";
            pc = 0;
            return StatusOk;
        }
    }
}
