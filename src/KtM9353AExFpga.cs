using System;
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    /// <summary>
    /// Node for one FPGA. It reads the image details and reprograms the FPGA through the bridge.
    /// </summary>
    public class KtM9353AExFpga : KapiTreeNode
    {

        internal KtM9353AExFpga(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
        }

        /// <summary>
        /// Public property: AvailableVersions
        /// Return semi-colon delimited list of available FPGA image versions.
        /// </summary>
        public string AvailableVersions
        {
            // Split on ';' to list the versions. Any entry can be passed to Program as a numeric
            // identifier.
            get { return CppApi.AvailableVersions;  }
        }
        /// <summary>
        /// Public property: Date
        /// Returns the FPGA image build date.
        /// </summary>
        public string Date
        {
            get { return CppApi.Date;  }
        }
        /// <summary>
        /// Public property: Description
        /// Returns the FPGA image build description.
        /// </summary>
        public string Description
        {
            get { return CppApi.Description;  }
        }
        /// <summary>
        /// Public property: MinimumVersion
        /// Returns the FPGA image minimum required version.
        /// </summary>
        public string MinimumVersion
        {
            // Passing this value to Program loads the default image instead of a specific version.
            get { return CppApi.MinimumVersion;  }
        }
        /// <summary>
        /// Public property: Version
        /// Returns the FPGA image version.
        /// </summary>
        public string Version
        {
            get { return CppApi.Version;  }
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
        /// identifier - Identifier of new FPGA image.  If is file, is file path and name to program.  If numeric, is specific FPGA image version.  If matches the minimum supported version, will program default image.
        /// validate - Optionally verify the FPGA programming. If set to true, the entire FPGA file is read back and compared to the file data provided. This can take up to 10 seconds.
        /// waitForProgramComplete - Specify to wait for programming to complete.
        ///
        /// Public method: Program
        /// Program specific FPGA image in PCI Express Device FPGA.
        /// </summary>
        public UpdateStatusEx Program(string identifier, bool validate, bool waitForProgramComplete)
        {
            // With waitForProgramComplete false, follow up with WaitForProgramComplete to learn
            // the outcome.
            return CppApi.Program(identifier, validate, waitForProgramComplete);
        }

        /// <summary>
        /// timeoutMilliseconds - The amount of time, defined in milliseconds (ms), that you want to wait to receive status confirming that the FPGA programming operation is complete.
        ///
        /// Public method: WaitForProgramComplete
        /// The FPGA WaitForProgramComplete method waits, up to the amount of time specified in the timeoutMilliseconds parameter, while the modular  performs non-volatile memory access. After the programming operation is complete, this method returns a message showing the passing status and a progress indicator showing 100 percent. If the programming operation is not complete, this method returns an error status indicating that the timeout duration expired. Also, this method returns the status and progress values that are current at the time of the call.
        /// </summary>
        public UpdateStatusEx WaitForProgramComplete(Int32 timeoutMilliseconds, out string status, out Int32 progress)
        {
            // status and progress reflect the moment of return, so a call that timed out can be
            // repeated to keep polling.
            return CppApi.WaitForProgramComplete(timeoutMilliseconds, out status, out progress);
        }

        /// <summary>
        /// Public method: Program2
        /// Program FPGA image in PCI Express Device FPGA.
        /// </summary>
        public UpdateStatusEx Program2(byte[] content, bool validate, bool waitForProgram)
        {
            // Takes the image bytes directly instead of an identifier, so no file path or version
            // lookup is involved. The array is handed to the bridge as is.
            return CppApi.Program2(content, validate, waitForProgram);
        }
        /// <summary>
        /// Null when the stored object is not the bridge FPGA type, and every member then throws
        /// NullReferenceException.
        /// </summary>
        private Keysight.KtM9353A.Bridge.KtM9353AExFpga CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExFpga; } }

    }
}
