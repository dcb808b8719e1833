/*
 * Builds the three IF path state parameters: the path mode, its auto flag and the Bwcc setting,
 * all saved and recalled with instrument state. The constructor reads the platform database first
 * because two later steps depend on it: the mode default is chosen from its availability flags,
 * and the SCPI setup reads whether the path is selectable. Mode members are added in a fixed
 * order, with External added between 1 GHz and 2 GHz and its disabled message picked by licensing.
 * SCPI commands are registered only when the caller asks for them.
 */
using System.Collections;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.LogicalLicenses;

namespace BriroDor.Measurements
{
  /// <summary>
  /// Contains factory definitions for States and Parameters relating to IF Path.
  /// This is the frequency bin setting (2 GHz, 1 GHz). This is not the bandwidth setting.
  /// </summary>
  [System.ComponentModel.DesignerCategory("")] 
  public class IFPathSelectionStateFactory : StateFactoryBase
  {
    protected Hashtable m_pdb;
    protected IEnumParameter m_IFPathMode;
    protected IBooleanParameter m_IFPathModeAuto;
    protected IEnumParameter m_IFPathBwcc;
    public IFPathSelectionStateFactory(IDataDictionary data, bool createScpi) : base("IFPathSelectionStateFactory")
    {
      // Must be set before SetIFPathModeDefaultValue and SetupScpiCommand run below, since both
      // read m_pdb.
      m_pdb = data.SafeGet<Hashtable>("PlatformDatabase");

      // IFPathMode
      m_IFPathMode = new EnumParameter<IFPathMode>(false, null); 
      m_IFPathMode.Key = "IFPathMode";
      m_IFPathMode.Members.Add(new EnumMemberInfo((IFPathMode) (int) (IFPathMode.Bin10MHz),  "10 MHz", null, "B10M"  ));
      m_IFPathMode.Members.Add(new EnumMemberInfo((IFPathMode) (int)IFPathMode.Bin25MHz,  "25 MHz", null, "B25M"  ));
      m_IFPathMode.Members.Add(new EnumMemberInfo((IFPathMode) (int)IFPathMode.Bin40MHz,  "40 MHz", null,  "B40M"  ));
      m_IFPathMode.Members.Add(new EnumMemberInfo((IFPathMode) (int)IFPathMode.Bin140MHz,  "140 MHz", null,  "B140M"  ));
      m_IFPathMode.Members.Add(new EnumMemberInfo((IFPathMode) (int)IFPathMode.Bin160MHz,  "160 MHz", null,  "B160M"  ));
      m_IFPathMode.Members.Add(new EnumMemberInfo((IFPathMode) (int)IFPathMode.Bin255MHz,  "255 MHz", null,  "B255M"  ));
      m_IFPathMode.Members.Add(new EnumMemberInfo((IFPathMode) (int)IFPathMode.Bin510MHz,  "510 MHz", null,  "B510M"  ));
      m_IFPathMode.Members.Add(new EnumMemberInfo((IFPathMode) (int)IFPathMode.Bin1GHz,  "1 GHz", null,  "B1G"  ));
      // External has to be in Members before GetEnumMemberInfo can look it up just below.
      m_IFPathMode.Members.Add(new EnumMemberInfo((IFPathMode) (int)IFPathMode.External,  "External", null,  "EXTernal", false ));

      // The message shown for the External member depends on whether any EDC supported IF output is licensed.
      var edcl = LicenseUtil.GetLicenseInfo("ExternalDigitizerControl") as ExternalDigitizerControl;
      if (edcl.IsAnyEdcSupportedIFOutLicensed)
      {
        m_IFPathMode.GetEnumMemberInfo(IFPathMode.External).DisabledErrorMessage = "Oscilloscope not connected";
      }
      else
      {
        m_IFPathMode.GetEnumMemberInfo(IFPathMode.External).DisabledErrorMessage =
          ApplicationResourceHelper.GetMessage(CommonResources.ERR_NA_WITHOUT_448);
      }

      // Added after External, so 2 GHz follows External in member order.
      m_IFPathMode.Members.Add(new EnumMemberInfo((IFPathMode) (int)IFPathMode.Bin2GHz,  "2 GHz", null,  "B2G"  ));
      // Called only after every member is added, so whichever default is picked is already a
      // member.
      SetIFPathModeDefaultValue(data);
      m_IFPathMode.SaveRecallType = SaveRecallType.STATE_SAVE_RECALL;

      // IFPathModeAuto
      m_IFPathModeAuto = new BooleanParameter();
      m_IFPathModeAuto.Key = "IFPathModeAuto";
      // Auto starts on, and Value equals DefaultValue so a fresh state reads as default.
      m_IFPathModeAuto.Value = m_IFPathModeAuto.DefaultValue = true;
      m_IFPathModeAuto.SaveRecallType = SaveRecallType.STATE_SAVE_RECALL;

      // IFPathBwcc
      m_IFPathBwcc = new EnumParameter<IFPathBwcc>(true, null);
      m_IFPathBwcc.Key = "IFPathBwcc";
      m_IFPathBwcc.Value = m_IFPathBwcc.DefaultValue = IFPathBwcc.MIN;
      m_IFPathBwcc.SaveRecallType = SaveRecallType.STATE_SAVE_RECALL;

      if (createScpi)
      {
        SetupScpiCommand();
      }
    }

    /// <summary>
    /// Checks run in priority order and the first match wins; for example, with neither MBDIF
    /// bandwidth available, WBDIFAvailable false and AuxWBDIFAvailable true, the default is 1 GHz.
    /// The WBDIF keys are unboxed directly, so they must hold bools. Being virtual and called from
    /// the base constructor, an override runs before a derived class's constructor body.
    /// </summary>
    protected virtual void SetIFPathModeDefaultValue(IDataDictionary data)
    {
      if (IFPathStateHelpers.IsMBDIF25MHzBwAvailable(m_pdb))
        m_IFPathMode.Value = m_IFPathMode.DefaultValue = IFPathMode.Bin25MHz;
      else if (IFPathStateHelpers.IsMBDIF40MHzBwAvailable(m_pdb))
        m_IFPathMode.Value = m_IFPathMode.DefaultValue = IFPathMode.Bin40MHz;
      else if ((bool)(m_pdb["WBDIFAvailable"]))
        m_IFPathMode.Value = m_IFPathMode.DefaultValue = IFPathStateHelpers.GetWBDIF_IFPathMode(data);
      else if ((bool)(m_pdb["AuxWBDIFAvailable"]))
        m_IFPathMode.Value = m_IFPathMode.DefaultValue = IFPathMode.Bin1GHz;
      else
        m_IFPathMode.Value = m_IFPathMode.DefaultValue = IFPathMode.Bin10MHz;
    }

    /// <summary>
    /// Only IFPath and IFPath:AUTO get commands, under the optional SENSe node; when
    /// IfPathSelectable is false none are set, and Bwcc never gets one here.
    /// </summary>
    protected virtual void SetupScpiCommand()
    {
      string baseSenseNode = "[:SENSe]";
      bool ifPathSelectable = m_pdb.SafeGet<bool>("IfPathSelectable");
      if (ifPathSelectable)
      {
        SetScpiCommand(m_IFPathMode, baseSenseNode + ":IFPath", true);
        SetScpiCommand(m_IFPathModeAuto, baseSenseNode + ":IFPath:AUTO", true);
      }
    }
  }
}
