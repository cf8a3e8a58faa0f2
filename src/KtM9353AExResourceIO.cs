/*
 * Wraps a bridge object so callers can get and set PeekPokeBar and PeekPokeLink, list bars and
 * links, and read or write 8-, 16- and 32-bit values at int offsets. Every member forwards through
 * the CppApi cast with arguments and results unchanged. Nothing is stored here, so each property
 * read asks the bridge again.
 */
using System;
using System.Linq;
using Keysight.ApiCoreLibraries;
using Keysight.ApiCoreLibraries.Exceptions;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
   public class KtM9353AExResourceIO : KapiTreeNode
   {
      #region Constructor
      internal KtM9353AExResourceIO(string name, KapiTreeNode parent, Object cppApiObject) : base(name, parent, cppApiObject)
      {

      }
      #endregion

      #region Properties
      public int PeekPokeBar
      {
         get { return CppApi.PeekPokeBar; }
         set { CppApi.PeekPokeBar = value; }
      }

      public string PeekPokeLink
      {
         get { return CppApi.PeekPokeLink; }
         set { CppApi.PeekPokeLink = value; }
      }
      #endregion

      #region Methods
      public int[] GetBars()
      {
         return CppApi.GetBars();
      }

      public short Peek16(int offset)
      {
         return CppApi.Peek16(offset);
      }

      public int Peek32(int offset)
      {
         return CppApi.Peek32(offset);
      }

      public byte Peek8(int offset)
      {
         return CppApi.Peek8(offset);
      }

      public void Poke16(int offset, short value)
      {
         CppApi.Poke16(offset, value);
      }

      public void Poke32(int offset, int value)
      {
         CppApi.Poke32(offset, value);
      }

      /// <summary>
      /// The offset, value and count go to the bridge in the same order, and nothing here checks
      /// count, so zero or negative counts reach the bridge as given.
      /// </summary>
      public void Poke32Multiple(int offset, int value, int count)
      {
         CppApi.Poke32Multiple(offset, value, count);
      }

      public void Poke8(int offset, byte value)
      {
         CppApi.Poke8(offset, value);
      }

      /// <summary>
      /// ToArray copies the bridge's sequence into a new string array, so a caller that changes the
      /// result does not change the bridge's collection.
      /// </summary>
      public String[] GetLinks()
      {
         return CppApi.GetLinks().ToArray();
      }
      #endregion

      #region Private Members
      /// <summary>
      /// The as cast gives null when the stored object is not this bridge type, and every member
      /// then throws NullReferenceException, so the constructor's cppApiObject must be a bridge
      /// KtM9353AExResourceIO.
      /// </summary>
      private Keysight.KtM9353A.Bridge.KtM9353AExResourceIO CppApi
      {
         get { return _cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExResourceIO; }
      }

      #endregion

   } //End class KtM9353AExResourceIO
} //End namespace Keysight.KtM9353AEx
