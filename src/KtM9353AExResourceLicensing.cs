/*
 * Forwards licensing queries and actions to a bridge object. Three read-only string properties
 * report licenses and module assignments. The paired Validate and Remove methods take a feature
 * and a serial number, plus a replacement for core-replacement licenses. The bool results come
 * straight from the bridge, and nothing is checked or kept here.
 */
using System;
using Keysight.ApiCoreLibraries;
using Keysight.ApiCoreLibraries.Exceptions;
using Keysight.KtM9353A.Bridge;

namespace Keysight.KtM9353AEx
{
   public class KtM9353AExResourceLicensing : KapiTreeNode
   {
      #region Constructor
      internal KtM9353AExResourceLicensing(string name, KapiTreeNode parent, Object cppApiObject) : base(name, parent, cppApiObject)
      {

      }
      #endregion

      #region Properties
      public string CoreReplacementLicenses
      {
         get { return CppApi.CoreReplacementLicenses; }
      }

      public string ModuleAssignments
      {
         get { return CppApi.ModuleAssignments; }
      }

      public string UpgradeLicenses
      {
         get { return CppApi.UpgradeLicenses; }
      }

      #endregion

      #region Methods
      /// <summary>
      /// Returns the bridge's bool unchanged, and the argument order (feature, serial number,
      /// replacement) matches ValidateCoreReplacementLicense.
      /// </summary>
      public bool RemoveCoreReplacementLicense(string feature, string serialNumber, string replacement)
      {
         return CppApi.RemoveCoreReplacementLicense(feature, serialNumber, replacement);
      }

      public bool RemoveUpgradeLicense(string feature, string serialNumber)
      {
         return CppApi.RemoveUpgradeLicense(feature, serialNumber);
      }

      /// <summary>
      /// Takes no arguments and returns nothing, so a failure can reach the caller only as an
      /// exception from the bridge.
      /// </summary>
      public void RestartLicenseConnection()
      {
         CppApi.RestartLicenseConnection();
      }

      public bool ValidateCoreReplacementLicense(string feature, string serialNumber, string replacement)
      {
         return CppApi.ValidateCoreReplacementLicense(feature, serialNumber, replacement);
      }

      public bool ValidateUpgradeLicense(string feature, string serialNumber)
      {
         return CppApi.ValidateUpgradeLicense(feature, serialNumber);
      }
      #endregion

      #region Private Members
      /// <summary>
      /// The as cast gives null for any other bridge type, and every member then throws
      /// NullReferenceException.
      /// </summary>
      private Keysight.KtM9353A.Bridge.KtM9353AExResourceLicensing CppApi
      {
         get { return _cppApiObject as Keysight.KtM9353A.Bridge.KtM9353AExResourceLicensing; }
      }

      #endregion

   }

} //End namespace Keysight.KtM9353AEx
