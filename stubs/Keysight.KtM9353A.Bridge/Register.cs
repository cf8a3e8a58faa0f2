// Stand-in for the driver bridge's named registers, defined by a register file, on the simulated module.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Keysight.KtM9353A.Bridge
{
    public class KtM9353AExResourceRegister
    {
        private readonly Dictionary<string, Dictionary<string, Register>> mGroups = new Dictionary<string, Dictionary<string, Register>>();

        public bool ForceWrite { get; set; }

        // Reads register definitions, one register a line: group, register, then fields as name:lowestBit:width.
        // Blank lines and lines starting with # are skipped.
        public void CreateRegisters(string filePath)
        {
            foreach (string[] words in ReadLines(filePath))
            {
                Check.That(words.Length >= 2, "A register needs a group and a name: " + string.Join(" ", words));
                var register = new Register();
                foreach (string fieldText in words.Skip(2))
                {
                    string[] parts = fieldText.Split(':');
                    Check.That(parts.Length == 3, "A field needs a name, its lowest bit and its width: " + fieldText);
                    register.Fields[parts[0]] = new Field(int.Parse(parts[1], CultureInfo.InvariantCulture), int.Parse(parts[2], CultureInfo.InvariantCulture));
                }
                if (!mGroups.ContainsKey(words[0]))
                {
                    mGroups.Add(words[0], new Dictionary<string, Register>());
                }
                mGroups[words[0]][words[1]] = register;
            }
        }

        // Runs a script, one command a line: "write group register hexValue" or "read group register".
        // Returns the values read, in hexadecimal, ';'-separated.
        public string ExecuteScript(string filePath)
        {
            var results = new List<string>();
            foreach (string[] words in ReadLines(filePath))
            {
                if (words[0] == "write" && words.Length == 4)
                {
                    WriteAsString(words[1], words[2], words[3]);
                }
                else
                {
                    Check.That(words[0] == "read" && words.Length == 3, "Unknown script command: " + string.Join(" ", words));
                    results.Add(ReadAsString(words[1], words[2]));
                }
            }
            return string.Join(";", results);
        }

        public string GetFields(string groupName, string registerName)
        {
            return string.Join(";", Find(groupName, registerName).Fields.Keys);
        }

        public string GetGroups()
        {
            return string.Join(";", mGroups.Keys);
        }

        public string GetNames(string groupName)
        {
            return string.Join(";", Check.Find(mGroups, groupName, "register group").Keys);
        }

        public long Read(string groupName, string registerName)
        {
            return Find(groupName, registerName).Value;
        }

        public int Read32(string groupName, string registerName)
        {
            return (int)Read(groupName, registerName);
        }

        public long ReadField(string groupName, string registerName, string fieldName)
        {
            Register register = Find(groupName, registerName);
            Field field = Check.Find(register.Fields, fieldName, "field");
            return (register.Value >> field.LowestBit) & field.Mask;
        }

        public int ReadField32(string groupName, string registerName, string fieldName)
        {
            return (int)ReadField(groupName, registerName, fieldName);
        }

        // Refresh reads the registers back from hardware that the simulated module keeps in memory already.
        public void Refresh()
        {
        }

        public void Write(string groupName, string registerName, long registerValue)
        {
            Find(groupName, registerName).Value = registerValue;
        }

        public void Write32(string groupName, string registerName, int registerValue)
        {
            Write(groupName, registerName, (uint)registerValue);
        }

        public void WriteField(string groupName, string registerName, string fieldName, long value)
        {
            Register register = Find(groupName, registerName);
            Field field = Check.Find(register.Fields, fieldName, "field");
            register.Value = (register.Value & ~(field.Mask << field.LowestBit)) | ((value & field.Mask) << field.LowestBit);
        }

        public void WriteField32(string groupName, string registerName, string fieldName, int value)
        {
            WriteField(groupName, registerName, fieldName, value);
        }

        public string ReadAsString(string groupName, string registerName)
        {
            return "0x" + Read(groupName, registerName).ToString("X", CultureInfo.InvariantCulture);
        }

        public void WriteAsString(string groupName, string registerName, string registerValue)
        {
            Write(groupName, registerName, ParseHex(registerValue));
        }

        public string ReadFieldAsString(string groupName, string registerName, string fieldName)
        {
            return "0x" + ReadField(groupName, registerName, fieldName).ToString("X", CultureInfo.InvariantCulture);
        }

        public void WriteFieldAsString(string groupName, string registerName, string fieldName, string value)
        {
            WriteField(groupName, registerName, fieldName, ParseHex(value));
        }

        public void RemoveRegisterGroup(string groupName)
        {
            Check.That(mGroups.Remove(groupName), "Unknown register group: " + groupName);
        }

        private Register Find(string groupName, string registerName)
        {
            return Check.Find(Check.Find(mGroups, groupName, "register group"), registerName, "register");
        }

        private static long ParseHex(string text)
        {
            string digits = text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? text.Substring(2) : text;
            long value;
            Check.That(long.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value), "Not a hexadecimal value: " + text);
            return value;
        }

        private static IEnumerable<string[]> ReadLines(string filePath)
        {
            return File.ReadAllLines(filePath)
                .Select(line => line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                .Where(words => words.Length > 0 && !words[0].StartsWith("#"));
        }

        private class Register
        {
            public Register()
            {
                Fields = new Dictionary<string, Field>();
            }

            public long Value { get; set; }

            public Dictionary<string, Field> Fields { get; private set; }
        }

        private class Field
        {
            public Field(int lowestBit, int width)
            {
                LowestBit = lowestBit;
                Width = width;
            }

            public int LowestBit { get; private set; }

            public int Width { get; private set; }

            public long Mask
            {
                get { return Width >= 64 ? -1L : (1L << Width) - 1; }
            }
        }
    }
}
