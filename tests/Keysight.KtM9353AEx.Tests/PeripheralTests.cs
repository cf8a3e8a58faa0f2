/*
 * Exercises the simulated module's peripheral chips in two ways, through generic register access
 * by name and offset and through the chip-specific wrappers on the collection, and checks that
 * both see the same registers. Each fact opens its own freshly reset module through Modules.Open,
 * so register changes do not carry over between facts. Expected values are worked out from
 * register contents; for example, millidegree and millivolt registers read back as degrees and
 * volts. Out-of-range offsets and channels, unknown names and operations without an open session
 * are expected to throw KapiException.
 */
using System.Linq;
using Keysight.ApiCoreLibraries.Exceptions;
using Xunit;

namespace Keysight.KtM9353AEx.Tests
{
    public class PeripheralTests
    {
        [Fact]
        public void GenericPeripheralsReadWriteTestAndInitialize()
        {
            KtM9353AExPeripheralCollection peripherals = Modules.Open("Peripherals-Generic").Peripherals;
            string[] chips = { "Spi", "Pca9555", "Maxim1031", "Max6627", "Ltc3880", "Ltc2622Trac", "Ltc2622Clock", "Adg738", "Adg1414", "Ad9520", "Ad5312", "I2C" };
            // The collection enumerates exactly these twelve chips in this order, and Count
            // agrees.
            Assert.Equal(chips, peripherals.Select(peripheral => peripheral.Name));
            Assert.Equal(chips.Length, peripherals.Count);

            KtM9353AExPeripheral ad9520 = peripherals["Ad9520"];
            // Test is expected to pass without disturbing the value written at offset 0, while
            // Initialize returns that offset to the power-on value read first.
            int powerOn = ad9520.Read(0);
            ad9520.Write(0, 0x42);
            Assert.True(ad9520.Test(out string description));
            Assert.Contains("passed", description);
            Assert.Equal(0x42, ad9520.Read(0));
            ad9520.Initialize();
            Assert.Equal(powerOn, ad9520.Read(0));

            // Offset 8 lies past this chip's registers, and a negative offset is refused. An
            // unknown name is expected to throw KapiException from the indexer.
            Assert.Throws<KapiException>(() => ad9520.Read(8));
            Assert.Throws<KapiException>(() => ad9520.Write(-1, 0));
            Assert.Throws<KapiException>(() => peripherals["Ad9999"]);
        }

        [Fact]
        public void Pca9555InputsFollowOutputsConfigurationAndPolarity()
        {
            KtM9353AExPeripheralCollection peripherals = Modules.Open("Peripherals-Pca9555").Peripherals;
            KtM9353AExPeripheralCollectionPca9555 pca = peripherals.Pca9555;
            // Configuration bits set to 1 act as inputs, which read 1, and bits at 0 read back the
            // output latch. Configuration 0xF0 with output 0x05 therefore reads 0xF0 | 0x05 =
            // 0xF5.
            pca.WritePort0Configuration(0xF0);
            pca.WritePort0Output(0x05);
            Assert.Equal(0xF5, pca.ReadPort0Input());
            // The polarity mask inverts input bits, so 0xF5 ^ 0x81 = 0x74, while the output, mask
            // and configuration registers read back unchanged.
            pca.WritePort0PolarityMask(0x81);
            Assert.Equal(0x74, pca.ReadPort0Input());
            Assert.Equal(0x05, pca.ReadPort0Output());
            Assert.Equal(0x81, pca.ReadPort0PolarityMask());
            Assert.Equal(0xF0, pca.ReadPort0Configuration());

            // The both-port values put port 1 in the high byte. Port 1 is all outputs at 0x12 with
            // polarity bit 0 set, giving 0x12 ^ 0x01 = 0x13. Port 0 has inputs 0xF0 that read 1
            // with no inversion, giving 0xF0, hence 0x13F0.
            pca.WriteBothPortsOutput(0x1200);
            pca.WriteBothPortsConfiguration(0x00F0);
            pca.WriteBothPortsPolarityMask(0x0100);
            Assert.Equal(0x13, pca.ReadPort1Input());
            Assert.Equal(0x13F0, pca.ReadBothPortsInput());
            Assert.Equal(0x1200, pca.ReadBothPortsOutput());
            Assert.Equal(0x00F0, pca.ReadBothPortsConfiguration());
            Assert.Equal(0x0100, pca.ReadBothPortsPolarityMask());
            // Generic offsets follow the PCA9555 register map, where 3 is the port 1 output and 7
            // the port 1 configuration, so the generic and wrapper views share the same registers.
            Assert.Equal(0x12, peripherals["Pca9555"].Read(3));

            peripherals["Pca9555"].Write(7, 0xFF);
            Assert.Equal(0xFF, pca.ReadPort1Configuration());
            // Port 1 is all outputs at 0x0F with every bit inverted, so its input reads 0x0F ^
            // 0xFF = 0xF0.
            pca.WritePort1Output(0x0F);
            pca.WritePort1Configuration(0x00);
            pca.WritePort1PolarityMask(0xFF);
            Assert.Equal(0x0F, pca.ReadPort1Output());
            Assert.Equal(0xF0, pca.ReadPort1Input());
            Assert.Equal(0xFF, pca.ReadPort1PolarityMask());

            // After Reset, every output and configuration bit is set and no bit is inverted. The
            // both-port reads come back as -1, that is, all 16 bits set read as a signed value.
            pca.Reset();
            Assert.Equal(-1, pca.ReadBothPortsOutput());
            Assert.Equal(-1, pca.ReadBothPortsConfiguration());
            Assert.Equal(0, pca.ReadBothPortsPolarityMask());
            Assert.Equal(-1, pca.ReadBothPortsInput());
        }

        [Fact]
        public void Ltc2622DacsCopyInputToOutputOnUpdate()
        {
            KtM9353AExPeripheralCollection peripherals = Modules.Open("Peripherals-Ltc2622").Peripherals;
            // Writing channel 1 fills only its input register at offset 1. Update copies it to the
            // output register four offsets up, at 5.
            peripherals.Ltc2622Trac.Write(1, 100);
            Assert.Equal(100, peripherals["Ltc2622Trac"].Read(1));
            Assert.Equal(0, peripherals["Ltc2622Trac"].Read(5));
            peripherals.Ltc2622Trac.Update(1);
            Assert.Equal(100, peripherals["Ltc2622Trac"].Read(5));

            // Address 4 is expected to reach every channel, filling all eight offsets, inputs and
            // outputs alike, with 7. Address 5 is out of range for Write, and a negative channel
            // is out of range for Update.
            peripherals.Ltc2622Clock.WriteAndUpdate(4, 7);
            Assert.All(Enumerable.Range(0, 8), offset => Assert.Equal(7, peripherals["Ltc2622Clock"].Read(offset)));
            Assert.Throws<KapiException>(() => peripherals.Ltc2622Clock.Write(5, 0));
            Assert.Throws<KapiException>(() => peripherals.Ltc2622Trac.Update(-1));
        }

        [Fact]
        public void Ad5312StoresItsMillivolts()
        {
            KtM9353AExPeripheralCollection peripherals = Modules.Open("Peripherals-Ad5312").Peripherals;
            // The DAC registers keep the millivolt values as given, negative ones included, at
            // offsets 0 and 1.
            peripherals.Ad5312.WriteVoltageDacA(1200);
            peripherals.Ad5312.WriteVoltageDacB(-300);
            Assert.Equal(1200, peripherals["Ad5312"].Read(0));
            Assert.Equal(-300, peripherals["Ad5312"].Read(1));
        }

        [Fact]
        public void Adg738ClosesOneSwitchAtATime()
        {
            KtM9353AExPeripheralCollection peripherals = Modules.Open("Peripherals-Adg738").Peripherals;
            // Select is one-based and closes only switch n by setting bit n - 1: 3 gives 0x04 and
            // 8 gives 0x80, which replaces the earlier bit. 0 and 9 fall outside the 8 switches.
            peripherals.Adg738.Select(3);
            Assert.Equal(0x04, peripherals["Adg738"].Read(0));
            peripherals.Adg738.Select(8);
            Assert.Equal(0x80, peripherals["Adg738"].Read(0));
            peripherals.Adg738.OpenAll();
            Assert.Equal(0, peripherals["Adg738"].Read(0));
            Assert.Throws<KapiException>(() => peripherals.Adg738.Select(0));
            Assert.Throws<KapiException>(() => peripherals.Adg738.Select(9));
        }

        [Fact]
        public void Adg1414ClosesAndOpensSwitchPairs()
        {
            KtM9353AExPeripheralCollection peripherals = Modules.Open("Peripherals-Adg1414").Peripherals;
            // The four flags map to bits 0 to 3, so true, false, true, false gives 0x5. Close ORs
            // its mask in and Open clears its mask: 0x5 | 0x2 = 0x7, and clearing 0x1 then leaves
            // 0x6.
            peripherals.Adg1414.SelectSwitchPairs(true, false, true, false);
            Assert.Equal(0x5, peripherals["Adg1414"].Read(0));
            peripherals.Adg1414.Close(0x2);
            peripherals.Adg1414.Open(0x1);
            Assert.Equal(0x6, peripherals["Adg1414"].Read(0));
            peripherals.Adg1414.OpenAll();
            Assert.Equal(0, peripherals["Adg1414"].Read(0));
        }

        [Fact]
        public void Ad9520DeviceResetRestoresItsDefaults()
        {
            KtM9353AExPeripheralCollection peripherals = Modules.Open("Peripherals-Ad9520").Peripherals;
            // Writing the bitwise complement guarantees that offset 5 differs from its power-on
            // value, so DeviceReset can be seen to restore it.
            int powerOn = peripherals["Ad9520"].Read(5);
            peripherals["Ad9520"].Write(5, ~powerOn);
            peripherals.Ad9520.DeviceReset();
            Assert.Equal(powerOn, peripherals["Ad9520"].Read(5));
        }

        [Fact]
        public void TemperatureSensorsAndAdcReadTheirRegisters()
        {
            KtM9353AExResource resource = Modules.Open("Peripherals-Sensors");
            KtM9353AExPeripheralCollection peripherals = resource.Peripherals;
            // Both temperature sensors are expected to start at the board temperature that the
            // ABus measures. Max6627 register 0 holds millidegrees, so 51250 reads as 51.25.
            double boardTemperature = resource.ABus.Measure("BoardTemperature", 1, 1, 0, 1)[0];
            Assert.Equal(boardTemperature, peripherals.Max6627.ReadTemperature());
            Assert.Equal(boardTemperature, peripherals.Maxim1031.ReadTemperature());
            peripherals["Max6627"].Write(0, 51250);
            Assert.Equal(51.25, peripherals.Max6627.ReadTemperature());

            // The Maxim1031 channel registers hold millivolts, so 2500 reads as 2.5. Channels run
            // from 0 to 15, so 16 and -1 are refused.
            peripherals["Maxim1031"].Write(3, 2500);
            Assert.Equal(2.5, peripherals.Maxim1031.ReadChannel(3));
            peripherals.Maxim1031.Averaging = 8;
            Assert.Equal(8, peripherals.Maxim1031.Averaging);
            Assert.Throws<KapiException>(() => peripherals.Maxim1031.ReadChannel(16));
            Assert.Throws<KapiException>(() => peripherals.Maxim1031.ReadChannel(-1));
        }

        [Fact]
        public void Ltc3880ReadsEachPhaseAndHoldsPeaks()
        {
            KtM9353AExPeripheralCollection peripherals = Modules.Open("Peripherals-Ltc3880").Peripherals;
            KtM9353AExPeripheralCollectionLtc3880 ltc = peripherals.Ltc3880;
            // Offset 28 is the Phase1 output current register in thousandths, so writing 9000
            // reads back as 9.0.
            const int Phase1OutputCurrent = 28;
            ltc.Page = Ltc3880PhaseEx.Phase1;
            Assert.Equal(Ltc3880PhaseEx.Phase1, ltc.Page);
            // Power is expected to equal voltage times current to six decimal places. Before any
            // write, each peak equals the present reading, and the two phases report different
            // currents.
            Assert.Equal(ltc.ReadOutputVoltage() * ltc.ReadOutputCurrent(Ltc3880PhaseEx.Phase1), ltc.ReadOutputPower(Ltc3880PhaseEx.Phase1), 6);
            Assert.Equal(ltc.ReadOutputVoltage(), ltc.ReadPeakOutputVoltage());
            Assert.NotEqual(ltc.ReadOutputCurrent(Ltc3880PhaseEx.Phase0), ltc.ReadOutputCurrent(Ltc3880PhaseEx.Phase1));

            peripherals["Ltc3880"].Write(Phase1OutputCurrent, 9000);
            Assert.Equal(9.0, ltc.ReadOutputCurrent(Ltc3880PhaseEx.Phase1));
            // Peaks are held: dropping the current to 3000 leaves the peak at 9.0 until
            // ClearPeaks, which restarts it from the present 3.0.
            peripherals["Ltc3880"].Write(Phase1OutputCurrent, 3000);
            Assert.Equal(9.0, ltc.ReadPeakOutputCurrent(Ltc3880PhaseEx.Phase1));
            ltc.ClearPeaks();
            Assert.Equal(3.0, ltc.ReadPeakOutputCurrent(Ltc3880PhaseEx.Phase1));

            Assert.Equal(ltc.ReadInputSupplyVoltage(), ltc.ReadPeakInputVoltage());
            Assert.Equal(ltc.ReadTemperature2(), ltc.ReadPeakTemperature2());
            Assert.Equal(ltc.ReadTemperature1(Ltc3880PhaseEx.Phase0), ltc.ReadPeakTemperature1(Ltc3880PhaseEx.Phase0));
            // The total input supply current is expected to exceed the share of a single phase.
            Assert.True(ltc.ReadInputSupplyCurrent() > ltc.ReadInputCurrentPerChannel(Ltc3880PhaseEx.Phase0));
            Assert.True(ltc.ReadSwitchingFrequency() > 0 && ltc.ReadDutyCycle() > 0);
        }

        [Fact]
        public void Ltc3880LatchesFaultsAndRestoresStoredSettings()
        {
            KtM9353AExPeripheralCollectionLtc3880 ltc = Modules.Open("Peripherals-Ltc3880Faults").Peripherals.Ltc3880;
            Assert.Equal(0, ltc.GetStatusOutputCurrent(Ltc3880PhaseEx.Phase1));
            // Faults latch. A 1.0 limit below the present current sets 0x80, and ClearFaults
            // cannot clear it while the current is still over the limit. Raising the limit to 40.0
            // alone leaves it latched, and only ClearFaults after the condition is gone returns
            // the status to 0.
            ltc.OutputOverCurrentFaultLimit = 1.0;
            Assert.Equal(0x80, ltc.GetStatusOutputCurrent(Ltc3880PhaseEx.Phase1));
            ltc.ClearFaults();
            Assert.Equal(0x80, ltc.GetStatusOutputCurrent(Ltc3880PhaseEx.Phase1));
            ltc.OutputOverCurrentFaultLimit = 40.0;
            Assert.Equal(0x80, ltc.GetStatusOutputCurrent(Ltc3880PhaseEx.Phase1));
            ltc.ClearFaults();
            Assert.Equal(0, ltc.GetStatusOutputCurrent(Ltc3880PhaseEx.Phase1));

            // The undervoltage limit just above the present output, the 1.0 input overvoltage
            // limit and the 0.0 overtemperature limit are each expected to trip their status. The
            // 5.0 and -50.0 limits are checked again after Reset.
            ltc.OutputUnderVoltageFaultLimit = ltc.ReadOutputVoltage() + 0.1;
            ltc.OutputOverVoltageFaultLimit = 5.0;
            ltc.InputOverVoltageFaultLimit = 1.0;
            ltc.ExternalOverTemperatureFaultLimit = 0.0;
            ltc.ExternalUnderTemperatureFaultLimit = -50.0;
            Assert.Equal(0x10, ltc.GetStatusOutputVoltage());
            Assert.Equal(0x80, ltc.GetStatusInput());
            Assert.Equal(0x80, ltc.GetStatusTemperature(Ltc3880PhaseEx.Phase0));

            ltc.CurrentSenseResistance = 0.75;
            ltc.CurrentSenseResistanceTempCoef = 3500;
            // The stored settings include the fault limits set above. Restore brings back 0.75,
            // and Reset is expected to reload the stored values too, undoing the later 100 and
            // -10.0 and keeping the 5.0 limit.
            ltc.StoreSettingsToNonvolatileMemory();
            ltc.CurrentSenseResistance = 1.0;
            ltc.RestoreSettingsFromNonvolatileMemory();
            Assert.Equal(0.75, ltc.CurrentSenseResistance);
            ltc.CurrentSenseResistanceTempCoef = 100;
            ltc.ExternalUnderTemperatureFaultLimit = -10.0;
            ltc.Reset();
            Assert.Equal(3500, ltc.CurrentSenseResistanceTempCoef);
            Assert.Equal(-50.0, ltc.ExternalUnderTemperatureFaultLimit);
            Assert.Equal(5.0, ltc.OutputOverVoltageFaultLimit);
        }

        [Fact]
        public void SpiLoopsBackTheWordSentBeforeWhileSelected()
        {
            KtM9353AExPeripheralCollectionSpi spi = Modules.Open("Peripherals-Spi").Peripherals.Spi;
            // Transfers need an open session. After OpenSession the status is 1, and a transfer
            // without Select reports a result other than Succeeded. Select raises the status to 3,
            // Deselect returns it to 1 and CloseSession to 0.
            Assert.Throws<KapiException>(() => spi.Transfer(1, out short nothing, out string refused));
            spi.OpenSession("Master0", 1, SpiModeEx.Mode0);
            Assert.Equal(1, spi.Status);
            spi.Transfer(0x11, out short unselected, out string failure);
            Assert.NotEqual("Succeeded", failure);

            spi.Select();
            Assert.Equal(3, spi.Status);
            // The bus returns the previous word: the first transfer after Select gives 0, and the
            // second gives back the 0x1234 sent before it.
            spi.Transfer(0x1234, out short first, out string success);
            spi.Transfer(0x5678, out short second, out success);
            Assert.Equal(0, first);
            Assert.Equal(0x1234, second);
            Assert.Equal("Succeeded", success);

            spi.Deselect();
            Assert.Equal(1, spi.Status);
            spi.CloseSession();
            Assert.Equal(0, spi.Status);
        }

        [Fact]
        public void I2CWritesAndReadsBytesOfTheOpenSlave()
        {
            KtM9353AExPeripheralCollectionI2C i2c = Modules.Open("Peripherals-I2C").Peripherals.I2C;
            // Reads need an open session, but ClockRate can be set without one.
            Assert.Throws<KapiException>(() => i2c.Read(1, 0));
            i2c.ClockRate = 400000;
            Assert.Equal(400000, i2c.ClockRate);

            i2c.OpenSession("Bus0", "0x50");
            // The first argument is the byte count, and multi-byte values are stored high byte
            // first: 0xBEEF puts 0xBE at 0x10 and 0xEF at 0x11, so a 1-byte read at 0x11 gives
            // 0xEF.
            i2c.Write(2, 0x10, 0xBEEF);
            Assert.Equal(0xBEEF, i2c.Read(2, 0x10));
            Assert.Equal(0xEF, i2c.Read(1, 0x11));
            // Each slave address has its own memory, so slave 0x51 reads 0 where 0x50 holds
            // 0xBEEF. Opening a new session is expected to work without closing the previous one
            // first.
            i2c.OpenSession("Bus0", "0x51");
            Assert.Equal(0, i2c.Read(2, 0x10));

            // After CloseSession, writes are refused again.
            i2c.CloseSession();
            Assert.Throws<KapiException>(() => i2c.Write(1, 0, 0));
        }
    }
}
