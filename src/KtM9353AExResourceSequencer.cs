/*
 * Gives access to a sequencer through a bridge object, and on construction builds two child nodes,
 * Builder and Channel, from bridge sub-objects. Waveform segments and sequences are added from
 * file paths. Entries are then referred to by int handles in the depth, sample-count and removal
 * queries here and in Channel.Load.
 */
using System;
using Keysight.ApiCoreLibraries;
using Keysight.ApiCoreLibraries.Exceptions;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
   public class KtM9353AExResourceSequencer : KapiTreeNode
   {
      #region Constructor
      internal KtM9353AExResourceSequencer(string name, KapiTreeNode parent, Object cppApiObject) : base(name, parent, cppApiObject)
      {
         // CppApi must yield the bridge sequencer at this point, or reading Builder_ throws
         // NullReferenceException. Both children get an empty name and this node as parent, and
         // their private setters stop code outside this class from replacing them.
         Builder = new KtM9353AExResourceSequencerBuilder("", this, CppApi.Builder_);
         Channel = new KtM9353AExResourceSequencerChannel("", this, CppApi.Channel_);
      }
      #endregion

      #region Children
      /// <summary>
/// An instance of KtM9353AExResourceSequencerBuilder.
/// </summary>
      public KtM9353AExResourceSequencerBuilder Builder { get; private set; }

      /// <summary>
/// An instance of KtM9353AExResourceSequencerChannel.
/// </summary>
      public KtM9353AExResourceSequencerChannel Channel { get; private set; }
      #endregion

      #region Properties
      public long AvailableMemory
      {
         get { return CppApi.AvailableMemory; }
      }

      public string SequenceCatalog
      {
         get { return CppApi.SequenceCatalog; }
      }

      public string WaveformCatalog
      {
         get { return CppApi.WaveformCatalog; }
      }

      #endregion

      #region Methods
      /// <summary>
      /// channels is passed as the same array reference. maxLength is a long, so this signature
      /// allows lengths above int.MaxValue.
      /// </summary>
      public void AddWaveformSegment(string path, string segmentName, long maxLength, int[] channels, bool forceSingleSegment)
      {
         CppApi.AddWaveformSegment(path, segmentName, maxLength, channels, forceSingleSegment);
      }

      public void AddSequence(string path, string sequenceName)
      {
         CppApi.AddSequence(path, sequenceName);
      }

      /// <summary>
      /// The handle is passed unchecked, so any rule on unknown or removed handles belongs to the
      /// bridge.
      /// </summary>
      public int GetSequenceNestingDepth(int handle)
      {
         return CppApi.GetSequenceNestingDepth(handle);
      }

      public long GetWaveformSampleCount(int handle)
      {
         return CppApi.GetWaveformSampleCount(handle);
      }

      public void RemoveEntry(int handle)
      {
         CppApi.RemoveEntry(handle);
      }
      #endregion

      #region Private Members
      private Keysight.KtM9353A.Bridge.KtM9353AExResourceSequencer CppApi
      {
         get { return _cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExResourceSequencer; }
      }

      #endregion

   } //End class KtM9353AExResourceSequencer
} //End namespace Keysight.KtM9353AEx
