/*
 * Builds the iDEN demodulation settings and actions for a VSA measurement and binds them to SCPI
 * paths. The constructor creates each parameter with its key, range, default, step providers and
 * save/recall flags, and copies the default into the current value of most of them. It then stores
 * the two actions in the measurement's DataDictionary. Last, it calls the three SCPI setup methods
 * with the SENSE, CALC and DISP nodes, and each of these hands parameters with a subpath to
 * MyScpiCommand. Display names are read from the resources tied to the runtime type.
 */
using System.ComponentModel;
using System.Resources;
using BriroDor.Data;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.VSA
{
  /// <summary>
  /// A factory for managing states for Iden Demodulation.
  /// </summary>
  [DesignerCategory("")]

  public class DemodIdenStateFactory : VsaStateFactoryBase
  {
    #region --- Private data ---

    // Add the data members of the factory
    private IDoubleParameter _BerLimit;
    /// <summary>
    /// Each field is assigned exactly once, in the constructor, and is then passed to
    /// MyScpiCommand, so a field added here also needs a creation block and, if it must be
    /// reachable by SCPI, a setup line.
    /// </summary>
    private IEnumParameter _ConfigDemod;
    private IBooleanParameter _ExtFreqLockRange;
    private IDoubleParameter _FilterAlpha;
    private IBooleanParameter _InclDroop;
    private IBooleanParameter _InclHeaderSyms;
    private IBooleanParameter _InclSyncPilotSyms;
    private IBooleanParameter _MirrorSpectrum;
    private IBooleanParameter _Normalize;
    private IBooleanParameter _PilotTrk;
    private IIntParameter _ResLen;
    private ITimeParameter _SearchLen;
    private IIntParameter _Slot;
    private IEnumParameter _Subchan;
    /// <summary>
    /// _WCarrier and _UIWCarrier share the 0 to 3 range and the same display-name resource. Only
    /// _UIWCarrier is bound to an SCPI path (":WCARrier").
    /// </summary>
    private IIntParameter _WCarrier;
    private IIntParameter _UIWCarrier;
    private IBooleanParameter _TestBer;
    private IBooleanParameter _TestEvm;
    private IBooleanParameter _TestPvt;
    private IDoubleParameter _TimeScaleFactor;
    private IDoubleParameter _MqualLimit;

    /// <summary>
    /// Actions, unlike the settings, are published by storing them in the measurement's
    /// DataDictionary under NameStringDemodIden keys.
    /// </summary>
    private VsaImmediateAction _PresetToStd;
    private VsaImmediateActionEnum<IdenDemodPresetViewEnum> _PresetView;
    #endregion

    /// <summary>
    /// The cast to VsaMeasurementSuper throws InvalidCastException before any field is set if meas
    /// is not of that type.
    /// </summary>
    public DemodIdenStateFactory(VsaMeasurementBase meas) :
      base((VsaMeasurementSuper)meas, "NameStringDemodIden")
    {
      // ResourceManager(Type) looks up resources named after the runtime type's full name.
      // GetString returns null for a missing key, which would leave that DisplayName null.
      ResourceManager manager = new ResourceManager(GetType());


      #region --- Settings ---

      // The BER limit spans 0 to 50 with a default of 5.00. "{0:F2}" renders 5 as "5.00". Each
      // step changes it by 1.0 and each knob step by 0.1, so from the default one step up gives
      // 6.00.
      _BerLimit = new DoubleParameter
      {
        Key = NameStringDemodIden.BERLimit,
        DisplayName = manager.GetString("_BerLimit_DisplayName"),
        FormatString = "{0:F2}",
        FormattedValueSuffix = "%",
        MinValue = 0.00,
        MaxValue = 50,
        DefaultValue = 5.00,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset,
        Accuracy = AccuracyFactory.Relative(10),
        StepProvider = new ConstantStepProvider(1.0),
        RpgProvider = new ConstantStepProvider(0.1),
        RpgTicksPerRevolution = 48,
      };
      // Sets the starting value from the default, so a new factory begins at 5.00. The same
      // pattern follows most parameters below.
      _BerLimit.Value = _BerLimit.DefaultValue;

      // This is the only setting saved with ModeState alone, so it is not part of SystemState or
      // UserPreset save/recall.
      _ConfigDemod = new EnumParameter<ConfigDemodType>()
      {
        Key = NameStringMeas.ConfigDemod,
        DefaultValue = ConfigDemodType.iDEN,
        SaveRecallType = SettingSaveRecallType.ModeState,
      };
      _ConfigDemod.Value = _ConfigDemod.DefaultValue;

      _ExtFreqLockRange = new BooleanParameter
      {
        Key = NameStringDemodIden.ExtFreqLockRange,
        DefaultValue = true,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset
      };
      _ExtFreqLockRange.Value = _ExtFreqLockRange.DefaultValue;

      // Alpha is limited to 0.05 through 1. With a 0.05 step, the default 0.20 becomes 0.25 after
      // one step up, and 0.21 after one knob step of 0.01.
      _FilterAlpha = new DoubleParameter
      {
        Key = NameStringDemodIden.FilterAlpha,
        DisplayName = manager.GetString("_FilterAlpha_DisplayName"),
        FormatString = "{0:F2}",
        MinValue = 0.05,
        MaxValue = 1,
        DefaultValue = 0.20,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset,
        Accuracy = AccuracyFactory.Relative(10),
        StepProvider = new ConstantStepProvider(0.05),
        RpgProvider = new ConstantStepProvider(0.01),
        RpgTicksPerRevolution = 48,
      };
      _FilterAlpha.Value = _FilterAlpha.DefaultValue;

      _InclDroop = new BooleanParameter
      {
        Key = NameStringDemodIden.InclDroop,
        DefaultValue = true,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset
      };
      _InclDroop.Value = _InclDroop.DefaultValue;

      _InclHeaderSyms = new BooleanParameter()
      {
        Key = NameStringDemodIden.InclHeaderSyms,
        DefaultValue = false,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset

      };
      _InclHeaderSyms.Value = _InclHeaderSyms.DefaultValue;

      _InclSyncPilotSyms = new BooleanParameter()
      {
        Key = NameStringDemodIden.InclSyncPilotSyms,
        DefaultValue = false,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset

      };
      _InclSyncPilotSyms.Value = _InclSyncPilotSyms.DefaultValue;

      _MirrorSpectrum = new BooleanParameter()
      {
        Key = NameStringDemodIden.MirrorSpectrum,
        DefaultValue = false,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset

      };
      _MirrorSpectrum.Value = _MirrorSpectrum.DefaultValue;

      _Normalize = new BooleanParameter
      {
        Key = NameStringDemodIden.Normalize,
        DefaultValue = true,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset
      };
      _Normalize.Value = _Normalize.DefaultValue;

      _PilotTrk = new BooleanParameter
      {
        Key = NameStringDemodIden.PilotTrk,
        DefaultValue = true,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset
      };
      _PilotTrk.Value = _PilotTrk.DefaultValue;

      // Spans 1 to 32 with a default of 16, and steps by decade rather than by a constant.
      _ResLen = new IntParameter
      {
        Key = NameStringDemodIden.ResLen,
        DisplayName = manager.GetString("_ResLen_DisplayName"),
        MinValue = 1,
        MaxValue = 32,
        DefaultValue = 16,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset,
        StepProvider = new DecadeStepProvider(),
        RpgProvider = new DecadeStepProvider(100.0),
        RpgTicksPerRevolution = 48,
      };

      // Spans 0.035 to 2.0 with a default of 0.26, and uses decade stepping like _ResLen and
      // _TimeScaleFactor.
      _SearchLen = new TimeParameter
      {
        Key = NameStringDemodIden.SearchLen,
        DisplayName = manager.GetString("_SearchLen_DisplayName"),
        MinValue = 0.035,
        MaxValue = 2.0,
        DefaultValue = 0.26,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset,
        Accuracy = AccuracyFactory.Relative(10),
        StepProvider = new DecadeStepProvider(),
        RpgProvider = new DecadeStepProvider(100.0),
        RpgTicksPerRevolution = 48,
      };

      // Indices run 0 through 31 and start at 0.
      _Slot = new IntParameter
      {
        Key = NameStringDemodIden.Slot,
        DisplayName = manager.GetString("_Slot_DisplayName"),
        MinValue = 0,
        MaxValue = 31,
        DefaultValue = 0,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset
      };
      _Slot.Value = _Slot.DefaultValue;

      _Subchan = new EnumParameter<IdenSubchan>()
      {
        Key = NameStringDemodIden.Subchan,
        DefaultValue = IdenSubchan.LO,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset
      };
      _Subchan.Value = _Subchan.DefaultValue;

      // _UIWCarrier and _WCarrier are separate parameters with distinct keys, each set to 0 here.
      // Changing one does not change the other in the code shown.
      _UIWCarrier = new IntParameter
      {
        Key = NameStringDemodIden.UIWCarrier,
        DisplayName = manager.GetString("_WCarrier_DisplayName"),
        MinValue = 0,
        MaxValue = 3,
        DefaultValue = 0,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset
      };
      _UIWCarrier.Value = _UIWCarrier.DefaultValue;

      _WCarrier = new IntParameter
      {
        Key = NameStringDemodIden.WCarrier,
        DisplayName = manager.GetString("_WCarrier_DisplayName"),
        MinValue = 0,
        MaxValue = 3,
        DefaultValue = 0,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset
      };
      _WCarrier.Value = _WCarrier.DefaultValue;

      // The three test toggles are saved only with UserPreset. Unlike the other iDEN settings,
      // they carry no SystemState flag.
      _TestBer = new BooleanParameter
      {
        Key = NameStringDemodIden.TestBer,
        DefaultValue = true,
        SaveRecallType = SettingSaveRecallType.UserPreset
      };
      _TestBer.Value = _TestBer.DefaultValue;

      _TestEvm = new BooleanParameter
      {
        Key = NameStringDemodIden.TestEvm,
        DefaultValue = true,
        SaveRecallType = SettingSaveRecallType.UserPreset
      };
      _TestEvm.Value = _TestEvm.DefaultValue;

      _TestPvt = new BooleanParameter
      {
        Key = NameStringDemodIden.TestPvt,
        DefaultValue = true,
        SaveRecallType = SettingSaveRecallType.UserPreset
      };
      _TestPvt.Value = _TestPvt.DefaultValue;

      // The range is 0.1 to 1000 with a default of 1.00. Decade stepping moves by powers of ten,
      // not by a fixed amount.
      _TimeScaleFactor = new DoubleParameter()
      {
        Key = NameStringDemodIden.TimeScaleFactor,
        DisplayName = manager.GetString("_TimeScaleFactor_DisplayName"),
        MaxValue = 1000,
        MinValue = 0.1,
        FormatString = "{0:F2}",
        DefaultValue = 1.00,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset,
        Accuracy = AccuracyFactory.Relative(10),
        StepProvider = new DecadeStepProvider(),
        RpgProvider = new DecadeStepProvider(100.0),
        RpgTicksPerRevolution = 48,
      };
      _TimeScaleFactor.Value = _TimeScaleFactor.DefaultValue;

      // Spans 0.01 to 100.0 with a default of 10, shown as "10.00" by the F2 format. Steps are 1.0
      // per key and 0.1 per knob step, like _BerLimit.
      _MqualLimit = new DoubleParameter
      {
        Key = NameStringDemodIden.MqualLimit,
        DisplayName = manager.GetString("_MqualLimit_DisplayName"),
        FormatString = "{0:F2}",
        FormattedValueSuffix = "%",
        MinValue = 0.01,
        MaxValue = 100.0,
        DefaultValue = 10,
        SaveRecallType = SettingSaveRecallType.SystemState | SettingSaveRecallType.UserPreset,
        Accuracy = AccuracyFactory.Relative(10),
        StepProvider = new ConstantStepProvider(1.0),
        RpgProvider = new ConstantStepProvider(0.1),
        RpgTicksPerRevolution = 48,
      };
      _MqualLimit.Value = _MqualLimit.DefaultValue;
      #endregion

      #region --- Actions ---

     _PresetToStd = new VsaImmediateAction();
     // The action is reachable by other code only through this DataDictionary entry, keyed by
     // "DemodPresetToStd".
     meas.DataDictionary[NameStringDemodIden.PresetToStd] = _PresetToStd;

     // The preset view action starts with TestStandard as its value before it is registered.
     _PresetView = new VsaImmediateActionEnum<IdenDemodPresetViewEnum>(IdenDemodPresetViewEnum.TestStandard);
     meas.DataDictionary[NameStringDemodIden.PresetView] = _PresetView;

      #endregion

      #region --- SCPI Setup ---
      // These calls come last because MyScpiCommand receives the parameter fields. Running them
      // earlier would pass null references.
      SetupScpiCommand(SENSE);
      SetupCalcScpiCommand(CALC);
      SetupDisplayScpiCommand(DISP);
      #endregion
    }

    #region --- SCPI Setup number ---

    /// <summary>
    /// Binds the SENSE-node settings. Test toggles are placed under ":TSELect", and the remaining
    /// settings go directly under the node.
    /// </summary>
    protected void SetupScpiCommand(string node)
    {
      // MyTestNode + ":BERate" yields ":TSELect:BERate". The EVM and PVT lines below follow the
      // same pattern.
      MyScpiCommand(_TestBer, node, MyTestNode + ":BERate");
      MyScpiCommand(_TestEvm, node, MyTestNode + ":EVMagnitude");
      MyScpiCommand(_TestPvt, node, MyTestNode + ":PVTime");

      MyScpiCommand(_Subchan, node, ":ASCHannel");
      MyScpiCommand(_UIWCarrier, node, ":WCARrier");
      MyScpiCommand(_ResLen, node, ":SLOTs");
      MyScpiCommand(_Slot, node, ":ASLot");
      // In SCPI syntax, square brackets mark an optional node, so ":SLENgth" with or without
      // ":SYNC" names the same setting.
      MyScpiCommand(_SearchLen, node, "[:SYNC]:SLENgth");

      MyScpiCommand(_ExtFreqLockRange, node, ":EFLock");
      MyScpiCommand(_Normalize, node, ":NORMalize:STATe");
      MyScpiCommand(_FilterAlpha, node, ":ALPHa");
      MyScpiCommand(_TimeScaleFactor, node, ":TSCale");
      MyScpiCommand(_InclSyncPilotSyms, node, ":SPSYmbols:INCLude");
      MyScpiCommand(_InclDroop, node, ":ADRoop:COMPensation");
      MyScpiCommand(_PilotTrk, node, ":PILot:TRACk");

      MyScpiCommand(_InclHeaderSyms, node, "");
      MyScpiCommand(_MirrorSpectrum, node, "");
    }

    /// <summary>
    /// Binds only the two limit values to the CALC node. Both paths start with their test's name
    /// (BERate, EVMagnitude).
    /// </summary>
    protected void SetupCalcScpiCommand(string node)
    {
      MyScpiCommand(_BerLimit, node, ":BERate:LIMit:ERATe");
      MyScpiCommand(_MqualLimit, node, ":EVMagnitude:LIMit:EVMLimit");
    }

    /// <summary>
    /// Binds the preset-view action to the DISP node. It is the only action given an SCPI path
    /// here.
    /// </summary>
    protected void SetupDisplayScpiCommand(string node)
    {
      MyScpiCommand(_PresetView, node, ":VIEW:PRESet");
    }

    #endregion

    #region --- Private and Internal members ---

    /// <summary>
    /// As a static field, this is initialized before any instance constructor runs, so the setup
    /// methods called from the constructor can already use it.
    /// </summary>
    private static readonly string MyTestNode = ":TSELect";
    #endregion
  }
}
