/*
 * Puts a Bridge.KtM9353AExResourceAction object into the KAPI tree and forwards named-action calls
 * to it. Each action is addressed by a string name and has a source, a sync mode, a delay and, for
 * single-shot mode, a width. Every method forwards directly except GetSupportedActions, which
 * converts the bridge's string vector into a .NET array.
 */
using Keysight.ApiCoreLibraries;
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Bridge = Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExResourceAction : KapiTreeNode
    {
        #region Constructors

        internal KtM9353AExResourceAction(String name, KapiTreeNode parent, object cppApiObject) : base(name, parent, cppApiObject)
        {
        }

        #endregion

        #region Properties for child objects (< ApiRole:Property category="Child Object" />)

        #endregion

        #region Simple and 1D array public properties (< ApiRole:Property />


		#endregion
		
		#region Unsupported (by IVI-KAPI VS Extension) simple read/write properties

		

		#endregion

		#region Public Methods (< ApiRole:Function />)
        public void GenerateAction(String name)
        {
            CppApi.GenerateAction(name);
        }

		/// <summary>
		/// Unlike the other methods, this converts the result itself: the bridge fills a
		/// StringVector, which becomes a String array.
		/// </summary>
		public void GetSupportedActions(out String[] actions)
		{
			// Starts as null and is passed by ref, so the bridge must assign it. If the bridge
			// leaves it null, ToArray on the next lines throws NullReferenceException.
			Bridge.StringVector supportedActions = null;
            CppApi.GetSupportedActions(ref supportedActions);
            actions = supportedActions.ToArray();
		}

		/// <summary>
		/// Uses the bridge's underscored GetSupportedSources_, which assigns the array through the
		/// out parameter with no conversion here.
		/// </summary>
		public void GetSupportedSources(out TriggerSourceEx[] sources)
        {
            CppApi.GetSupportedSources_(out sources);
        }

        public TriggerSourceEx GetSource(String name)
        {
            return CppApi.GetSource(name);
        }

        public void SetSource(String name, TriggerSourceEx source)
        {
            CppApi.SetSource(name, source);
        }

        /// <summary>
        /// Single-shot mode takes both a width and a delay, while SetModeContinuous below takes
        /// only a delay. GetWidth is therefore the reading that matters only after a single-shot
        /// setup.
        /// </summary>
        public void SetModeSingleShot(String name, TriggerSynchronizationEx syncMode, Double width, Double delay)
        {
            CppApi.SetModeSingleShot(name, syncMode, width, delay);
        }

        /// <summary>
        /// Each getter asks the bridge for the named action's current value, so the result reflects
        /// the last mode call, not a value stored here.
        /// </summary>
        public Double GetDelay(String name)
        {
            return CppApi.GetDelay(name);
        }

        public Double GetWidth(String name)
        {
            return CppApi.GetWidth(name);
        }

        public TriggerSynchronizationEx GetSyncMode(String name)
        {
            return CppApi.GetSyncMode(name);
        }

        public void SetModeContinuous(String name, TriggerSynchronizationEx syncMode, Double delay)
        {
            CppApi.SetModeContinuous(name, syncMode, delay);
        }
        #endregion

        #region Underlying C++ API. This is used for inter-operation, and should NOT be public.

        /// <summary>
        /// If the cast gives null, every method above throws NullReferenceException.
        /// </summary>
        private Bridge.KtM9353AExResourceAction CppApi
        {
            get
            {
                return _cppApiObject as Bridge.KtM9353AExResourceAction;
            }
        }
		
		#endregion

    }
}
