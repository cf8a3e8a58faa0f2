using System;
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    /// <summary>
    /// I2C access that keeps no session state, so pairing OpenSession with CloseSession is left to
    /// the caller and the bridge.
    /// </summary>
    public class KtM9353AExPeripheralCollectionI2C : KapiTreeNode
    {
        internal KtM9353AExPeripheralCollectionI2C(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
        }


        /// <summary>
        /// Public property: ClockRate
        /// Control and specify the I2C clocking rate, in Hz.
        /// </summary>
        public double ClockRate
        {
            get { return CppApi.ClockRate;  }
            // Hz value forwarded with no range check in this layer.
            set { CppApi.ClockRate=value; }
        }

        /// <summary>
        /// Public method: CloseSession
        /// Close I2C session.
        /// </summary>
        public void CloseSession()
        {
            CppApi.CloseSession();
        }

        /// <summary>
        /// master - I2C master simulator bus, defines driver instance for this interface.
        /// slave - I2C slave bus, defines the slave device under test.
        ///
        /// Public method: OpenSession
        /// Open an I2C master-slave communication session.
        /// </summary>
        public void OpenSession(string master, string slave)
        {
            CppApi.OpenSession(master, slave);
        }

        /// <summary>
        /// wordSize - How many sequential bytes to read.
        /// prompt - Specify the I2C MSB prompt byte.  When WordSize = 2, specify the 16 bit prompt,
        ///
        /// Public method: Read
        /// Read bytes from current slave address.
        /// </summary>
        public Int32 Read(Int32 wordSize, byte prompt)
        {
            // The Int32 result is wide enough to hold a two-byte read, e.g. 0x1234, as well as a
            // single byte.
            return CppApi.Read(wordSize, prompt);
        }

        /// <summary>
        /// wordSize - How many sequential bytes to write.
        /// prompt - Specify the I2C MSB prompt byte.  When WordSize = 2, specify the 16 bit prompt,
        /// data - Specify the data to write.
        ///
        /// Public method: Write
        /// Write bytes from current slave address.
        /// </summary>
        public void Write(Int32 wordSize, byte prompt, Int32 data)
        {
            // data is an Int32 and is not masked to wordSize here, so bits beyond the word size
            // reach the bridge as given.
            CppApi.Write(wordSize, prompt, data);
        }
        /// <summary>
        /// The as cast yields null for any other bridge type, making every member throw
        /// NullReferenceException.
        /// </summary>
        private Keysight.KtM9353A.Bridge.KtM9353AExPeripheralCollectionI2C CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExPeripheralCollectionI2C; } }

    }
}
