/*
 * Exercises the simulated module's hardware objects through xUnit facts: boards and their FPGAs,
 * memory blocks, memory transfer queues, raw triggers, the sequencer with its builder and channel,
 * Firefly transceivers and remote heads. Each fact opens its own module under a distinct resource
 * name through Modules.Open, which passes reset as true, so each fact starts from a freshly reset
 * module and sees no state from another fact. Input files come from Modules.HostFile, which writes
 * one line per string to a new temporary file and returns its path. All the refusals checked here
 * are expected to surface as KapiException.
 */
using System.Linq;
using Keysight.ApiCoreLibraries.Exceptions;
using Xunit;

namespace Keysight.KtM9353AEx.Tests
{
    public class HardwareTests
    {
        [Fact]
        public void BoardsKeepTheirIdentityAndFilesByType()
        {
            KtM9353AExResource resource = Modules.Open("Hardware-Boards");
            // Boards are indexed by name; the setters are expected to read back unchanged, and
            // Board1 and Board2 are expected to differ in Seed.
            KtM9353AExBoard board = resource.Boards["Board2"];
            board.Version = "3";
            board.SerialNumber = "MY1";
            board.Notes = "rev B";
            board.ResetMaximumBoardTemperature = true;
            Assert.Equal(new[] { "3", "MY1", "rev B" }, new[] { board.Version, board.SerialNumber, board.Notes });
            Assert.True(board.ResetMaximumBoardTemperature);
            Assert.NotEqual(board.Seed, resource.Boards["Board1"].Seed);
            Assert.Equal("Board2", board.Name);

            // The first FPGA of a board is expected to mirror the board-level Fpga properties one
            // for one, in the order of the two arrays.
            KtM9353AExFpga fpga = board.Fpgas.First();
            Assert.Equal(new[] { fpga.Version, fpga.Date, fpga.Description, fpga.MinimumVersion, fpga.AvailableVersions },
                new[] { board.FpgaVersion, board.FpgaDate, board.FpgaDescription, board.MinimumFpgaVersion, board.AvailableFpgaVersions });
            Assert.NotEmpty(board.FpgaCoreVersion);

            // The file type is expected to follow the extension: .cal goes to the Calibration
            // catalog, .bit to the Fpga catalog and anything else, here .txt, to Data. With one
            // file per type, each catalog is exactly that one name.
            board.WriteFile("gain.cal", new byte[] { 1 });
            board.WriteFile("image.bit", new byte[] { 2 });
            board.WriteFile("notes.txt", new byte[] { 3 });
            Assert.Equal("gain.cal", board.GetCatalog(BoardFileTypeEx.Calibration));
            Assert.Equal("image.bit", board.GetCatalog(BoardFileTypeEx.Fpga));
            Assert.Equal("notes.txt", board.GetCatalog(BoardFileTypeEx.Data));
            // ReadFile fills the array passed by ref, so data starts null and holds the file's
            // bytes afterwards; a name that was never written is refused rather than giving an
            // empty array.
            byte[] data = null;
            board.ReadFile("image.bit", ref data);
            Assert.Equal(new byte[] { 2 }, data);
            Assert.Throws<KapiException>(() => board.ReadFile("missing.bit", ref data));
        }

        [Fact]
        public void BoardProgramsAnFpgaFileAndRefusesEveryWrite()
        {
            KtM9353AExBoard board = Modules.Open("Hardware-BoardProgram").Boards["Board1"];
            // The host file holds "abc" plus the line ending that File.WriteAllLines adds. The
            // board is expected to describe the programmed image by its byte count, which is 4
            // bytes when the line ending is one character.
            Assert.Equal(UpdateStatusEx.Complete, board.ProgramFpga(Modules.HostFile("abc"), true, false));
            Assert.Contains("4 bytes", board.FpgaDescription);
            // ProgramFpga already returned Complete, so the wait is expected to report Complete at
            // once with progress at 100.
            Assert.Equal(UpdateStatusEx.Complete, board.WaitForProgramComplete(1000, out string status, out int progress));
            Assert.Equal(100, progress);

            Assert.Throws<KapiException>(() => board.ProgramFpga("/no/such/image.bit", true, true));
            // Unlike Fpga.Program below, the board's ProgramFpga is expected to refuse a version
            // string: the minimum version is not a host file, so it fails like the missing path.
            Assert.Throws<KapiException>(() => board.ProgramFpga(board.MinimumFpgaVersion, true, true));
            // Board writes are refused whatever the key.
            Assert.Throws<KapiException>(() => board.Write("any-key"));
        }

        [Fact]
        public void FpgasProgramAnAvailableVersionAFileOrBytes()
        {
            KtM9353AExFpga fpga = Modules.Open("Hardware-Fpga").Boards["Board1"].Fpgas["Fpga2"];
            // A fresh FPGA starts at its minimum version. AvailableVersions is a ';'-separated
            // list, and the test takes its last item as the newest.
            Assert.Equal(fpga.MinimumVersion, fpga.Version);
            string newest = fpga.AvailableVersions.Split(';').Last();
            Assert.Equal(UpdateStatusEx.Complete, fpga.Program(newest, false, true));
            Assert.Equal(newest, fpga.Version);
            Assert.Contains(newest, fpga.Description);

            // Programming from a host file replaces the version, so Version no longer equals the
            // newest listed one.
            fpga.Program(Modules.HostFile("image"), true, true);
            Assert.NotEqual(newest, fpga.Version);
            // Program2 takes the image as bytes, and the description reports its length, 3 bytes
            // here.
            fpga.Program2(new byte[] { 1, 2, 3 }, false, true);
            Assert.Contains("3 bytes", fpga.Description);
            Assert.Equal(UpdateStatusEx.Complete, fpga.WaitForProgramComplete(100, out string status, out int progress));
            Assert.Equal(100, progress);
            // "9.9.9" is neither in AvailableVersions nor an existing file, so it is refused.
            Assert.Throws<KapiException>(() => fpga.Program("9.9.9", false, true));
        }

        [Fact]
        public void MemoryBlocksShareLittleEndianBytesAcrossWidths()
        {
            KtM9353AExMemoryBlockCollection blocks = Modules.Open("Hardware-Memory").MemoryBlocks;
            // There are exactly two blocks, in this order: the volatile one first, then a
            // nonvolatile one.
            Assert.Equal(new[] { false, true }, blocks.Select(block => block.IsNonvolatile));
            KtM9353AExMemoryBlock ram = blocks["Ram"];
            // Lengths are in bytes, not elements: Write32 at address 8 with length 8 stores two
            // ints. Values are laid out little-endian, so 0x11223344 occupies bytes 8 to 11 as 44
            // 33 22 11, and 0x55667788 occupies bytes 12 to 15 as 88 77 66 55.
            ram.Write32(8, 8, new[] { 0x11223344, 0x55667788 });
            byte[] bytes = null;
            ram.Read8(8, 4, ref bytes);
            Assert.Equal(new byte[] { 0x44, 0x33, 0x22, 0x11 }, bytes);
            short[] halves = null;
            // Reading 4 bytes from 12 as 16-bit values gives 88 77 as 0x7788 and 66 55 as 0x5566.
            ram.Read16(12, 4, ref halves);
            Assert.Equal(new short[] { 0x7788, 0x5566 }, halves);

            // Worked overlay: Write16 of -1 turns bytes 8 and 9 into FF FF, Write8 turns byte 11
            // into 0x99, and byte 10 keeps 0x22. The 32-bit read at 8 is therefore 0x9922FFFF,
            // which needs unchecked to fit in an int.
            ram.Write16(8, 2, new short[] { -1 });
            ram.Write8(11, 1, new byte[] { 0x99 });
            int[] words = null;
            ram.Read32(8, 4, ref words);
            Assert.Equal(new[] { unchecked((int)0x9922FFFF) }, words);

            // The memory test over the first 16 bytes is expected to report "passed" and to leave
            // the contents it covered as they were, which the repeated read at address 8 checks.
            Assert.True(ram.Test(0, 16, 2, 7, out string results));
            Assert.Contains("passed", results);
            ram.Read32(8, 4, ref words);
            Assert.Equal(new[] { unchecked((int)0x9922FFFF) }, words);
        }

        [Fact]
        public void MemoryBlocksRefuseAddressesPastSizeAndWritesWhileProtected()
        {
            KtM9353AExMemoryBlock nvram = Modules.Open("Hardware-MemoryErrors").MemoryBlocks["Nvram"];
            byte[] bytes = null;
            // Reading 2 bytes from Size - 1 would run one byte past the end and is refused, as is
            // a negative address.
            Assert.Throws<KapiException>(() => nvram.Read8(nvram.Size - 1, 2, ref bytes));
            Assert.Throws<KapiException>(() => nvram.Write8(-1, 1, new byte[] { 0 }));

            // While WriteProtectMode is 1, both Write8 and Test are refused. After setting it back
            // to 0, a one-byte write at the last valid address, Size - 1, succeeds, which pins the
            // upper bound from the other side.
            nvram.WriteProtectMode = 1;
            Assert.Throws<KapiException>(() => nvram.Write8(0, 1, new byte[] { 0 }));
            Assert.Throws<KapiException>(() => nvram.Test(0, 0, 0, 1, out string results));
            nvram.WriteProtectMode = 0;
            nvram.Write8(nvram.Size - 1, 1, new byte[] { 5 });
        }

        [Fact]
        public void MemoryWritersAndReadersRunTheirQueues()
        {
            KtM9353AExResource resource = Modules.Open("Hardware-Transfers");
            KtM9353AExMemoryWriter writer = resource.MemoryWriters["Writer1"];
            // A writer with nothing configured counts as done. The Configure calls leave it not
            // done until Go runs them, and with Go(false) the work is expected to finish within
            // the 100 wait.
            Assert.True(writer.IsDone());
            writer.Configure(0, 1024, false);
            writer.Configure(1024, 1024, true);
            Assert.False(writer.IsDone());
            writer.Go(false);
            Assert.True(writer.WaitForDone(100));

            KtM9353AExMemoryReader reader = resource.MemoryReaders["Reader2"];
            reader.Configure(0, 64, false);
            // With Go(true), the reader is expected to still be running after the 100 wait, so
            // WaitForDone returns false; only Stop makes it done.
            reader.Go(true);
            Assert.False(reader.WaitForDone(100));
            reader.Stop();
            Assert.True(reader.IsDone());
            Assert.True(reader.BitWidth > 0);
        }

        [Fact]
        public void RawTriggersKeepTheirSettingsWithinTheirLimits()
        {
            KtM9353AExRawTrigger trigger = Modules.Open("Hardware-Triggers").RawTriggers["Pxi0"];
            Assert.Equal(TriggerResourceEx.Pxi, trigger.TriggerResource);
            Assert.Equal("Pxi0", trigger.Name);
            Assert.NotEmpty(trigger.Type);

            // Each pair of limits is read first, so the test can set values exactly at the bounds
            // and then just outside them.
            trigger.GetDurationLimits(out double minDuration, out double maxDuration);
            trigger.GetThresholdLimits(out double minThreshold, out double maxThreshold);
            trigger.GetDelayLimits(out double minDelay, out double maxDelay);
            trigger.Duration = maxDuration;
            trigger.Threshold = minThreshold;
            trigger.Delay = maxDelay;
            Assert.Equal(new[] { maxDuration, minThreshold, maxDelay }, new[] { trigger.Duration, trigger.Threshold, trigger.Delay });
            // Doubling maxDuration leaves the range only when maxDuration is positive, which the
            // test takes for granted. The threshold and delay checks step 1 past their bounds
            // instead.
            Assert.Throws<KapiException>(() => trigger.Duration = maxDuration * 2);
            Assert.Throws<KapiException>(() => trigger.Threshold = maxThreshold + 1);
            Assert.Throws<KapiException>(() => trigger.Delay = minDelay - 1);

            trigger.Direction = TriggerDirectionEx.Output;
            // The chained assignment sets all three flags to true.
            trigger.Enabled = trigger.Invert = trigger.OutputDriveEnabled = true;
            trigger.InputTermination = TriggerTerminationEx.FiftyOhm;
            trigger.Mode = TriggerModeEx.Level;
            trigger.Polarity = TriggerPolarityEx.Negative;
            trigger.PxiTrigger = TriggerPxiEx.Pxi1;
            trigger.Source = TriggerSourceEx.FrontPanel;
            trigger.Synchronization = TriggerSynchronizationEx.Synchronized;
            trigger.DriveMode = TriggerDriveModeEx.OpenDrain;
            Assert.True(trigger.Enabled && trigger.Invert && trigger.OutputDriveEnabled);
            Assert.Equal(
                new object[] { TriggerDirectionEx.Output, TriggerTerminationEx.FiftyOhm, TriggerModeEx.Level, TriggerPolarityEx.Negative, TriggerPxiEx.Pxi1, TriggerSynchronizationEx.Synchronized, TriggerDriveModeEx.OpenDrain },
                new object[] { trigger.Direction, trigger.InputTermination, trigger.Mode, trigger.Polarity, trigger.PxiTrigger, trigger.Synchronization, trigger.DriveMode });
            // The supported sources come back through an out array, and FrontPanel, set above,
            // must be among them.
            trigger.GetSupportedSources(out TriggerSourceEx[] sources);
            Assert.Contains(trigger.Source, sources);
        }

        [Fact]
        public void SequencerKeepsWaveformsAndSequencesByHandle()
        {
            KtM9353AExResourceSequencer sequencer = Modules.Open("Hardware-Sequencer").Sequencer;
            // AvailableMemory counts samples: adding the 3-sample segment lowers it by 3, and
            // removing the segment restores it.
            long memory = sequencer.AvailableMemory;
            // The three lines of the host file are the samples, and the declared count 3 must
            // match them, as the refused 2-for-3 case below shows. Catalogs list name:handle, and
            // waveforms and sequences share one handle sequence in the order they are added, so
            // Ramp gets 1 and Main gets 2.
            sequencer.AddWaveformSegment(Modules.HostFile("0.5", "1", "-0.5"), "Ramp", 3, new[] { 1 }, false);
            Assert.Equal("Ramp:1", sequencer.WaveformCatalog);
            Assert.Equal(3, sequencer.GetWaveformSampleCount(1));
            Assert.Equal(memory - 3, sequencer.AvailableMemory);

            // The two nested LoopBegin/LoopEnd pairs give a nesting depth of 2. Wait Pxi0 names a
            // trigger that this module has.
            sequencer.AddSequence(Modules.HostFile("LoopBegin 2", "LoopBegin 3", "Play Ramp 0", "LoopEnd", "LoopEnd", "Wait Pxi0"), "Main");
            Assert.Equal("Main:2", sequencer.SequenceCatalog);
            Assert.Equal(2, sequencer.GetSequenceNestingDepth(2));
            // Removing handle 1 empties the waveform catalog and gives back its 3 samples;
            // removing the same handle a second time is refused.
            sequencer.RemoveEntry(1);
            Assert.Equal("", sequencer.WaveformCatalog);
            Assert.Equal(memory, sequencer.AvailableMemory);

            Assert.Throws<KapiException>(() => sequencer.AddWaveformSegment(Modules.HostFile("1", "2", "3"), "Long", 2, new[] { 1 }, false));
            // A sequence consisting only of Jump 3 is refused. Handle 2 is a sequence, so it is
            // refused where a waveform handle is expected.
            Assert.Throws<KapiException>(() => sequencer.AddSequence(Modules.HostFile("Jump 3"), "Bad"));
            Assert.Throws<KapiException>(() => sequencer.GetWaveformSampleCount(2));
            Assert.Throws<KapiException>(() => sequencer.RemoveEntry(1));
        }

        [Fact]
        public void BuilderEditsASequenceAndValidatesIt()
        {
            KtM9353AExResourceSequencer sequencer = Modules.Open("Hardware-Builder").Sequencer;
            KtM9353AExResourceSequencerBuilder builder = sequencer.Builder;
            // Before Create the builder has no sequence to edit, so even counting its statements
            // is refused.
            Assert.Throws<KapiException>(() => builder.GetStatementCount());
            sequencer.AddWaveformSegment(Modules.HostFile("1", "2"), "Pulse", 2, new[] { 1 }, false);
            // Create adds a new sequence entry, which takes handle 2 after the Pulse waveform's
            // handle 1.
            builder.Create("Built");
            Assert.Equal("Built:2", sequencer.SequenceCatalog);

            // Each insert shifts the later statements down. LoopBegin at 0 pushes Play to 1, and
            // LoopEnd goes in at 2. Wait at 0 then pushes everything down by one, and Break,
            // ModifyBreak and NoOperation are appended at 4, 5 and 6. The result is seven
            // statements: Wait, LoopBegin 4, Play Pulse, LoopEnd, Break, ModifyBreak and
            // NoOperation.
            builder.InsertPlay(0, "Pulse", 1);
            builder.InsertLoopBegin(0, 4);
            builder.InsertLoopEnd(2);
            builder.InsertWait(0, "FrontPanel");
            builder.InsertBreak(4, "SequencerDone", "Immediate");
            builder.InsertModifyBreak(5, "PowerFault", "Deferred");
            builder.InsertNoOperation(6);
            Assert.Equal(7, builder.GetStatementCount());
            Assert.Equal("Wait FrontPanel", builder.GetStatement(0));
            Assert.Equal(4, builder.GetLoopCount(1));
            Assert.Equal("Pulse", builder.GetPlayWaveformName(2));
            Assert.Equal(1, builder.GetPlayWaveformType(2));
            Assert.Equal("FrontPanel", builder.GetWaitTriggerName(0));
            Assert.Equal("SequencerDone", builder.GetBreakEventName(4));
            Assert.Equal("Deferred", builder.GetBreakMode(5));
            // An empty string from Validate means no problems were found. The single loop around
            // the Play gives a nesting depth of 1.
            Assert.Equal("", builder.Validate());
            Assert.Equal(1, sequencer.GetSequenceNestingDepth(2));

            // Move's second argument is an offset, so moving index 3 by -3 puts LoopEnd first,
            // ahead of any LoopBegin, and Validate reports it. Removing that LoopEnd at index 0
            // then leaves the LoopBegin unclosed.
            builder.Move(3, -3);
            Assert.Contains("LoopEnd", builder.Validate());
            builder.RemoveAt(0);
            Assert.Contains("LoopBegin", builder.Validate());
            // Reset empties the builder. Statements that name an unknown waveform, trigger and
            // event are each reported by name in Validate.
            builder.Reset();
            builder.InsertPlay(0, "Missing", 0);
            builder.InsertWait(1, "Nowhere");
            builder.InsertBreak(2, "Nothing", "Immediate");
            string problems = builder.Validate();
            Assert.All(new[] { "Missing", "Nowhere", "Nothing" }, name => Assert.Contains(name, problems));

            // Load replaces the statements with the file's, here a single NoOperation. RemoveAt(1)
            // is past the end, inserting at 2 is beyond the one-statement list, and moving index 0
            // by 1 would leave the list. GetLoopCount is refused on a statement that is not a
            // LoopBegin.
            builder.Load(Modules.HostFile("NoOperation"));
            Assert.Equal(1, builder.GetStatementCount());
            Assert.Throws<KapiException>(() => builder.GetLoopCount(0));
            Assert.Throws<KapiException>(() => builder.RemoveAt(1));
            Assert.Throws<KapiException>(() => builder.InsertNoOperation(2));
            Assert.Throws<KapiException>(() => builder.Move(0, 1));
            Assert.Contains("Play", builder.GetSupportedStatements().Split(';'));
            Assert.Contains("SequencerDone", builder.GetSupportedEvents().Split(';'));
            Assert.Equal("FrontPanel;Pxi0", builder.GetSupportedTriggers());
        }

        [Fact]
        public void ChannelGeneratesALoadedEntryUntilAborted()
        {
            KtM9353AExResourceSequencer sequencer = Modules.Open("Hardware-Channel").Sequencer;
            KtM9353AExResourceSequencerChannel channel = sequencer.Channel;
            // Generation needs a loaded entry, and Load needs the entry to exist, so both are
            // refused on an empty sequencer.
            Assert.Throws<KapiException>(() => channel.InitiateGeneration());
            Assert.Throws<KapiException>(() => channel.Load(1));
            sequencer.AddWaveformSegment(Modules.HostFile("1"), "One", 1, new[] { 1 }, true);
            channel.Load(1);
            channel.SetBurstCount(5);
            channel.SetContinuousMode(true);
            Assert.Equal(5, channel.GetBurstCount());
            Assert.True(channel.GetContinuousMode());

            // In continuous mode, generation stays busy until AbortGeneration. After the abort,
            // the status is halted and the state string differs from the one seen while running.
            channel.InitiateGeneration();
            channel.GetStatus(out bool halted, out bool busy, out bool error, out string running, out long pc);
            Assert.True(busy && !halted && !error);
            channel.AbortGeneration();
            channel.GetStatus(out halted, out busy, out error, out string stopped, out pc);
            Assert.True(halted && !busy);
            Assert.NotEqual(running, stopped);

            // With continuous mode off, the burst of 5 is expected to be over before GetStatus
            // runs. The channel is then halted and reports the same state string as after the
            // abort.
            channel.SetContinuousMode(false);
            channel.InitiateGeneration();
            channel.GetStatus(out halted, out busy, out error, out string burst, out pc);
            Assert.True(halted && !busy);
            Assert.Equal(stopped, burst);
        }

        [Fact]
        public void FireflyChannelsKeepAppliedChangesAndDropTheRestOnRefresh()
        {
            KtM9353AExFirefly firefly = Modules.Open("Hardware-Firefly").Fireflys["Firefly1"];
            // The first names from the ';'-separated Rx and Tx lists are used.
            string rx = firefly.RxChannelNames.Split(';')[0];
            string tx = firefly.TxChannelNames.Split(';')[0];
            // The settings read back right after SetRxChannel, but the reported status string
            // changes once Apply runs, so it tells whether changes are applied.
            firefly.SetRxChannel(rx, true, true, false, 1, 3, 2);
            firefly.GetRxChannel(rx, out bool enabled, out bool inverted, out bool squelch, out int recovery, out int amplitude, out int emphasis, out double signal, out string changed);
            Assert.True(enabled && inverted && !squelch);
            Assert.Equal(new[] { 1, 3, 2 }, new[] { recovery, amplitude, emphasis });
            firefly.Apply();
            firefly.GetRxChannel(rx, out enabled, out inverted, out squelch, out recovery, out amplitude, out emphasis, out signal, out string applied);
            Assert.NotEqual(changed, applied);

            // Refresh drops settings that were never applied: the Tx values set here return to
            // disabled with equalization 0 and the applied status string, while the Rx channel
            // applied earlier stays enabled.
            firefly.SetTxChannel(tx, true, false, true, 2, 5);
            firefly.Refresh();
            firefly.GetTxChannel(tx, out enabled, out inverted, out squelch, out recovery, out int equalization, out string status);
            Assert.False(enabled);
            Assert.Equal(0, equalization);
            Assert.Equal(applied, status);
            firefly.GetRxChannel(rx, out enabled, out inverted, out squelch, out recovery, out amplitude, out emphasis, out signal, out status);
            Assert.True(enabled);

            Assert.False(firefly.AlarmSummary);
            Assert.True(firefly.Temperature > 0);
            // An Rx channel name is refused where a Tx channel is expected.
            Assert.Throws<KapiException>(() => firefly.SetTxChannel(rx, true, true, true, 0, 0));
        }

        [Fact]
        public void RemoteHeadsFollowPowerAndKeepRegisterBytes()
        {
            KtM9353AExRemoteHead head = Modules.Open("Hardware-RemoteHead").RemoteHeads["RemoteHead2"];
            // Without DC power, enabling RF alone makes neither the oscillator stable nor either
            // FIFO ready. Once power and the VCO are also on, all three report ready, and turning
            // RF off again makes the oscillator unstable.
            head.SetModemRFEnable(true);
            Assert.False(head.IsModemOscillatorStable() || head.RxFifoReady(10) || head.TxFifoReady(10));
            head.SetDCPowerState(true);
            head.SetTriggerVcoEnable(true);
            Assert.True(head.GetDCPowerState() && head.GetModemRFEnable() && head.GetTriggerVcoEnable());
            Assert.True(head.IsModemOscillatorStable() && head.RxFifoReady(10) && head.TxFifoReady(10));
            head.SetModemRFEnable(false);
            Assert.False(head.IsModemOscillatorStable());

            // Register bytes are kept per address. Reading 3 bytes at 0x20 gives the 2 bytes
            // written plus a zero pad. Reading 0x21 gives 0 rather than the second byte written at
            // 0x20, so a multi-byte write does not spill into the next address.
            head.WriteRegister(0x20, new byte[] { 1, 2 });
            head.ReadRegister(0x20, 3, out byte[] data);
            Assert.Equal(new byte[] { 1, 2, 0 }, data);
            head.ReadRegister(0x21, 1, out data);
            Assert.Equal(new byte[] { 0 }, data);
        }
    }
}
