using System;
using Keysight.ApiCoreLibraries;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    /// <summary>
    /// Node for one Firefly. Every member forwards directly to the bridge object, with no checks or
    /// caching in this class.
    /// </summary>
    public class KtM9353AExFirefly : KapiTreeNode
    {
        /// <summary>
        /// Internal, so instances are created by the node that owns them and not by callers.
        /// </summary>
        internal KtM9353AExFirefly(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
        }


        /// <summary>
        /// Public property: RxChannelNames
        /// Specify Rx channel names of the Firefly for software instrument.
        /// </summary>
        public string RxChannelNames
        {
            // One string covers all Rx channels. Each name passed to GetRxChannel or SetRxChannel
            // must come from it.
            get { return CppApi.RxChannelNames;  }
        }
        /// <summary>
        /// Public property: TxChannelNames
        /// Specify Tx channel names of the Firefly for software instrument.
        /// </summary>
        public string TxChannelNames
        {
            // Same role as RxChannelNames, for the Tx methods.
            get { return CppApi.TxChannelNames;  }
        }
        /// <summary>
        /// Public property: AlarmSummary
        /// Specify alarm summary of the Firefly for software instrument.  Query basis.
        /// </summary>
        public bool AlarmSummary
        {
            get { return CppApi.AlarmSummary;  }
        }
        /// <summary>
        /// Public property: Temperature
        /// Specify the temperature of the Firefly for software instrument.
        /// </summary>
        public double Temperature
        {
            get { return CppApi.Temperature;  }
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
        /// Public method: Apply
        /// Apply the changed configuration parameters.
        /// </summary>
        public void Apply()
        {
            CppApi.Apply();
        }

        /// <summary>
        /// Public method: Refresh
        /// Refresh the parameter values.
        /// </summary>
        public void Refresh()
        {
            CppApi.Refresh();
        }

        /// <summary>
        /// name - Specifies the name of RX channel.  Strings obtained from RxChannelNames parameter.
        ///
        /// Public method: GetRxChannel
        /// Get RX channel parameters from Firefly for software instrument.
        /// </summary>
        public void GetRxChannel(string name, out bool enabled, out bool inverted, out bool squelchEnabled, out Int32 clockDataRecovery, out Int32 outputAmplitude, out Int32 emphasis, out double signal, out string status)
        {
            // signal and status are read-only results. SetRxChannel has no matching arguments, so
            // a read-modify-write passes back only the first six outputs.
            CppApi.GetRxChannel(name, out enabled, out inverted, out squelchEnabled, out clockDataRecovery, out outputAmplitude, out emphasis, out signal, out status);
        }

        /// <summary>
        /// name - Specifies the name of RX channel.  Strings obtained from RxChannelNames parameter.
        /// enabled - RX channel enable state.  Queried via GetRxChannel().
        /// inverted - Inverts the polarity of the channel.  Queried via GetRxChannel().
        /// squelchEnabled - RX channel squelch enable state.  Queried via GetRxChannel().
        /// clockDataRecovery - RX channel clock data recovery status enum.  Queried via GetRxChannel().
        /// outputAmplitude - RX channel output amplitude.  Queried via GetRxChannel().
        /// emphasis - RX channel pre-emphasis.  Queried via GetRxChannel().
        ///
        /// Public method: SetRxChannel
        /// Set RX channel parameters to Firefly for software instrument.
        /// </summary>
        public void SetRxChannel(string name, bool enabled, bool inverted, bool squelchEnabled, Int32 clockDataRecovery, Int32 outputAmplitude, Int32 emphasis)
        {
            // Argument order matches the first six outputs of GetRxChannel, so values read there
            // can be passed back unchanged.
            CppApi.SetRxChannel(name, enabled, inverted, squelchEnabled, clockDataRecovery, outputAmplitude, emphasis);
        }

        /// <summary>
        /// name - Specifies the name of TX channel.  Strings obtained from TxChannelNames parameter.
        ///
        /// Public method: GetTxChannel
        /// Get TX channel parameters from Firefly for software instrument.
        /// </summary>
        public void GetTxChannel(string name, out bool enabled, out bool inverted, out bool squelchEnabled, out Int32 clockDataRecovery, out Int32 equalization, out string status)
        {
            // status has no counterpart in SetTxChannel. The remaining outputs map one-to-one onto
            // its arguments.
            CppApi.GetTxChannel(name, out enabled, out inverted, out squelchEnabled, out clockDataRecovery, out equalization, out status);
        }

        /// <summary>
        /// name - Specifies the name of TX channel.  Strings obtained from TxChannelNames parameter.
        /// enabled - TX channel enable state.  Queried via GetTxChannel().
        /// inverted - Inverts the polarity of the channel.  Queried via GetTxChannel().
        /// squelchEnabled - TX channel squelch enable state.  Queried via GetTxChannel().
        /// clockDataRecovery - TX channel clock data recovery status enum.  Queried via GetTxChannel().
        /// equalization - TX channel equalization.  Queried via GetTxChannel().
        ///
        /// Public method: SetTxChannel
        /// Set TX channel parameters to Firefly for software instrument.
        /// </summary>
        public void SetTxChannel(string name, bool enabled, bool inverted, bool squelchEnabled, Int32 clockDataRecovery, Int32 equalization)
        {
            CppApi.SetTxChannel(name, enabled, inverted, squelchEnabled, clockDataRecovery, equalization);
        }
        /// <summary>
        /// The as cast gives null when the stored object is another type, and every member here
        /// would then throw NullReferenceException.
        /// </summary>
        private Keysight.KtM9353A.Bridge.KtM9353AExFirefly CppApi { get { return this._cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExFirefly; } }

    }
}
