/*
 * Checks TD-SCDMA enhanced-feature licenses and applies the results to parameters held in a data
 * dictionary. Each helper passes the same "TD-SCDMA" feature key to the license layer, and callers
 * can subscribe to license changes to re-run the enable helpers.
 */
using System;
using BriroDor.LicenseHandlerInterfaces;
using BriroDor.Utils;
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.LogicalLicenseInterfaces;

namespace BriroDor.Measurements.DemodMeasUtil
{
  #region TdscdmaCommonUtil Class

  public class TdscdmaCommonUtil
  {
    #region Constructor

    public TdscdmaCommonUtil()
    {
    }

    #endregion

    #region Static Methods

    /// <summary>
    /// The flag check is made against the "TD-SCDMA" feature key, the same key used for
    /// subscription below.
    /// </summary>
    public static bool CheckTdscdmaEnhancedLicense(TDSCDMAType enhancedType)
    {
      return LicenseUtil.IsFlagLicensed("TD-SCDMA", enhancedType);
    }

    /// <summary>
    /// The license is evaluated once and written to both Enabled and DefaultEnableState, so a
    /// parameter reset to its default state keeps the licensed state.
    /// </summary>
    public static void SetEnableOfParameterByLicense(IDataDictionary dic, string name, TDSCDMAType license)
    {
      bool enabled = CheckTdscdmaEnhancedLicense(license);
      Keysight.SA.Data.IParameter param = dic.SafeGet<Keysight.SA.Data.IParameter>(name);
      param.Enabled = enabled;
      param.DefaultEnableState = enabled;
    }

    public static void SubscribeToLicenseHandler(EventHandler eventHandler)
    {
      ILogicalLicenseHandler licenseHandler = LicenseHandlerHelper.GetLicenseHandler();
      licenseHandler.Subscribe("TD-SCDMA", eventHandler);
    }

    /// <summary>
    /// Pass the same delegate instance that was subscribed, so it is the one removed under the same
    /// feature key.
    /// </summary>
    public static void UnsubscribeFromLicenseHandler(EventHandler eventHandler)
    {
      ILogicalLicenseHandler licenseHandler = LicenseHandlerHelper.GetLicenseHandler();
      licenseHandler.UnSubscribe("TD-SCDMA", eventHandler);
    }

    public static bool IsMEQCapabilityAvailable(Hashtable platformDatabase)
    {
      bool licenseEnable = CheckTdscdmaEnhancedLicense(TDSCDMAType.MEQ);
      // The && short-circuits, so the hardware capability lookup runs only when the MEQ license is
      // present.
      bool meqFPGASupport = licenseEnable && PlatformUtils.IsMEQHardwareCapabilityAvailable(platformDatabase);//check licnese first
      return meqFPGASupport;
    }

    public static void SetEnableOfMEQParameter(IDataDictionary dic)
    {
      // The platform table is read from the same dictionary under "PlatformDatabase" before the
      // MEQ capability check uses it.
      bool enabled = IsMEQCapabilityAvailable(dic.SafeGet<System.Collections.Hashtable>("PlatformDatabase"));
      Keysight.SA.Data.IEnumParameter param = dic.SafeGet<Keysight.SA.Data.IEnumParameter>("MEqualizer Mode");
      param.Enabled = enabled;
      param.DefaultEnableState = enabled;
    }

    #endregion
  }

  #endregion
}
