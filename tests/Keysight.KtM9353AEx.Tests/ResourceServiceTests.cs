/*
 * Tests drive each service of a simulated module resource, including analog bus, events, file
 * system, flash, IO, licensing, logging, recording, registers, actions and crossbar. Each test
 * opens a module under its own name through Modules.Open. It writes through one member and reads
 * back through another to check that values round-trip. It also expects KapiException for unknown
 * names, sizes or offsets. Several tests write to temporary host files and compare their contents
 * byte by byte or line by line.
 */
using System;
using System.IO;
using Keysight.ApiCoreLibraries.Exceptions;
using Xunit;

namespace Keysight.KtM9353AEx.Tests
{
    public class ResourceServiceTests
    {
        [Fact]
        public void ABusMeasuresItsNodesWithinItsLimits()
        {
            KtM9353AExResourceABus abus = Modules.Open("Services-ABus").ABus;
            Assert.Contains("+3.3V", abus.GetNames().Split(';'));
            Assert.Equal("BoardTemperature", abus.GetNamesByCategory(ABusNodeCategoryEx.Temperature));
            Assert.Equal("V", abus.GetUnits("+3.3V"));

            // GetLimits reports the bounds through out parameters. Measure is then called at the
            // edge of them: the smallest divisor, the most averages and exactly maxSamples
            // samples.
            abus.GetLimits("+3.3V", out double clockRate, out int minClockDivisor, out int maxClockDivisor, out int maxSamples, out int maxAverages);
            double[] readings = abus.Measure("+3.3V", minClockDivisor, maxAverages, 0, maxSamples);
            Assert.Equal(maxSamples, readings.Length);
            // The precision argument 6 means each reading must round to 3.3 at six decimal places.
            Assert.All(readings, reading => Assert.Equal(3.3, reading, 6));

            // One sample past maxSamples must fail even with a single average, so the sample limit
            // is checked on its own and not through averaging.
            Assert.Throws<KapiException>(() => abus.Measure("+3.3V", minClockDivisor, 1, 0, maxSamples + 1));
            Assert.Throws<KapiException>(() => abus.GetUnits("-5V"));
        }

        [Fact]
        public void EventStatusFollowsGenerateAndClearBesideItsMask()
        {
            KtM9353AExResourceEvent events = Modules.Open("Services-Event").Event;
            // After GenerateEvent, WaitForEvent must see the event within its timeout of 100.
            // Another event's status stays false, so raising one event sets no others.
            events.GenerateEvent(ModuleEventEx.PowerFault, 0.001);
            Assert.True(events.WaitForEvent(ModuleEventEx.PowerFault, 100));
            Assert.False(events.GetStatus(ModuleEventEx.SequencerDone));
            // Clear resets the status that GenerateEvent set.
            events.Clear(ModuleEventEx.PowerFault);
            Assert.False(events.GetStatus(ModuleEventEx.PowerFault));

            // The mask is toggled and read back separately from the status bits.
            events.SetMaskEnabled(ModuleEventEx.OverTemperature, true);
            Assert.True(events.GetMaskEnabled(ModuleEventEx.OverTemperature));
            events.SetMaskEnabled(ModuleEventEx.OverTemperature, false);
            Assert.False(events.GetMaskEnabled(ModuleEventEx.OverTemperature));

            events.GetSupportedEvents(out ModuleEventEx[] supported);
            // The supported list must equal every enum value in declaration order, so a new
            // ModuleEventEx member must also be reported here.
            Assert.Equal(Enum.GetValues<ModuleEventEx>(), supported);
        }

        [Fact]
        public void FileSystemKeepsFilesPerFileSystem()
        {
            KtM9353AExResourceFileSystem fileSystem = Modules.Open("Services-FileSystem").FileSystem;
            // The file system is chosen before any write. Apply follows both Write and Load.
            fileSystem.ActiveFileSystem = "Flash";
            fileSystem.Write("b.dat", new byte[] { 1, 2, 3 });
            fileSystem.Load(Modules.HostFile("hello"), "a.txt");
            fileSystem.Apply();

            // The catalog is semicolon-joined and lists a.txt first, although b.dat was written
            // first. Name takes a zero-based index, so index 1 is b.dat.
            Assert.Equal("a.txt;b.dat", fileSystem.Catalog);
            Assert.Equal(2, fileSystem.Count);
            Assert.Equal("b.dat", fileSystem.Name(1));
            // Free space is Capacity minus the sizes of all stored files: the 3 bytes of b.dat
            // plus the length of a.txt as read back.
            Assert.Equal(fileSystem.Capacity - 3 - fileSystem.Read("a.txt").Length, fileSystem.Available);

            string saved = Path.GetTempFileName();
            // Save copies a stored file out to a host path, and its bytes are compared with what
            // Write stored.
            fileSystem.Save("b.dat", saved);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(saved));
            fileSystem.Delete("b.dat");
            Assert.Equal("a.txt", fileSystem.Catalog);

            // Switching to Internal shows no files and full capacity, so the files written above
            // belong only to Flash.
            fileSystem.ActiveFileSystem = "Internal";
            Assert.Equal(0, fileSystem.Count);
            Assert.Equal(fileSystem.Capacity, fileSystem.Available);
        }

        [Fact]
        public void FileSystemRefusesUnknownSystemsMissingFilesAndOverflow()
        {
            KtM9353AExResourceFileSystem fileSystem = Modules.Open("Services-FileSystemErrors").FileSystem;
            Assert.Throws<KapiException>(() => fileSystem.ActiveFileSystem = "Tape");
            Assert.Throws<KapiException>(() => fileSystem.Read("none"));
            Assert.Throws<KapiException>(() => fileSystem.Delete("none"));
            // Name(0) on an empty file system is an index out of range.
            Assert.Throws<KapiException>(() => fileSystem.Name(0));

            // Writing a full-capacity file twice under the same name succeeds, so a rewrite
            // replaces the old contents instead of adding to them. The system is then full, so one
            // more byte fails.
            fileSystem.Write("full", new byte[fileSystem.Capacity]);
            fileSystem.Write("full", new byte[fileSystem.Capacity]);
            Assert.Throws<KapiException>(() => fileSystem.Write("more", new byte[1]));
        }

        [Fact]
        public void FlashKeepsIdentityOptionsAndInformation()
        {
            KtM9353AExResourceFlash flash = Modules.Open("Services-Flash").Flash;
            // Each identity property is set and read back unchanged below.
            flash.SerialNumber = "MY12345678";
            flash.ManufacturingNumber = "M9353A-100";
            flash.AdjustmentDate = "2026-01-02";
            flash.VerificationDate = "2026-01-03";
            flash.HardwareOptions = 0x5;
            Assert.Equal("MY12345678", flash.SerialNumber);
            Assert.Equal("M9353A-100", flash.ManufacturingNumber);
            Assert.Equal("2026-01-02", flash.AdjustmentDate);
            Assert.Equal("2026-01-03", flash.VerificationDate);
            Assert.Equal(0x5, flash.HardwareOptions);
            Assert.NotEmpty(flash.Version);
            // Two opens of the same module name must give different Seed values.
            Assert.NotEqual(flash.Seed, Modules.Open("Services-Flash").Flash.Seed);

            // VerifyCapability follows AddOption and RemoveOption.
            flash.AddOption("B01");
            Assert.True(flash.VerifyCapability("B01"));
            flash.RemoveOption("B01");
            Assert.False(flash.VerifyCapability("B01"));

            flash.AddAdjustmentInformation("gain");
            flash.DeleteAdjustmentInformation("gain");
            // Deleting the same adjustment entry a second time fails because it is already gone.
            Assert.Throws<KapiException>(() => flash.DeleteAdjustmentInformation("gain"));
            flash.AddVerificationInformation("noise");
            // Clear removes verification information, so the later delete finds nothing. Removing
            // an option that was never added also fails.
            flash.Clear();
            Assert.Throws<KapiException>(() => flash.DeleteVerificationInformation("noise"));
            Assert.Throws<KapiException>(() => flash.RemoveOption("B02"));
        }

        [Fact]
        public void FlashWriteIsRefusedForEveryAuthorization()
        {
            KtM9353AExResourceFlash flash = Modules.Open("Services-FlashWrite").Flash;
            // The write is refused and WriteCount stays 0, so a refused write is not counted.
            Assert.Throws<KapiException>(() => flash.Write(FlashWriteTypeEx.All, "any-key"));
            Assert.Equal(0, flash.WriteCount);
        }

        [Fact]
        public void IOPeeksAndPokesTheChosenBarLittleEndian()
        {
            KtM9353AExResourceIO io = Modules.Open("Services-IO").IO;
            // Only bars 0 and 2 exist, which is why bar 1 is refused in the next test.
            Assert.Equal(new[] { 0, 2 }, io.GetBars());
            io.PeekPokeLink = io.GetLinks()[1];
            Assert.Equal(io.GetLinks()[1], io.PeekPokeLink);

            io.PeekPokeBar = 2;
            // Little-endian storage puts bytes 44 33 22 11 at offsets 0x10 to 0x13. Peek8(0x10)
            // therefore gives 0x44, and Peek16(0x12) reads 22 11 as 0x1122.
            io.Poke32(0x10, 0x11223344);
            Assert.Equal(0x44, io.Peek8(0x10));
            Assert.Equal(0x1122, io.Peek16(0x12));
            // Poke16 puts EF BE at 0x10 and 0x11, and Poke8 puts 99 at 0x13. Byte 0x22 at 0x12 is
            // untouched, so Peek32(0x10) reads 0x9922BEEF. The casts are unchecked because both
            // values exceed the signed range.
            io.Poke16(0x10, unchecked((short)0xBEEF));
            io.Poke8(0x13, 0x99);
            Assert.Equal(unchecked((int)0x9922BEEF), io.Peek32(0x10));

            // Three words of 7 go to 0x20, 0x24 and 0x28, so 0x2C still reads 0.
            io.Poke32Multiple(0x20, 7, 3);
            Assert.Equal(7, io.Peek32(0x28));
            Assert.Equal(0, io.Peek32(0x2C));

            // Bar 0 does not see what was written to bar 2.
            io.PeekPokeBar = 0;
            Assert.Equal(0, io.Peek32(0x10));
        }

        [Fact]
        public void IORefusesUnknownBarsLinksAndOffsets()
        {
            KtM9353AExResourceIO io = Modules.Open("Services-IOErrors").IO;
            Assert.Throws<KapiException>(() => io.PeekPokeBar = 1);
            Assert.Throws<KapiException>(() => io.PeekPokeLink = "Usb");
            // Each access starts in range but runs on: a 32-bit read at 4094 covers bytes up to
            // 4097, and three words from 4088 reach byte 4099. A negative offset is refused
            // outright.
            Assert.Throws<KapiException>(() => io.Peek32(4094));
            Assert.Throws<KapiException>(() => io.Poke8(-1, 0));
            Assert.Throws<KapiException>(() => io.Poke32Multiple(4088, 0, 3));
        }

        [Fact]
        public void LicensingAlwaysRefuses()
        {
            KtM9353AExResourceLicensing licensing = Modules.Open("Services-Licensing").Licensing;
            // Even after the connection restarts, every validate and remove call returns false and
            // each license list stays empty.
            licensing.RestartLicenseConnection();
            Assert.False(licensing.ValidateUpgradeLicense("N9054", "MY1"));
            Assert.False(licensing.ValidateCoreReplacementLicense("N9054", "MY1", "Core"));
            Assert.False(licensing.RemoveUpgradeLicense("N9054", "MY1"));
            Assert.False(licensing.RemoveCoreReplacementLicense("N9054", "MY1", "Core"));
            Assert.Empty(licensing.UpgradeLicenses);
            Assert.Empty(licensing.CoreReplacementLicenses);
            Assert.Empty(licensing.ModuleAssignments);
        }

        [Fact]
        public void LoggingPrintsTheNewestEntriesInsertedWhileEnabled()
        {
            KtM9353AExResourceLogging logging = Modules.Open("Services-Logging").Logging;
            // This entry is inserted before Enabled is set and is dropped.
            logging.Insert("ignored");
            logging.Enabled = true;
            // With MaxItems at 2, inserting one, two and three keeps only the newest two. Print
            // writes them oldest first, one per line.
            logging.MaxItems = 2;
            logging.Level = LogLevelEx.Debug;
            logging.Insert("one");
            logging.Insert("two");
            logging.Insert("three");

            string path = Path.GetTempFileName();
            logging.Print(path);
            Assert.Equal(new[] { "two", "three" }, File.ReadAllLines(path));
            Assert.Equal(LogLevelEx.Debug, logging.Level);
            Assert.Equal(2, logging.MaxItems);
        }

        [Fact]
        public void RecordingKeepsStepsAndPlaysThemBack()
        {
            KtM9353AExResourceRecording recording = Modules.Open("Services-Recording").Recording;
            // This stall comes before Enabled is set and is not recorded.
            recording.Stall(0.5);
            recording.Enabled = true;
            recording.Stall(0.5);
            recording.Synchronize();
            recording.WaitForEvent(ModuleEventEx.SequencerDone, 100);
            recording.WaitForRead(4, 1, 2, 3);
            // Each step is one line with its arguments separated by spaces. Lines are joined by a
            // newline with none after the last.
            string steps = "Stall 0.5\nSynchronize\nWaitForEvent SequencerDone 100\nWaitForRead 4 1 2 3";
            Assert.Equal(steps, recording.Buffer);

            string path = Path.GetTempFileName();
            // The buffer round-trips through Save, Clear and Load.
            recording.Save(path);
            recording.Clear();
            Assert.Equal("", recording.Buffer);
            recording.Load(path);
            Assert.Equal(steps, recording.Buffer);

            // Before Start, a zero timeout reports Idle.
            Assert.Equal(PlaybackStatusEx.Idle, recording.WaitUntilDone(0, out int notStarted));
            // Start runs three iterations, and WaitUntilDone reports Done with that count. Stop is
            // still accepted afterwards.
            recording.Start(3, 1000);
            Assert.Equal(PlaybackStatusEx.Done, recording.WaitUntilDone(1000, out int iterations));
            Assert.Equal(3, iterations);
            recording.Stop();
        }

        [Fact]
        public void RegistersFromAFileKeepValuesAndFields()
        {
            KtM9353AExResourceRegister register = Modules.Open("Services-Register").Register;
            // A line starting with # and the blank line are skipped. Each other line gives group,
            // register and then fields as name:bit:width, so Ready is bit 0 with width 1 and Count
            // is bit 4 with width 8. The separate Control Mode line adds to the existing Control
            // group.
            register.CreateRegisters(Modules.HostFile("# control block", "Control Status Ready:0:1 Count:4:8", "", "Control Mode", "Dma Address"));
            Assert.Equal("Control;Dma", register.GetGroups());
            Assert.Equal("Status;Mode", register.GetNames("Control"));
            Assert.Equal("Ready;Count", register.GetFields("Control", "Status"));

            // Count 0xAB shifted by 4 gives 0xAB0. Adding Ready at bit 0 gives 0xAB1, which
            // ReadAsString formats as 0xAB1.
            register.WriteField32("Control", "Status", "Count", 0xAB);
            register.WriteField("Control", "Status", "Ready", 1);
            Assert.Equal(0xAB1, register.Read32("Control", "Status"));
            Assert.Equal(0xAB, register.ReadField("Control", "Status", "Count"));
            Assert.Equal("0xAB1", register.ReadAsString("Control", "Status"));
            // 0x1FF is cut to Count's 8 bits, giving 0xFF. Ready keeps its 1, so Status becomes
            // 0xFF1.
            register.WriteFieldAsString("Control", "Status", "Count", "0x1FF");
            Assert.Equal("0xFF", register.ReadFieldAsString("Control", "Status", "Count"));
            Assert.Equal(1, register.ReadField32("Control", "Status", "Ready"));

            // Read returns a 64-bit value, so 0x100000000 survives the round trip.
            register.Write("Dma", "Address", 0x100000000L);
            Assert.Equal(0x100000000L, register.Read("Dma", "Address"));
            // Write32 of -1 reads back as 0xFFFFFFFF, zero-extended rather than sign-extended.
            register.Write32("Control", "Mode", -1);
            Assert.Equal(0xFFFFFFFFL, register.Read("Control", "Mode"));
            // The text 12 is parsed as hex, giving 0x12.
            register.WriteAsString("Control", "Mode", "12");
            Assert.Equal(0x12, register.Read("Control", "Mode"));

            // Only read lines produce output, joined by semicolons. Mode reads the 0x5 just
            // written, and Status still holds 0xFF1 from the field writes above.
            Assert.Equal("0x5;0xFF1", register.ExecuteScript(Modules.HostFile("write Control Mode 0x5", "read Control Mode", "read Control Status")));
            register.ForceWrite = true;
            Assert.True(register.ForceWrite);
            register.Refresh();
            register.RemoveRegisterGroup("Dma");
            Assert.Equal("Control", register.GetGroups());
        }

        [Fact]
        public void RegistersRefuseUnknownNamesBadTextAndBadLines()
        {
            KtM9353AExResourceRegister register = Modules.Open("Services-RegisterErrors").Register;
            register.CreateRegisters(Modules.HostFile("Control Status Ready:0:1"));
            Assert.Throws<KapiException>(() => register.Read("Nope", "Status"));
            Assert.Throws<KapiException>(() => register.Read("Control", "Nope"));
            Assert.Throws<KapiException>(() => register.ReadField("Control", "Status", "Nope"));
            Assert.Throws<KapiException>(() => register.RemoveRegisterGroup("Nope"));
            // The script's unknown command, a line with only a group, and a field missing its
            // width are refused in turn.
            Assert.Throws<KapiException>(() => register.WriteAsString("Control", "Status", "xyz"));
            Assert.Throws<KapiException>(() => register.ExecuteScript(Modules.HostFile("erase Control Status")));
            Assert.Throws<KapiException>(() => register.CreateRegisters(Modules.HostFile("Lonely")));
            Assert.Throws<KapiException>(() => register.CreateRegisters(Modules.HostFile("Control Status Ready:0")));
        }

        [Fact]
        public void ActionsKeepTheirSourceAndMode()
        {
            KtM9353AExResource resource = Modules.Open("Services-Action");
            KtM9353AExResourceAction action = resource.Action;
            action.GetSupportedActions(out string[] names);
            string name = names[0];
            action.GetSupportedSources(out TriggerSourceEx[] sources);
            Assert.Contains(TriggerSourceEx.Pxi, sources);

            action.SetSource(name, TriggerSourceEx.Pxi);
            Assert.Equal(TriggerSourceEx.Pxi, action.GetSource(name));
            // The two numbers come back as width and delay. SetModeContinuous then replaces the
            // sync mode and delay.
            action.SetModeSingleShot(name, TriggerSynchronizationEx.Synchronized, 1e-6, 2e-6);
            Assert.Equal(TriggerSynchronizationEx.Synchronized, action.GetSyncMode(name));
            Assert.Equal(1e-6, action.GetWidth(name));
            Assert.Equal(2e-6, action.GetDelay(name));
            action.SetModeContinuous(name, TriggerSynchronizationEx.Immediate, 3e-6);
            Assert.Equal(TriggerSynchronizationEx.Immediate, action.GetSyncMode(name));
            Assert.Equal(3e-6, action.GetDelay(name));

            // SequencerStart fails while no waveform is loaded. After a segment is added, loaded
            // and set to continuous mode, it leaves the channel busy and not halted, and
            // SequencerStop reverses that.
            Assert.Throws<KapiException>(() => action.GenerateAction("SequencerStart"));
            resource.Sequencer.AddWaveformSegment(Modules.HostFile("1"), "One", 1, new[] { 1 }, true);
            KtM9353AExResourceSequencerChannel channel = resource.Sequencer.Channel;
            channel.Load(1);
            channel.SetContinuousMode(true);
            action.GenerateAction("SequencerStart");
            channel.GetStatus(out bool halted, out bool busy, out bool error, out string state, out long pc);
            Assert.True(busy && !halted);
            action.GenerateAction("SequencerStop");
            channel.GetStatus(out halted, out busy, out error, out state, out pc);
            Assert.True(halted && !busy);

            // An unknown action name is refused by both GenerateAction and SetSource.
            Assert.Throws<KapiException>(() => action.GenerateAction("Explode"));
            Assert.Throws<KapiException>(() => action.SetSource("Explode", TriggerSourceEx.Software));
        }

        [Fact]
        public void CrossbarRoutesAMasterSourceToASlaveSink()
        {
            KtM9353AExResourceCrossbar crossbar = Modules.Open("Services-Crossbar").Crossbar;
            // An empty string means no destination. Setting Trigger/Pxi0 leaves Clock/Pxi0 empty,
            // so routes are kept per pair of the first two arguments.
            Assert.Equal("", crossbar.GetCrossbarSwitchDestination("Trigger", "Pxi0"));
            crossbar.SetCrossbarSwitchDestination("Trigger", "Pxi0", "FrontPanel");
            Assert.Equal("FrontPanel", crossbar.GetCrossbarSwitchDestination("Trigger", "Pxi0"));
            Assert.Equal("", crossbar.GetCrossbarSwitchDestination("Clock", "Pxi0"));
        }
    }
}
