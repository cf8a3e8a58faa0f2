/*
 * Controls one sequencer channel through a bridge object. Load takes an int handle, the
 * burst-count and continuous-mode getters and setters keep their values in the bridge, and
 * InitiateGeneration, AbortGeneration and GetStatus start, stop and report generation. Each member
 * forwards unchanged and stores nothing.
 */
using System;
using Keysight.ApiCoreLibraries;
using Keysight.ApiCoreLibraries.Exceptions;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
   public class KtM9353AExResourceSequencerChannel : KapiTreeNode
   {
      #region Constructor
      internal KtM9353AExResourceSequencerChannel(string name, KapiTreeNode parent, Object cppApiObject) : base(name, parent, cppApiObject)
      {

      }
      #endregion

      #region Methods
      public void AbortGeneration()
      {
         CppApi.AbortGeneration();
      }

      public int GetBurstCount()
      {
         return CppApi.GetBurstCount();
      }

      public bool GetContinuousMode()
      {
         return CppApi.GetContinuousMode();
      }

      public void InitiateGeneration()
      {
         CppApi.InitiateGeneration();
      }

      public void Load(int handle)
      {
         CppApi.Load(handle);
      }

      public void SetBurstCount(int count)
      {
         CppApi.SetBurstCount(count);
      }

      public void SetContinuousMode(bool enable)
      {
         CppApi.SetContinuousMode(enable);
      }

      /// <summary>
      /// The bridge call assigns all five out parameters, as C# requires before return, and the int
      /// result is the bridge's own return value, unchanged.
      /// </summary>
      public int GetStatus(out bool halted, out bool busy, out bool error, out string state, out long pc)
      {
         return CppApi.GetStatus(out halted, out busy, out error, out state, out pc);
      }
      #endregion

      #region Private Members
      /// <summary>
      /// The as cast gives null for any other bridge type, and every member then throws.
      /// </summary>
      private Keysight.KtM9353A.Bridge.KtM9353AExResourceSequencerChannel CppApi
      {
         get { return _cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExResourceSequencerChannel; }
      }

      #endregion

   } //End class KtM9353AExResourceSequencerChannel
} //End namespace Keysight.KtM9353AEx
