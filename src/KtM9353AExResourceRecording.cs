/*
 * Forwards recording control to a bridge object. Enabled and the read-only Buffer live only in the
 * bridge, Load and Save take a path, and Start, Stop, Stall, Synchronize and the wait methods act
 * on playback whose status WaitUntilDone returns. Nothing is kept here, so any required call order
 * is enforced only by the bridge.
 */
using System;
using Keysight.ApiCoreLibraries;
using Keysight.ApiCoreLibraries.Exceptions;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
   public class KtM9353AExResourceRecording : KapiTreeNode
   {
      #region Constructor
      internal KtM9353AExResourceRecording(string name, KapiTreeNode parent, Object cppApiObject) : base(name, parent, cppApiObject)
      {

      }
      #endregion

      #region Properties
      public string Buffer
      {
         get { return CppApi.Buffer; }
      }

      public bool Enabled
      {
         get { return CppApi.Enabled; }
         set { CppApi.Enabled = value; }
      }

      #endregion

      #region Methods
      public void Load(string path)
      {
         CppApi.Load(path);
      }

      public void Save(string path)
      {
         CppApi.Save(path);
      }

      public void Stall(double delay)
      {
         CppApi.Stall(delay);
      }

      public void Start(int iterations, int timeout)
      {
         CppApi.Start(iterations, timeout);
      }

      public void Stop()
      {
         CppApi.Stop();
      }

      public void Synchronize()
      {
         CppApi.Synchronize();
      }

      public void WaitForEvent(ModuleEventEx eventId, int timeout)
      {
         CppApi.WaitForEvent(eventId, timeout);
      }

      /// <summary>
      /// The offset and the three mask values reach the bridge unchanged as ints, and how they are
      /// combined is decided there.
      /// </summary>
      public void WaitForRead(int offset, int anyMask, int matchMask, int matchValue)
      {
         CppApi.WaitForRead(offset, anyMask, matchMask, matchValue);
      }

      /// <summary>
      /// The bridge call assigns currentIteration, since an out argument must be set before return,
      /// and the PlaybackStatusEx result comes back unchanged.
      /// </summary>
      public PlaybackStatusEx WaitUntilDone(int timeout, out int currentIteration)
      {
         return CppApi.WaitUntilDone(timeout, out currentIteration);
      }

      public void Clear()
      {
         CppApi.Clear();
      }
      #endregion

      #region Private Members
      private Keysight.KtM9353A.Bridge.KtM9353AExResourceRecording CppApi
      {
         get { return _cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExResourceRecording; }
      }
      #endregion

   }
}
