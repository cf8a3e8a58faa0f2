/*
 * Puts a Bridge.KtM9353AExPeripheralCollectionPca9555 object into the KAPI tree and forwards
 * register-style reads and writes to it. Each of the two ports has configuration, input, output
 * and polarity-mask reads, and each except input has a matching write. Both ports can also be read
 * or written together as one short. No value is cached here: a read after a write goes back to the
 * bridge, and no combining of the two ports happens in this class.
 */
using Keysight.ApiCoreLibraries;
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Bridge = Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExPeripheralCollectionPca9555 : KapiTreeNode
    {
        #region Constructors

        internal KtM9353AExPeripheralCollectionPca9555(String name, KapiTreeNode parent, object cppApiObject) : base(name, parent, cppApiObject)
        {
        }

        #endregion

        #region Properties for child objects (< ApiRole:Property category="Child Object" />)

        #endregion

        #region Simple and 1D array public properties (< ApiRole:Property />


        #endregion

        #region Public Methods (< ApiRole:Function />)
        /// <summary>
        /// The both-ports calls use a short, while the single-port calls use a byte. How port 0 and
        /// port 1 are packed into the short is decided by the bridge, not by this wrapper.
        /// </summary>
        public short ReadBothPortsConfiguration()
        {
            return CppApi.ReadBothPortsConfiguration();
        }

        public short ReadBothPortsInput()
        {
            return CppApi.ReadBothPortsInput();
        }

        public short ReadBothPortsOutput()
        {
            return CppApi.ReadBothPortsOutput();
        }

        public short ReadBothPortsPolarityMask()
        {
            return CppApi.ReadBothPortsPolarityMask();
        }

        /// <summary>
        /// Returns the bridge's byte for port 0 unchanged. The matching Port1 methods below work
        /// the same way.
        /// </summary>
        public byte ReadPort0Configuration()
        {
            return CppApi.ReadPort0Configuration();
        }

        public byte ReadPort0Input()
        {
            return CppApi.ReadPort0Input();
        }

        public byte ReadPort0Output()
        {
            return CppApi.ReadPort0Output();
        }

        public byte ReadPort0PolarityMask()
        {
            return CppApi.ReadPort0PolarityMask();
        }

        public byte ReadPort1Configuration()
        {
            return CppApi.ReadPort1Configuration();
        }

        public byte ReadPort1Input()
        {
            return CppApi.ReadPort1Input();
        }

        public byte ReadPort1Output()
        {
            return CppApi.ReadPort1Output();
        }

        public byte ReadPort1PolarityMask()
        {
            return CppApi.ReadPort1PolarityMask();
        }

        /// <summary>
        /// Forwarded with no arguments. This class holds no port values, so there is no local copy
        /// that a reset could leave stale.
        /// </summary>
        public void Reset()
        {
            CppApi.Reset();
        }

        /// <summary>
        /// The write methods pass the byte or short straight through. For example, 0xFF written to
        /// a port's configuration reaches the bridge as 0xFF, with no masking here.
        /// </summary>
        public void WritePort1PolarityMask(byte polarityMask)
        {
            CppApi.WritePort1PolarityMask(polarityMask);
        }

        public void WritePort1Output(byte outputData)
        {
            CppApi.WritePort1Output(outputData);
        }

        public void WritePort1Configuration(byte configuration)
        {
            CppApi.WritePort1Configuration(configuration);
        }

        public void WritePort0PolarityMask(byte polarityMask)
        {
            CppApi.WritePort0PolarityMask(polarityMask);
        }

        public void WritePort0Output(byte outputData)
        {
            CppApi.WritePort0Output(outputData);
        }

        public void WritePort0Configuration(byte configuration)
        {
            CppApi.WritePort0Configuration(configuration);
        }

        /// <summary>
        /// Takes a short, so one call carries the values for both ports at once instead of two byte
        /// writes.
        /// </summary>
        public void WriteBothPortsPolarityMask(short polarityMask)
        {
            CppApi.WriteBothPortsPolarityMask(polarityMask);
        }

        public void WriteBothPortsOutput(short outputData)
        {
            CppApi.WriteBothPortsOutput(outputData);
        }

        public void WriteBothPortsConfiguration(short configuration)
        {
            CppApi.WriteBothPortsConfiguration(configuration);
        }


        #endregion

        #region Underlying C++ API. This is used for inter-operation, and should NOT be public.

        /// <summary>
        /// A failed cast gives null, and every read and write above then throws
        /// NullReferenceException.
        /// </summary>
        private Bridge.KtM9353AExPeripheralCollectionPca9555 CppApi
        {
            get
            {
                return _cppApiObject as Bridge.KtM9353AExPeripheralCollectionPca9555;
            }
        }

        #endregion
    }
}
