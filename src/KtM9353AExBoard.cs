using System;
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    /// <summary>
    /// Wraps one board. Each property read or write goes straight to the bridge, so repeated reads
    /// reflect the bridge at that moment and can differ.
    /// </summary>
    public class KtM9353AExBoard : KapiTreeNode
    {
        internal KtM9353AExBoard(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
            // Built once from the bridge's Fpgas_ child, so the same collection node is returned
            // for the life of this board node.
            this.Fpgas = new KtM9353AExFpgaCollection("", this, CppApi.Fpgas_);
        }


        /// <summary>
        /// Returns the collection of FPGA instances.
        /// </summary>
        public KtM9353AExFpgaCollection Fpgas { get; private set; }

        /// <summary>
        /// Public property: Version
        /// The board version number. Versions 2 and later include support for the FPGA application.
        /// </summary>
        public string Version
        {
            get { return CppApi.Version;  }
            // Assigning only forwards the value with no check here; Write is the member that
            // commits pending non-volatile settings.
            set { CppApi.Version=value; }
        }
        /// <summary>
        /// Public property: SerialNumber
        /// The board serial number.
        /// </summary>
        public string SerialNumber
        {
            get { return CppApi.SerialNumber;  }
            set { CppApi.SerialNumber=value; }
        }
        /// <summary>
        /// Public property: Seed
        /// Random text string generated during initialization.
        /// </summary>
        public string Seed
        {
            // No setter is exposed, so Seed is read-only through this wrapper.
            get { return CppApi.Seed;  }
        }
        /// <summary>
        /// Public property: ResetMaximumBoardTemperature
        /// Reset the on-board temperature range maximum value.
        /// </summary>
        public bool ResetMaximumBoardTemperature
        {
            get { return CppApi.ResetMaximumBoardTemperature;  }
            // Forwarded as a plain bool; this layer performs no reset of its own.
            set { CppApi.ResetMaximumBoardTemperature=value; }
        }
        /// <summary>
        /// Public property: Notes
        /// Notes about the board written during manufacturing.
        /// </summary>
        public string Notes
        {
            get { return CppApi.Notes;  }
            set { CppApi.Notes=value; }
        }
        /// <summary>
        /// Public property: MinimumFpgaVersion
        /// Specify the minimum required FPGA application version required by the IODK.
        /// </summary>
        public string MinimumFpgaVersion
        {
            get { return CppApi.MinimumFpgaVersion;  }
        }
        /// <summary>
        /// Public property: FpgaVersion
        /// Specify the version of the FPGA application.
        /// </summary>
        public string FpgaVersion
        {
            get { return CppApi.FpgaVersion;  }
        }
        /// <summary>
        /// Public property: FpgaDescription
        /// Build description value of the FPGA image.
        /// </summary>
        public string FpgaDescription
        {
            get { return CppApi.FpgaDescription;  }
        }
        /// <summary>
        /// Public property: FpgaDate
        /// Build date in the form MM-DD-YYYY of the FPGA image.
        /// </summary>
        public string FpgaDate
        {
            get { return CppApi.FpgaDate;  }
        }
        /// <summary>
        /// Public property: FpgaCoreVersion
        /// Specify the version of the FPGA core, if detected.
        /// </summary>
        public string FpgaCoreVersion
        {
            get { return CppApi.FpgaCoreVersion;  }
        }
        /// <summary>
        /// Public property: FlashID
        /// The board flash ID.
        /// </summary>
        public Int64 FlashID
        {
            // Int64 carries the full ID from the bridge without narrowing.
            get { return CppApi.FlashID;  }
        }
        /// <summary>
        /// Public property: AvailableFpgaVersions
        /// Return semi-colon delimited list of available FPGA image versions.
        /// </summary>
        public string AvailableFpgaVersions
        {
            // One semicolon-delimited string; split on ';' to get individual versions, e.g.
            // "2.1;2.3" gives two entries.
            get { return CppApi.AvailableFpgaVersions;  }
        }
        /// <summary>
        /// Public property: Name
        /// Returns the physical instrument identifier of the hardware specified in the Virtual Resource Name parameter.
        /// </summary>
        public string Name
        {
            get { return CppApi.Name;  }
        }

        /// <summary>
        /// Public method: Write
        /// Writes any pending non-volatile settings to the board memory.
        /// </summary>
        public void Write(string authorization)
        {
            // authorization is passed through unchecked; any rejection comes from the bridge.
            CppApi.Write(authorization);
        }

        /// <summary>
        /// Public method: WaitForProgramComplete
        /// The Board Object WaitForProgramComplete method waits, up to the amount of time specified in the timeoutMilliseconds parameter, while the general-purpose or modular instrument performs non-volatile memory access. After the programming operation is complete, this method returns a message showing the passing status and a progress indicator showing 100 percent. If the programming operation is not complete, this method returns an error status indicating that the timeout duration expired. Also, this method returns the status and progress values that are current at the time of the call.
        /// </summary>
        /// <returns>
        /// Update status of the board.
        /// </returns>
        public UpdateStatusEx WaitForProgramComplete(Int32 timeoutMilliseconds, out string status, out Int32 progress)
        {
            // status and progress are out parameters, so they are always assigned from the bridge
            // call, including when the timeout expires.
            return CppApi.WaitForProgramComplete(timeoutMilliseconds, out status, out progress);
        }

        /// <summary>
        /// filePath - The full name including extension of the file to be downloaded. If the file is not located in the same folder as the driver, include the relative path information in this input.
        /// validate - If set to true, a file identification check is performed.
        /// waitForProgram - If set to true, the operation continues until programming is completed.
        ///
        /// Public method: ProgramFpga
        /// The Board Object ProgramFpga method is used to download an FPGA file, located in a user-selected folder, to the modular instrument. This process can take up to 45 seconds for an instrument, based on the configuration of the instrument. If the up to 45-second timeout occurs during an update of FPGA, the FPGA programming can still complete successfully. By using the Board Object WaitForProgramComplete method, you can determine when programming is complete.
        /// </summary>
        public UpdateStatusEx ProgramFpga(string filePath, bool validate, bool waitForProgram)
        {
            // With waitForProgram false the call can return before programming ends; poll
            // WaitForProgramComplete to learn when it finishes.
            return CppApi.ProgramFpga(filePath, validate, waitForProgram);
        }

        /// <summary>
        /// Public method: GetCatalog
        /// Lists available file names as a semicolon delimited list
        /// </summary>
        public string GetCatalog(BoardFileTypeEx fileType)
        {
            // The result is a single semicolon-delimited string of file names.
            return CppApi.GetCatalog(fileType);
        }

        /// <summary>
        /// name - The name of the file to read.
        ///
        /// Public method: ReadFile
        /// Reads the contents of a file
        /// </summary>
        public void ReadFile(string name, ref byte[] data)
        {
            // data is passed by ref, so the bridge can replace the caller's array; use the
            // reference after the call, not a copy taken before it.
            CppApi.ReadFile(name, ref data);
        }

        /// <summary>
        /// name - The name of the file write.
        /// data - The data to write.
        ///
        /// Public method: WriteFile
        /// Write the contents of a file
        /// </summary>
        public void WriteFile(string name, byte[] data)
        {
            // data goes to the bridge unchanged; null or empty arrays are not checked here.
            CppApi.WriteFile(name, data);
        }

        /// <summary>
        /// The as cast yields null for any other bridge type, making every member throw
        /// NullReferenceException.
        /// </summary>
        private Keysight.KtM9353A.Bridge.KtM9353AExBoard CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExBoard; } }

    }
}
