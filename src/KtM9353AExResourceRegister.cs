/*
 * Gives access to named registers and fields through a bridge object. Registers are addressed by
 * group and register name, and fields by an added field name. Each value can be read or written as
 * a long, an int or a string. ExecuteScript, CreateRegisters and RemoveRegisterGroup act on files
 * or whole groups. Every member forwards to the bridge with arguments unchanged, and ForceWrite is
 * held only in the bridge.
 */
using System;
using Keysight.ApiCoreLibraries;
using Keysight.ApiCoreLibraries.Exceptions;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
   public class KtM9353AExResourceRegister : KapiTreeNode
   {
      #region Constructor
      internal KtM9353AExResourceRegister(string name, KapiTreeNode parent, Object cppApiObject) : base(name, parent, cppApiObject)
      {

      }
      #endregion

      #region Properties
      public bool ForceWrite
      {
         get { return CppApi.ForceWrite; }
         set { CppApi.ForceWrite = value; }
      }

      #endregion

      #region Methods
      public string ExecuteScript(string filePath)
      {
         return CppApi.ExecuteScript(filePath);
      }

      /// <summary>
      /// GetGroups, GetNames and GetFields each return a single string rather than an array, so a
      /// caller must split it in whatever format the bridge produces.
      /// </summary>
      public string GetFields(string groupName, string registerName)
      {
         return CppApi.GetFields(groupName, registerName);
      }

      public string GetGroups()
      {
         return CppApi.GetGroups();
      }

      public string GetNames(string groupName)
      {
         return CppApi.GetNames(groupName);
      }

      /// <summary>
      /// Read and Read32 take the same group and register names and differ here only in return
      /// type, long versus int.
      /// </summary>
      public long Read(string groupName, string registerName)
      {
         return CppApi.Read(groupName, registerName);
      }

      public int Read32(string groupName, string registerName)
      {
         return CppApi.Read32(groupName, registerName);
      }

      public long ReadField(string groupName, string registerName, string FieldName)
      {
         return CppApi.ReadField(groupName, registerName, FieldName);
      }

      public int ReadField32(string groupName, string registerName, string fieldName)
      {
         return CppApi.ReadField32(groupName, registerName, fieldName);
      }

      public void Refresh()
      {
         CppApi.Refresh();
      }

      /// <summary>
      /// Write takes a long and Write32 an int, so a value such as 4294967295 fits only Write; cast
      /// unchecked to int, it would become -1.
      /// </summary>
      public void Write(string groupName, string registerName, long registerValue)
      {
         CppApi.Write(groupName, registerName, registerValue);
      }

      public void Write32(string groupName, string registerName, int registerValue)
      {
         CppApi.Write32(groupName, registerName, registerValue);
      }

      public void WriteField(string groupName, string registerName, string fieldName, long value)
      {
         CppApi.WriteField(groupName, registerName, fieldName, value);
      }

      public void WriteField32(string groupName, string registerName, string fieldName, int value)
      {
         CppApi.WriteField32(groupName, registerName, fieldName, value);
      }

      /// <summary>
      /// The string forms pass the value text through unparsed, leaving any number format to the
      /// bridge.
      /// </summary>
      public string ReadAsString(string groupName, string registerName)
      {
         return CppApi.ReadAsString(groupName, registerName);
      }

      public void WriteAsString(string groupName, string registerName, string registerValue)
      {
         CppApi.WriteAsString(groupName, registerName, registerValue);
      }

      public string ReadFieldAsString(string groupName, string registerName, string fieldName)
      {
         return CppApi.ReadFieldAsString(groupName, registerName, fieldName);
      }

      public void WriteFieldAsString(string groupName, string registerName, string fieldName, string value)
      {
         CppApi.WriteFieldAsString(groupName, registerName, fieldName, value);
      }

      /// <summary>
      /// CreateRegisters takes a file path and RemoveRegisterGroup takes a group name, and neither
      /// is checked here before the bridge is called.
      /// </summary>
      public void CreateRegisters(string filePath)
      {
         CppApi.CreateRegisters(filePath);
      }

      public void RemoveRegisterGroup(string groupName)
      {
         CppApi.RemoveRegisterGroup(groupName);
      }
      #endregion

      #region Private Members
      /// <summary>
      /// The as cast gives null when the stored object is not the bridge register type, and every
      /// member then throws NullReferenceException.
      /// </summary>
      private Keysight.KtM9353A.Bridge.KtM9353AExResourceRegister CppApi
      {
         get { return _cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExResourceRegister; }
      }
      #endregion

   }
}
