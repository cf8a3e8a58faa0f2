/*
 * Edits a statement list through a bridge builder object. Create, Load and Reset act on the list
 * as a whole. The Insert methods add loop, play, wait, break, modify-break and no-operation
 * statements at an index, Move and RemoveAt rearrange it, and the Get methods read back a
 * statement or its parts by index. Validate and the GetSupported methods return strings from the
 * bridge, and every member forwards with arguments unchanged.
 */
using System;
using Keysight.ApiCoreLibraries;
using Keysight.ApiCoreLibraries.Exceptions;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
   public class KtM9353AExResourceSequencerBuilder : KapiTreeNode
   {
      #region Constructor
      internal KtM9353AExResourceSequencerBuilder(string name, KapiTreeNode parent, Object cppApiObject) : base(name, parent, cppApiObject)
      {

      }
      #endregion

      #region Methods
      public void Create(string name)
      {
         CppApi.Create(name);
      }

      /// <summary>
      /// statementIndex is passed unchecked, so any range rule, including for negative values, is
      /// the bridge's.
      /// </summary>
      public int GetLoopCount(int statementIndex)
      {
         return CppApi.GetLoopCount(statementIndex);
      }

      public string GetPlayWaveformName(int statementIndex)
      {
         return CppApi.GetPlayWaveformName(statementIndex);
      }

      public string GetStatement(int statementIndex)
      {
         return CppApi.GetStatement(statementIndex);
      }

      public int GetStatementCount()
      {
         return CppApi.GetStatementCount();
      }

      public string GetWaitTriggerName(int statementIndex)
      {
         return CppApi.GetWaitTriggerName(statementIndex);
      }

      /// <summary>
      /// Loop begin and end are inserted by separate calls, so nothing here pairs them or tracks
      /// open loops.
      /// </summary>
      public void InsertLoopBegin(int statementIndex, int loopCount)
      {
         CppApi.InsertLoopBegin(statementIndex, loopCount);
      }

      public void InsertLoopEnd(int statementIndex)
      {
         CppApi.InsertLoopEnd(statementIndex);
      }

      /// <summary>
      /// waveformType is a plain int passed through unchanged; GetPlayWaveformType returns that
      /// kind of value for a statement.
      /// </summary>
      public void InsertPlay(int statementIndex, string waveformName, int waveformType)
      {
         CppApi.InsertPlay(statementIndex, waveformName, waveformType);
      }

      public void InsertWait(int statementIndex, string triggerName)
      {
         CppApi.InsertWait(statementIndex, triggerName);
      }

      public void Load(string path)
      {
         CppApi.Load(path);
      }

      /// <summary>
      /// Both ints go to the bridge unchanged, negative ones included.
      /// </summary>
      public void Move(int statementIndex, int offset)
      {
         CppApi.Move(statementIndex, offset);
      }

      public void RemoveAt(int statementIndex)
      {
         CppApi.RemoveAt(statementIndex);
      }

      public void Reset()
      {
         CppApi.Reset();
      }

      public string Validate()
      {
         return CppApi.Validate();
      }

      /// <summary>
      /// eventName and breakMode are plain strings with no enum here; GetSupportedEvents returns
      /// the event list the bridge reports.
      /// </summary>
      public void InsertBreak(int statementIndex, string eventName, string breakMode)
      {
         CppApi.InsertBreak(statementIndex, eventName, breakMode);
      }

      public string GetBreakEventName(int statementIndex)
      {
         return CppApi.GetBreakEventName(statementIndex);
      }

      public string GetBreakMode(int statementIndex)
      {
         return CppApi.GetBreakMode(statementIndex);
      }

      public string GetSupportedStatements()
      {
         return CppApi.GetSupportedStatements();
      }

      public string GetSupportedEvents()
      {
         return CppApi.GetSupportedEvents();
      }

      public string GetSupportedTriggers()
      {
         return CppApi.GetSupportedTriggers();
      }

      public void InsertNoOperation(int statementIndex)
      {
         CppApi.InsertNoOperation(statementIndex);
      }

      public void InsertModifyBreak(int statementIndex, string eventName, string breakMode)
      {
         CppApi.InsertModifyBreak(statementIndex, eventName, breakMode);
      }

      public int GetPlayWaveformType(int statementIndex)
      {
         return CppApi.GetPlayWaveformType(statementIndex);
      }
      #endregion

      #region Private Members
      /// <summary>
      /// The as cast gives null when the stored object is not a bridge builder, and every member
      /// then throws NullReferenceException.
      /// </summary>
      private Keysight.KtM9353A.Bridge.KtM9353AExResourceSequencerBuilder CppApi
      {
         get { return _cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExResourceSequencerBuilder; }
      }

      #endregion

   } //End class KtM9353AExResourceSequencerBuilder
} //End namespace Keysight.KtM9353AEx
