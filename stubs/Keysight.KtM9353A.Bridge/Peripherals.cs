// Stand-in for the driver bridge's peripheral chips: each keeps its state in the register file of the generic peripheral of its name.
using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.KtM9353AEx;

namespace Keysight.KtM9353A.Bridge
{
    public class KtM9353AExPeripheralCollection : Dictionary<string, KtM9353AExPeripheral>
    {
        internal KtM9353AExPeripheralCollection()
        {
            Spi_ = new KtM9353AExPeripheralCollectionSpi(Add(new KtM9353AExPeripheral("Spi", 0, 0)));
            Pca9555_ = new KtM9353AExPeripheralCollectionPca9555(Add(new Pca9555Peripheral()));
            Maxim1031_ = new KtM9353AExPeripheralCollectionMaxim1031(Add(KtM9353AExPeripheralCollectionMaxim1031.CreateChip()));
            Max6627_ = new KtM9353AExPeripheralCollectionMax6627(Add(new KtM9353AExPeripheral("Max6627", Milli(Nominal.BoardTemperature))));
            Ltc3880_ = new KtM9353AExPeripheralCollectionLtc3880(Add(KtM9353AExPeripheralCollectionLtc3880.CreateChip()));
            Ltc2622Trac_ = new KtM9353AExPeripheralCollectionLtc2622Trac(Add(new KtM9353AExPeripheral("Ltc2622Trac", new int[8])));
            Ltc2622Clock_ = new KtM9353AExPeripheralCollectionLtc2622Clock(Add(new KtM9353AExPeripheral("Ltc2622Clock", new int[8])));
            Adg738_ = new KtM9353AExPeripheralCollectionAdg738(Add(new KtM9353AExPeripheral("Adg738", 0)));
            Adg1414_ = new KtM9353AExPeripheralCollectionAdg1414(Add(new KtM9353AExPeripheral("Adg1414", 0)));
            Ad9520_ = new KtM9353AExPeripheralCollectionAd9520(Add(new KtM9353AExPeripheral("Ad9520", 0x18, 0x00, 0x10, 0x20, 0x00, 0x7D, 0x01, 0x00)));
            Ad5312_ = new KtM9353AExPeripheralCollectionAd5312(Add(new KtM9353AExPeripheral("Ad5312", 0, 0)));
            I2C_ = new KtM9353AExPeripheralCollectionI2C(Add(new KtM9353AExPeripheral("I2C", KtM9353AExPeripheralCollectionI2C.DefaultClockRate)));
        }

        public KtM9353AExPeripheralCollectionSpi Spi_ { get; private set; }

        public KtM9353AExPeripheralCollectionPca9555 Pca9555_ { get; private set; }

        public KtM9353AExPeripheralCollectionMaxim1031 Maxim1031_ { get; private set; }

        public KtM9353AExPeripheralCollectionMax6627 Max6627_ { get; private set; }

        public KtM9353AExPeripheralCollectionLtc3880 Ltc3880_ { get; private set; }

        public KtM9353AExPeripheralCollectionLtc2622Trac Ltc2622Trac_ { get; private set; }

        public KtM9353AExPeripheralCollectionLtc2622Clock Ltc2622Clock_ { get; private set; }

        public KtM9353AExPeripheralCollectionAdg738 Adg738_ { get; private set; }

        public KtM9353AExPeripheralCollectionAdg1414 Adg1414_ { get; private set; }

        public KtM9353AExPeripheralCollectionAd9520 Ad9520_ { get; private set; }

        public KtM9353AExPeripheralCollectionAd5312 Ad5312_ { get; private set; }

        public KtM9353AExPeripheralCollectionI2C I2C_ { get; private set; }

        internal static int Milli(double value)
        {
            return (int)Math.Round(value * 1000.0);
        }

        private KtM9353AExPeripheral Add(KtM9353AExPeripheral chip)
        {
            Add(chip.Name, chip);
            return chip;
        }
    }

    public class KtM9353AExPeripheral
    {
        private const int FirstTestPattern = 0x55555555;
        private const int SecondTestPattern = unchecked((int)0xAAAAAAAA);

        private readonly int[] mDefaults;
        private readonly int[] mRegisters;

        internal KtM9353AExPeripheral(string name, params int[] defaults)
        {
            Name = name;
            mDefaults = defaults;
            mRegisters = (int[])defaults.Clone();
        }

        public string Name { get; private set; }

        public void Initialize()
        {
            mDefaults.CopyTo(mRegisters, 0);
        }

        public virtual int Read(int offset)
        {
            CheckOffset(offset);
            return mRegisters[offset];
        }

        public bool Test(out string description)
        {
            int[] saved = (int[])mRegisters.Clone();
            var failed = new List<int>();
            for (int offset = 0; offset < mRegisters.Length; offset++)
            {
                foreach (int pattern in new[] { FirstTestPattern, SecondTestPattern })
                {
                    Write(offset, pattern);
                    if (mRegisters[offset] != pattern && !failed.Contains(offset))
                    {
                        failed.Add(offset);
                    }
                }
            }
            saved.CopyTo(mRegisters, 0);
            description = failed.Count == 0
                ? Name + ": " + mRegisters.Length + " registers passed"
                : Name + ": registers failed at offsets " + string.Join(",", failed);
            return failed.Count == 0;
        }

        public void Write(int offset, int value)
        {
            CheckOffset(offset);
            mRegisters[offset] = value;
        }

        private void CheckOffset(int offset)
        {
            Check.That(offset >= 0 && offset < mRegisters.Length, Name + " has no register at offset " + offset);
        }
    }

    internal class Pca9555Peripheral : KtM9353AExPeripheral
    {
        // Input, output, polarity and configuration registers, port 0 then port 1, at their power-on values.
        public Pca9555Peripheral()
            : base("Pca9555", 0xFF, 0xFF, 0xFF, 0xFF, 0x00, 0x00, 0xFF, 0xFF)
        {
        }

        // An input port reads the output bit on a pin configured as output and 1 on a pin configured as input,
        // inverted where the polarity bit is set.
        public override int Read(int offset)
        {
            int value = base.Read(offset);
            return offset < 2 ? ((base.Read(offset + 2) | base.Read(offset + 6)) ^ base.Read(offset + 4)) & 0xFF : value;
        }
    }

    public class KtM9353AExPeripheralCollectionSpi
    {
        private const int StatusRegister = 0;
        private const int ShiftRegister = 1;
        private const int SessionOpen = 1;
        private const int SlaveSelected = 2;

        private readonly KtM9353AExPeripheral mChip;

        internal KtM9353AExPeripheralCollectionSpi(KtM9353AExPeripheral chip)
        {
            mChip = chip;
        }

        public short Status
        {
            get { return (short)mChip.Read(StatusRegister); }
        }

        public void CloseSession()
        {
            mChip.Write(StatusRegister, 0);
        }

        public void Deselect()
        {
            mChip.Write(StatusRegister, Status & ~SlaveSelected);
        }

        // The master, slave select and mode pick wiring that the simulated module does not model.
        public void OpenSession(string master, short slaveSelect, SpiModeEx mode)
        {
            mChip.Write(StatusRegister, SessionOpen);
        }

        public void Select()
        {
            mChip.Write(StatusRegister, Status | SlaveSelected);
        }

        // A loopback shift register: each word sent comes back on the next transfer.
        public void Transfer(short send, out short receive, out string success)
        {
            Check.That((Status & SessionOpen) != 0, "No SPI session is open.");
            receive = 0;
            success = "Failed: no slave selected";
            if ((Status & SlaveSelected) != 0)
            {
                receive = (short)mChip.Read(ShiftRegister);
                mChip.Write(ShiftRegister, send);
                success = "Succeeded";
            }
        }
    }

    public class KtM9353AExPeripheralCollectionPca9555
    {
        private const int Input = 0;
        private const int Output = 2;
        private const int Polarity = 4;
        private const int Configuration = 6;

        private readonly KtM9353AExPeripheral mChip;

        internal KtM9353AExPeripheralCollectionPca9555(KtM9353AExPeripheral chip)
        {
            mChip = chip;
        }

        public short ReadBothPortsConfiguration()
        {
            return ReadBothPorts(Configuration);
        }

        public short ReadBothPortsInput()
        {
            return ReadBothPorts(Input);
        }

        public short ReadBothPortsOutput()
        {
            return ReadBothPorts(Output);
        }

        public short ReadBothPortsPolarityMask()
        {
            return ReadBothPorts(Polarity);
        }

        public byte ReadPort0Configuration()
        {
            return (byte)mChip.Read(Configuration);
        }

        public byte ReadPort0Input()
        {
            return (byte)mChip.Read(Input);
        }

        public byte ReadPort0Output()
        {
            return (byte)mChip.Read(Output);
        }

        public byte ReadPort0PolarityMask()
        {
            return (byte)mChip.Read(Polarity);
        }

        public byte ReadPort1Configuration()
        {
            return (byte)mChip.Read(Configuration + 1);
        }

        public byte ReadPort1Input()
        {
            return (byte)mChip.Read(Input + 1);
        }

        public byte ReadPort1Output()
        {
            return (byte)mChip.Read(Output + 1);
        }

        public byte ReadPort1PolarityMask()
        {
            return (byte)mChip.Read(Polarity + 1);
        }

        public void Reset()
        {
            mChip.Initialize();
        }

        public void WritePort1PolarityMask(byte polarityMask)
        {
            mChip.Write(Polarity + 1, polarityMask);
        }

        public void WritePort1Output(byte outputData)
        {
            mChip.Write(Output + 1, outputData);
        }

        public void WritePort1Configuration(byte configuration)
        {
            mChip.Write(Configuration + 1, configuration);
        }

        public void WritePort0PolarityMask(byte polarityMask)
        {
            mChip.Write(Polarity, polarityMask);
        }

        public void WritePort0Output(byte outputData)
        {
            mChip.Write(Output, outputData);
        }

        public void WritePort0Configuration(byte configuration)
        {
            mChip.Write(Configuration, configuration);
        }

        public void WriteBothPortsPolarityMask(short polarityMask)
        {
            WriteBothPorts(Polarity, polarityMask);
        }

        public void WriteBothPortsOutput(short outputData)
        {
            WriteBothPorts(Output, outputData);
        }

        public void WriteBothPortsConfiguration(short configuration)
        {
            WriteBothPorts(Configuration, configuration);
        }

        private short ReadBothPorts(int port0Register)
        {
            return (short)((mChip.Read(port0Register) & 0xFF) | ((mChip.Read(port0Register + 1) & 0xFF) << 8));
        }

        private void WriteBothPorts(int port0Register, short value)
        {
            mChip.Write(port0Register, value & 0xFF);
            mChip.Write(port0Register + 1, (value >> 8) & 0xFF);
        }
    }

    public class KtM9353AExPeripheralCollectionMaxim1031
    {
        private const int ChannelCount = 16;
        private const int TemperatureRegister = ChannelCount;
        private const int AveragingRegister = ChannelCount + 1;

        private readonly KtM9353AExPeripheral mChip;

        internal KtM9353AExPeripheralCollectionMaxim1031(KtM9353AExPeripheral chip)
        {
            mChip = chip;
        }

        public int Averaging
        {
            get { return mChip.Read(AveragingRegister); }
            set { mChip.Write(AveragingRegister, value); }
        }

        // Channels in millivolts, the temperature in thousandths of a degree, then the averaging.
        internal static KtM9353AExPeripheral CreateChip()
        {
            int[] defaults = Enumerable.Repeat(KtM9353AExPeripheralCollection.Milli(Nominal.AdcChannelVoltage), ChannelCount)
                .Concat(new[] { KtM9353AExPeripheralCollection.Milli(Nominal.BoardTemperature), 1 }).ToArray();
            return new KtM9353AExPeripheral("Maxim1031", defaults);
        }

        public double ReadChannel(short pin)
        {
            Check.That(pin >= 0 && pin < ChannelCount, "Maxim1031 has no channel " + pin);
            return mChip.Read(pin) / 1000.0;
        }

        public double ReadTemperature()
        {
            return mChip.Read(TemperatureRegister) / 1000.0;
        }
    }

    public class KtM9353AExPeripheralCollectionMax6627
    {
        private readonly KtM9353AExPeripheral mChip;

        internal KtM9353AExPeripheralCollectionMax6627(KtM9353AExPeripheral chip)
        {
            mChip = chip;
        }

        // The temperature register holds thousandths of a degree.
        public double ReadTemperature()
        {
            return mChip.Read(0) / 1000.0;
        }
    }

    public abstract class Ltc2622Peripheral
    {
        private const int DacCount = 4;
        private const int AllDacs = 4;

        private readonly KtM9353AExPeripheral mChip;

        internal Ltc2622Peripheral(KtM9353AExPeripheral chip)
        {
            mChip = chip;
        }

        // Registers 0 to 3 are the input registers of DAC A to D, 4 to 7 their output registers.
        public void Update(short dac)
        {
            foreach (int index in Dacs(dac))
            {
                mChip.Write(DacCount + index, mChip.Read(index));
            }
        }

        public void Write(short dac, short value)
        {
            foreach (int index in Dacs(dac))
            {
                mChip.Write(index, value);
            }
        }

        public void WriteAndUpdate(short dac, short value)
        {
            Write(dac, value);
            Update(dac);
        }

        private static IEnumerable<int> Dacs(short dac)
        {
            Check.That(dac >= 0 && dac <= AllDacs, "No DAC " + dac + ": 0 to 3 name one, 4 all");
            return dac == AllDacs ? Enumerable.Range(0, DacCount) : new[] { (int)dac };
        }
    }

    public class KtM9353AExPeripheralCollectionLtc2622Trac : Ltc2622Peripheral
    {
        internal KtM9353AExPeripheralCollectionLtc2622Trac(KtM9353AExPeripheral chip)
            : base(chip)
        {
        }
    }

    public class KtM9353AExPeripheralCollectionLtc2622Clock : Ltc2622Peripheral
    {
        internal KtM9353AExPeripheralCollectionLtc2622Clock(KtM9353AExPeripheral chip)
            : base(chip)
        {
        }
    }

    public class KtM9353AExPeripheralCollectionAd5312
    {
        private readonly KtM9353AExPeripheral mChip;

        internal KtM9353AExPeripheralCollectionAd5312(KtM9353AExPeripheral chip)
        {
            mChip = chip;
        }

        public void WriteVoltageDacA(short voltage)
        {
            mChip.Write(0, voltage);
        }

        public void WriteVoltageDacB(short voltage)
        {
            mChip.Write(1, voltage);
        }
    }

    public class KtM9353AExPeripheralCollectionAdg738
    {
        private const int SwitchCount = 8;

        private readonly KtM9353AExPeripheral mChip;

        internal KtM9353AExPeripheralCollectionAdg738(KtM9353AExPeripheral chip)
        {
            mChip = chip;
        }

        public void OpenAll()
        {
            mChip.Write(0, 0);
        }

        // The register holds one bit a switch, set where the switch is closed.
        public void Select(int switchSelect)
        {
            Check.That(switchSelect >= 1 && switchSelect <= SwitchCount, "No switch " + switchSelect + ": 1 to " + SwitchCount);
            mChip.Write(0, 1 << (switchSelect - 1));
        }
    }

    public class KtM9353AExPeripheralCollectionAdg1414
    {
        private readonly KtM9353AExPeripheral mChip;

        internal KtM9353AExPeripheralCollectionAdg1414(KtM9353AExPeripheral chip)
        {
            mChip = chip;
        }

        // The register holds one bit a switch pair, S1/S2 lowest, set where the pair is closed.
        public void Close(short switches)
        {
            mChip.Write(0, mChip.Read(0) | (ushort)switches);
        }

        public void Open(short switches)
        {
            mChip.Write(0, mChip.Read(0) & ~switches);
        }

        public void OpenAll()
        {
            mChip.Write(0, 0);
        }

        public void SelectSwitchPairs(bool closeS1_2, bool closeS3_4, bool closeS5_6, bool closeS7_8)
        {
            mChip.Write(0, (closeS1_2 ? 1 : 0) | (closeS3_4 ? 2 : 0) | (closeS5_6 ? 4 : 0) | (closeS7_8 ? 8 : 0));
        }
    }

    public class KtM9353AExPeripheralCollectionAd9520
    {
        private readonly KtM9353AExPeripheral mChip;

        internal KtM9353AExPeripheralCollectionAd9520(KtM9353AExPeripheral chip)
        {
            mChip = chip;
        }

        public void DeviceReset()
        {
            mChip.Initialize();
        }
    }

    public class KtM9353AExPeripheralCollectionI2C
    {
        internal const int DefaultClockRate = 100000;
        private const int SlaveSize = 256;

        private readonly KtM9353AExPeripheral mChip;
        private readonly Dictionary<string, byte[]> mSlaves = new Dictionary<string, byte[]>();
        private byte[] mSlave;

        internal KtM9353AExPeripheralCollectionI2C(KtM9353AExPeripheral chip)
        {
            mChip = chip;
        }

        // The register holds the clock rate in hertz.
        public double ClockRate
        {
            get { return mChip.Read(0); }
            set { mChip.Write(0, (int)value); }
        }

        public void CloseSession()
        {
            mSlave = null;
        }

        // Each slave is a memory of 256 bytes, addressed by the prompt byte.
        public void OpenSession(string master, string slave)
        {
            if (!mSlaves.ContainsKey(slave))
            {
                mSlaves.Add(slave, new byte[SlaveSize]);
            }
            mSlave = mSlaves[slave];
        }

        // Bytes go most significant first, from the prompt address up.
        public int Read(int wordSize, byte prompt)
        {
            Check.That(mSlave != null, "No I2C session is open.");
            int data = 0;
            for (int i = 0; i < wordSize; i++)
            {
                data = (data << 8) | mSlave[(prompt + i) % SlaveSize];
            }
            return data;
        }

        public void Write(int wordSize, byte prompt, int data)
        {
            Check.That(mSlave != null, "No I2C session is open.");
            for (int i = 0; i < wordSize; i++)
            {
                mSlave[(prompt + i) % SlaveSize] = (byte)(data >> (8 * (wordSize - 1 - i)));
            }
        }
    }
}
