// Stand-in for the driver bridge's boards and their FPGAs on the simulated module.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Keysight.ApiCoreLibraries.Exceptions;
using Keysight.KtM9353AEx;

namespace Keysight.KtM9353A.Bridge
{
    public class KtM9353AExBoardCollection : Dictionary<string, KtM9353AExBoard>
    {
        internal KtM9353AExBoardCollection()
        {
            Add("Board1", new KtM9353AExBoard("Board1"));
            Add("Board2", new KtM9353AExBoard("Board2"));
        }
    }

    public class KtM9353AExBoard
    {
        private const long BoardFlashId = 0x1F8901;
        private const string CoreVersion = "3.2";

        private readonly SortedDictionary<string, byte[]> mFiles = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);

        internal KtM9353AExBoard(string name)
        {
            Name = name;
            Version = "2";
            SerialNumber = "";
            Notes = "";
            Seed = Guid.NewGuid().ToString("N");
            Fpgas_ = new KtM9353AExFpgaCollection();
        }

        public KtM9353AExFpgaCollection Fpgas_ { get; private set; }

        public string Version { get; set; }

        public string SerialNumber { get; set; }

        public string Seed { get; private set; }

        public bool ResetMaximumBoardTemperature { get; set; }

        public string Notes { get; set; }

        public string MinimumFpgaVersion
        {
            get { return Fpga.MinimumVersion; }
        }

        public string FpgaVersion
        {
            get { return Fpga.Version; }
        }

        public string FpgaDescription
        {
            get { return Fpga.Description; }
        }

        public string FpgaDate
        {
            get { return Fpga.Date; }
        }

        public string FpgaCoreVersion
        {
            get { return CoreVersion; }
        }

        public long FlashID
        {
            get { return BoardFlashId; }
        }

        public string AvailableFpgaVersions
        {
            get { return Fpga.AvailableVersions; }
        }

        public string Name { get; private set; }

        // The board's FPGA application runs in its first FPGA.
        private KtM9353AExFpga Fpga
        {
            get { return Fpgas_.Values.First(); }
        }

        public void Write(string authorization)
        {
            throw new KapiException("Board write refused: no authorization key exists for the simulated module.");
        }

        public UpdateStatusEx WaitForProgramComplete(int timeoutMilliseconds, out string status, out int progress)
        {
            return Fpga.WaitForProgramComplete(timeoutMilliseconds, out status, out progress);
        }

        public UpdateStatusEx ProgramFpga(string filePath, bool validate, bool waitForProgram)
        {
            Check.That(File.Exists(filePath), "No FPGA file: " + filePath);
            return Fpga.Program(filePath, validate, waitForProgram);
        }

        // A file's type follows its extension: .cal calibration, .bit FPGA, any other data.
        public string GetCatalog(BoardFileTypeEx fileType)
        {
            return string.Join(";", mFiles.Keys.Where(name => TypeOf(name) == fileType));
        }

        public void ReadFile(string name, ref byte[] data)
        {
            data = (byte[])Check.Find(mFiles, name, "board file").Clone();
        }

        public void WriteFile(string name, byte[] data)
        {
            mFiles[name] = (byte[])data.Clone();
        }

        private static BoardFileTypeEx TypeOf(string name)
        {
            switch (Path.GetExtension(name).ToLowerInvariant())
            {
                case ".cal":
                    return BoardFileTypeEx.Calibration;
                case ".bit":
                    return BoardFileTypeEx.Fpga;
                default:
                    return BoardFileTypeEx.Data;
            }
        }
    }

    public class KtM9353AExFpgaCollection : Dictionary<string, KtM9353AExFpga>
    {
        internal KtM9353AExFpgaCollection()
        {
            Add("Fpga1", new KtM9353AExFpga("Fpga1"));
            Add("Fpga2", new KtM9353AExFpga("Fpga2"));
        }
    }

    public class KtM9353AExFpga
    {
        private const string FactoryVersions = "1.0.0;1.1.0";
        private const string FactoryMinimumVersion = "1.0.0";
        private const string FactoryDate = "06-14-2024";

        internal KtM9353AExFpga(string name)
        {
            Name = name;
            Program(FactoryMinimumVersion, false, true);
        }

        public string AvailableVersions
        {
            get { return FactoryVersions; }
        }

        public string Date { get; private set; }

        public string Description { get; private set; }

        public string MinimumVersion
        {
            get { return FactoryMinimumVersion; }
        }

        public string Version { get; private set; }

        public string Name { get; private set; }

        public UpdateStatusEx Program(string identifier, bool validate, bool waitForProgramComplete)
        {
            if (FactoryVersions.Split(';').Contains(identifier))
            {
                Version = identifier;
                Description = "Factory image " + identifier;
                Date = FactoryDate;
                return UpdateStatusEx.Complete;
            }
            Check.That(File.Exists(identifier), "Neither an available FPGA version nor a file: " + identifier);
            return Load(File.ReadAllBytes(identifier), Path.GetFileName(identifier));
        }

        // Programming ends within Program, so the wait reports it complete at once.
        public UpdateStatusEx WaitForProgramComplete(int timeoutMilliseconds, out string status, out int progress)
        {
            status = "Programming complete";
            progress = 100;
            return UpdateStatusEx.Complete;
        }

        public UpdateStatusEx Program2(byte[] content, bool validate, bool waitForProgram)
        {
            return Load(content, "content");
        }

        private UpdateStatusEx Load(byte[] image, string source)
        {
            Version = "custom";
            Description = "Custom image of " + image.Length + " bytes from " + source;
            Date = DateTime.Today.ToString("MM-dd-yyyy", CultureInfo.InvariantCulture);
            return UpdateStatusEx.Complete;
        }
    }
}
