/*
 * Passes logging settings and actions to a bridge logging object. Enabled, MaxItems and Level are
 * read from and written to the bridge on every access, and Insert and Print hand over a string or
 * file path unchanged.
 */
using System;
using Keysight.ApiCoreLibraries;
using Keysight.ApiCoreLibraries.Exceptions;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
   public class KtM9353AExResourceLogging : KapiTreeNode
   {
      #region Constructor
      internal KtM9353AExResourceLogging(string name, KapiTreeNode parent, Object cppApiObject) : base(name, parent, cppApiObject)
      {

      }
      #endregion

      #region Properties
      public bool Enabled
      {
         get { return CppApi.Enabled; }
         set { CppApi.Enabled = value; }
      }

      /// <summary>
      /// MaxItems is not range-checked here, so zero or negative values reach the bridge as given.
      /// </summary>
      public int MaxItems
      {
         get { return CppApi.MaxItems; }
         set { CppApi.MaxItems = value; }
      }

      public LogLevelEx Level
      {
         get { return CppApi.Level; }
         set { CppApi.Level = value; }
      }

      #endregion

      #region Methods
      public void Insert(string value)
      {
         CppApi.Insert(value);
      }

      public void Print(string filePath)
      {
         CppApi.Print(filePath);
      }
      #endregion

      #region Private Members
      /// <summary>
      /// The as cast gives null when the stored object is another type, and every member then
      /// throws.
      /// </summary>
      private Keysight.KtM9353A.Bridge.KtM9353AExResourceLogging CppApi
      {
         get { return _cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExResourceLogging; }
      }
      #endregion

   }
}
