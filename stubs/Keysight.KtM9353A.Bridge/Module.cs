// Stand-in for the module behind the driver bridge: refusals, nominal readings and little-endian memory shared by its parts.
using System;
using System.Collections.Generic;
using Keysight.ApiCoreLibraries.Exceptions;

namespace Keysight.KtM9353A.Bridge
{
    public class StringVector : List<string>
    {
    }

    internal static class Check
    {
        public static void That(bool condition, string message)
        {
            if (!condition)
            {
                throw new KapiException(message);
            }
        }

        public static TValue Find<TKey, TValue>(IDictionary<TKey, TValue> items, TKey key, string what)
        {
            TValue value;
            That(items.TryGetValue(key, out value), "Unknown " + what + ": " + key);
            return value;
        }
    }

    // Readings of the simulated module that no call can set.
    internal static class Nominal
    {
        public const double BoardTemperature = 45.0;
        public const double ControllerTemperature = 52.0;
        public const double FireflyTemperature = 38.0;
        public const double Rail12V = 12.0;
        public const double Rail3V3 = 3.3;
        public const double Rail1V8 = 1.8;
        public const double Rail1V0 = 1.0;
        public const double AdcChannelVoltage = 1.25;
        public const double InputCurrent = 2.1;
        public const double Phase0Current = 15.0;
        public const double Phase1Current = 4.5;
        public const double Phase0InputCurrent = 1.35;
        public const double Phase1InputCurrent = 0.75;
        public const double SwitchingFrequency = 500000.0;
        public const double DutyCycle = 8.4;
        public const double FireflySignal = 0.55;
    }

    // Bytes of the module, read and written little-endian, 1 to 8 bytes at a time.
    internal class MemoryArea
    {
        private readonly byte[] mBytes;

        public MemoryArea(long size)
        {
            mBytes = new byte[size];
        }

        public long Size
        {
            get { return mBytes.Length; }
        }

        public void CheckRange(long offset, long count)
        {
            Check.That(offset >= 0 && count >= 0 && offset + count <= mBytes.Length, "Offset " + offset + " and count " + count + " are out of range.");
        }

        public long Read(long offset, int width)
        {
            CheckRange(offset, width);
            long value = 0;
            for (int i = width - 1; i >= 0; i--)
            {
                value = (value << 8) | mBytes[offset + i];
            }
            return value;
        }

        public void Write(long offset, int width, long value)
        {
            CheckRange(offset, width);
            for (int i = 0; i < width; i++)
            {
                mBytes[offset + i] = (byte)(value >> (8 * i));
            }
        }

        public long[] ReadMany(long offset, long byteCount, int width)
        {
            CheckRange(offset, byteCount);
            long[] values = new long[byteCount / width];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = Read(offset + (long)i * width, width);
            }
            return values;
        }

        public void WriteMany(long offset, long byteCount, int width, long[] values)
        {
            CheckRange(offset, byteCount);
            for (int i = 0; i < byteCount / width; i++)
            {
                Write(offset + (long)i * width, width, values[i]);
            }
        }
    }
}
