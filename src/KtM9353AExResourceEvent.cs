/*
 * Puts a Bridge.KtM9353AExResourceEvent object into the KAPI tree and forwards per-event calls to
 * it. Each event is named by a ModuleEventEx value. The calls clear, generate and wait on events,
 * query their status, and read or write their mask. No event state is held here, so status and
 * mask reads always go back to the bridge.
 */
using Keysight.ApiCoreLibraries;
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Bridge = Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
    public class KtM9353AExResourceEvent : KapiTreeNode
    {
        #region Constructors

        internal KtM9353AExResourceEvent(String name, KapiTreeNode parent, object cppApiObject) : base(name, parent, cppApiObject)
        {
        }

        #endregion

        #region Properties for child objects (< ApiRole:Property category="Child Object" />)

        #endregion

        #region Simple and 1D array public properties (< ApiRole:Property />

        #endregion

        #region Public Methods (< ApiRole:Function />)
        /// <summary>
        /// Forwarded for the single event given. Nothing local is reset.
        /// </summary>
        public void Clear(ModuleEventEx eventId)
        {
            CppApi.Clear(eventId);
        }

        /// <summary>
        /// The delay is a Double passed through unchecked; its unit is set by the bridge.
        /// </summary>
        public void GenerateEvent(ModuleEventEx eventId, Double delay)
        {
            CppApi.GenerateEvent(eventId, delay);
        }

        public Boolean GetMaskEnabled(ModuleEventEx eventId)
        {
            return CppApi.GetMaskEnabled(eventId);
        }

        public Boolean GetStatus(ModuleEventEx eventId)
        {
            return CppApi.GetStatus(eventId);
        }

        /// <summary>
        /// Calls the bridge's underscored GetSupportedEvents_, which assigns the array through the
        /// out parameter.
        /// </summary>
        public void GetSupportedEvents(out ModuleEventEx[] supported)
        {
            CppApi.GetSupportedEvents_(out supported);
        }

        /// <summary>
        /// Changes only the mask entry of the given event. GetMaskEnabled reads it back from the
        /// bridge.
        /// </summary>
        public void SetMaskEnabled(ModuleEventEx eventId, Boolean enabled)
        {
            CppApi.SetMaskEnabled(eventId, enabled);
        }

        /// <summary>
        /// The int timeout and the Boolean result are the bridge's. Nothing here polls, loops or
        /// measures time.
        /// </summary>
        public Boolean WaitForEvent(ModuleEventEx eventId, int timeout)
        {
            return CppApi.WaitForEvent(eventId, timeout);
        }


        #endregion

        #region Underlying C++ API. This is used for inter-operation, and should NOT be public.

        /// <summary>
        /// If the cast gives null, every event call above throws NullReferenceException.
        /// </summary>
        private Bridge.KtM9353AExResourceEvent CppApi
        {
            get
            {
                return _cppApiObject as Bridge.KtM9353AExResourceEvent;
            }
        }

        #endregion
    }
}
