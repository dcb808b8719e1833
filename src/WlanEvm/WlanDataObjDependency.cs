/*
 * Keeps WLAN EVM measurement settings consistent with one another: each class wraps one parameter
 * taken from the shared data dictionary and, in its Adjust override, recomputes that parameter's
 * value, enabled state, limit or disabled message from the other settings it reads. Phase noise
 * optimization, its auto flag and LO dither form one group. LO dither is enabled only for
 * bandwidths above a threshold when the platform database reports the auxiliary path, and while
 * dither is on and enabled, the phase noise choice is forced to a pure-phase-noise mode and
 * locked. The auto flag is cleared when the phase noise object started the adjustment. The
 * remaining classes set the smoothing filter length ceiling and four flatness limits from the
 * radio standard, and set a shared dirty flag when the radio standard started the update.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using System;
using System.Collections;

using BriroDor.Vsa.LTE.UI.ObjectModel;



namespace BriroDor.Measurements.WlanEvm
{
  /// <summary>
  /// Owns the "Phase Noise Opt" integer parameter and passes the bandwidth, LO dither and auto
  /// types to the base constructor as the objects it is tied to; Adjust derives the parameter from
  /// LO dither, the auto flag and the platform database's LO mapping.
  /// </summary>
  public class PhaseNoiseOptDepInfo : DataObjDepInfo
  {
    IIntParameter m_PhaseNoiseOpt;
    IBooleanParameter _loDither;
    IBooleanParameter _phaseNoiseAuto;
    System.Collections.Hashtable _pdb;

    /// <summary>
    /// Holds the disabled message the parameter had at construction, so Adjust can put it back once
    /// dither no longer applies.
    /// </summary>
    string _orgDisabledMsg = string.Empty;

    public PhaseNoiseOptDepInfo(IDataDictionary data) :
      base(data.SafeGet<IIntParameter>("Phase Noise Opt"), data, new Type[] { 
        typeof(InfoBWDepInfo), typeof(LoDitherDepInfo), typeof(PhaseNoiseOptAutoDepInfo) })
    {
      // _externalObj is the parameter handed to the base constructor; each as cast here yields
      // null if the entry has another type.
      m_PhaseNoiseOpt = _externalObj as IIntParameter;
      _loDither = data["LoDither"] as IBooleanParameter;
      _phaseNoiseAuto = data["Phase Noise Opt Auto"] as IBooleanParameter;

      _orgDisabledMsg = m_PhaseNoiseOpt.DisabledErrorMessage;

      // The platform database is a plain Hashtable; Adjust reads its "LOMapping" entry when auto
      // mode picks the value.
      _pdb = data.SafeGet<Hashtable>("PlatformDatabase");
    }

    public override void Adjust()
    {
      base.Adjust();

      // Dither counts only when the parameter exists, is on and is itself enabled; a disabled
      // dither switch is treated as off.
      if (_loDither != null && _loDither.Value && _loDither.Enabled)
      {
        // Either pure-phase-noise mode is accepted under dither: PurePn is kept as it is, while
        // any other value is replaced by PurePnWidebw.
        if (m_PhaseNoiseOpt.Value != (int)IPhaseNoiseOptimization.PurePn && m_PhaseNoiseOpt.Value != (int)IPhaseNoiseOptimization.PurePnWidebw)
        {
          m_PhaseNoiseOpt.Enabled = true;   // use interrupted control. otherwise range change would not be executed.
          m_PhaseNoiseOpt.Value = (int)IPhaseNoiseOptimization.PurePnWidebw;

          // The advisory is posted only for a manual choice; in auto mode the switch to
          // PurePnWidebw happens without a message.
          if (!_phaseNoiseAuto.Value)
          {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostAdvisoryMsg(MessageResource.Common_PnoChangeWithLoDither);
          }
        }
        // While dither applies, a message naming dither as the reason replaces the original
        // disabled message.
        m_PhaseNoiseOpt.DisabledErrorMessage = MessageResource.Common_PnoDisabledWithLoDither;
      }
      else
      {
        // Without dither, auto mode recomputes the value from the LO mapping's auto rule for the
        // WBIF path; a manual value is left unchanged.
        if (_phaseNoiseAuto.Value)
        {
          m_PhaseNoiseOpt.Enabled = true; // use interrupted control. otherwise range change would not be executed.

          // The "LOMapping" entry must be present and implement ILoMapping, because the next line
          // calls it without a null check.
          ILoMapping loMapping = _pdb["LOMapping"] as ILoMapping;
          m_PhaseNoiseOpt.Value = (int)loMapping.AutoRule_PhaseNoiseOptDefaultValue((int)ILoMappingPathType.WBIF);
        }
        m_PhaseNoiseOpt.DisabledErrorMessage = _orgDisabledMsg;
      }
      // Runs on both branches: Phase Noise Opt is locked whenever LO dither is on and enabled, and
      // unlocked otherwise. Like the first check, this one guards against a missing _loDither.
      m_PhaseNoiseOpt.Enabled = (_loDither != null && _loDither.Value && _loDither.Enabled) ? false : true;
    }
  }

  /// <summary>
  /// Owns the "Phase Noise Opt Auto" flag and passes PhaseNoiseOptDepInfo to the base constructor
  /// as the type it is tied to.
  /// </summary>
  public class PhaseNoiseOptAutoDepInfo : DataObjDepInfo
  {
    IBooleanParameter _phaseNoiseAuto;

    public PhaseNoiseOptAutoDepInfo(IDataDictionary data) :
      base(data.SafeGet<IBooleanParameter>("Phase Noise Opt Auto"), data,
      new Type[] { typeof(PhaseNoiseOptDepInfo) })
    {
      _phaseNoiseAuto = _externalObj as IBooleanParameter;
    }

    public override void Adjust()
    {
      base.Adjust();

      // When the phase noise object instigated this adjustment, auto is turned off; adjustments
      // started by anything else leave the flag unchanged.
      if (_dependencyResolver.Instigator != null && _dependencyResolver.Instigator is PhaseNoiseOptDepInfo)
      {
        _phaseNoiseAuto.Value = false;
      }
    }
  }

  /// <summary>
  /// Controls only whether the LO dither switch can be used: Adjust changes its Enabled state and
  /// never its value.
  /// </summary>
  public class LoDitherDepInfo : DataObjDepInfo
  {
    /// <summary>
    /// Static, so every instance shares the one-element type array passed to the base constructor.
    /// </summary>
    protected static Type[] _superiors = new Type[] { typeof(InfoBWDepInfo) };
    protected IBooleanParameter _loDither;
    protected IFrequencyParameter _infoBw;
    Hashtable _pdb;

    public LoDitherDepInfo(IDataDictionary data) : // IDataDictionary is a Dictionary containing all the DataObjects.
      base(data.SafeGet<IBooleanParameter>("LoDither"), data, _superiors)
    {
      _loDither = _externalObj as IBooleanParameter;
      _infoBw = data.SafeGet<IFrequencyParameter>(NameStrings.ResolutionBandwidth);
      _pdb = data.SafeGet<Hashtable>("PlatformDatabase");
    }

    public override void Adjust()
    {
      base.Adjust();
      bool enabled = false;

      // Both conditions must hold: with the auxiliary path available, a bandwidth of 300000000
      // enables dither, while exactly 255000000 leaves it disabled.
      if ((IsAuxWbDifAvailable()) && (_infoBw.Value > 255000000))
      {
        enabled = true;
      }

      if (enabled)
      {
        // Enabled is written only when it differs from the wanted state, so an unchanged state
        // causes no assignment.
        if (_loDither.Enabled == false)
        {
          _loDither.Enabled = true;
        }
      }
      else
      {
        if (_loDither.Enabled)
        {
          _loDither.Enabled = false;
        }
      }
    }
    /// <summary>
    /// The "AuxWBDIFAvailable" entry must be present and boxed as a bool, since the unboxing cast
    /// fails on null or on another type.
    /// </summary>
    bool IsAuxWbDifAvailable()
    {
      bool availableAuxWbBw = false;

      if ((bool)_pdb["AuxWBDIFAvailable"] == true)
      {
        availableAuxWbBw = true;
      }
      return availableAuxWbBw;
    }
  }

  /// <summary>
  /// Sets the ceiling of the smoothing equalizer filter length from the total subcarrier count,
  /// depending on the radio standard.
  /// </summary>
  public class SmoothEqualizerFilterLengthDepInfo : global::Common.DR.DataObjDepInfo
  {
    static Type[] m_sups = { typeof(WlanModeSetupRadioStdDepInfo), typeof(TotalSubCarrierNumDepInfo) };
    private IIntParameter m_smoothEqFilterLength;
    private IEnumParameter m_radioStd;
    private IIntParameter m_subCarrNum;

    /// <summary>
    /// The direct cast throws if the entry is not an IIntParameter, unlike the as casts used
    /// elsewhere in this file.
    /// </summary>
    public SmoothEqualizerFilterLengthDepInfo(IDataDictionary data)
      : base((IIntParameter)data[NameStrings.SmoothEqFiltLen], data, m_sups)
    {
      m_smoothEqFilterLength = (IIntParameter)_externalObj;
      m_radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd") as IEnumParameter;
      m_subCarrNum = data.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);
    }

    public override void Adjust()
    {
      // For Std80211_2 the maximum is left as it is; for any other standard it follows the
      // subcarrier count, so 52 subcarriers give a maximum of 52.
      if ((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.Std80211_2)
        m_smoothEqFilterLength.MaxValue = m_subCarrNum.Value;
    }
  }

  /// <summary>
  /// Sets the segment A flatness upper limit from the radio standard: 4.0 for the listed standards,
  /// 2.0 for all others, without touching Enabled.
  /// </summary>
  public class FlatnessUpperLimitADepInfo : DataObjDepInfo
  {
    static Type[] m_superiors = new Type[] { typeof(WlanModeSetupRadioStdDepInfo) };
    private readonly IEnumParameter m_radioStd;

    public FlatnessUpperLimitADepInfo(IDataDictionary data)
      : base(data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UpperLimitSegmentA), data, m_superiors)
    {
      m_radioStd = this._data.SafeGet<IEnumParameter>("WLANRadioStd");
    }

    public override void Adjust()
    {
      base.Adjust();
      // A change that came from the radio standard sets the shared DirtyMarker flag; adjustments
      // started elsewhere leave it alone.
      if (base.Instigator is WlanModeSetupRadioStdDepInfo)
        this._data.SafeGet<IBooleanParameter>("DirtyMarker").Value = true;
      switch ((WLANRadioStandard)m_radioStd.Value)
      {
        case WLANRadioStandard.Std80211a:
        case WLANRadioStandard.Std80211j:
        case WLANRadioStandard.Std80211p_10:
        case WLANRadioStandard.Std80211n_20_800ns:
        case WLANRadioStandard.Std80211n_20_400ns:
        case WLANRadioStandard.Std80211n_40_800ns:
        case WLANRadioStandard.Std80211n_40_400ns:
        case WLANRadioStandard.Std80211ac_20_800ns_1ss:
        case WLANRadioStandard.Std80211ac_20_400ns_1ss:
        case WLANRadioStandard.Std80211ac_40_800ns_1ss:
        case WLANRadioStandard.Std80211ac_40_400ns_1ss:
        case WLANRadioStandard.Std80211ac_80_800ns_1ss:
        case WLANRadioStandard.Std80211ax_20_13_6us_1ss:
        case WLANRadioStandard.Std80211ax_20_1_6us_1ss:
        case WLANRadioStandard.Std80211ax_20_0_8us_1ss:
          // Value is typed as object, so the limit is written as a boxed double.
          this._externalObj.Value = (object)4.0;
          break;
        default:
          this._externalObj.Value = (object)2.0;
          break;
      }
    }
  }

  /// <summary>
  /// Sets the segment B flatness upper limit; unlike segment A, the two 20_400ns standards get 4.0
  /// and a locked parameter, and every other branch re-enables it, so leaving those standards
  /// unlocks it again.
  /// </summary>
  public class FlatnessUpperLimitBDepInfo : DataObjDepInfo
  {
    static Type[] m_superiors = new Type[] { typeof(WlanModeSetupRadioStdDepInfo) };
    private readonly IEnumParameter m_radioStd;

    public FlatnessUpperLimitBDepInfo(IDataDictionary data)
      : base(data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UpperLimitSegmentB), data, m_superiors)
    {
      m_radioStd = this._data.SafeGet<IEnumParameter>("WLANRadioStd");
    }

    public override void Adjust()
    {
      base.Adjust();
      if (base.Instigator is WlanModeSetupRadioStdDepInfo)
        this._data.SafeGet<IBooleanParameter>("DirtyMarker").Value = true;
      switch ((WLANRadioStandard)m_radioStd.Value)
      {
        case WLANRadioStandard.Std80211n_20_400ns:
        case WLANRadioStandard.Std80211ac_20_400ns_1ss:
          this._externalObj.Value = (object)4.0;
          // The value is written before disabling here, and the other branches enable before
          // writing, so each write happens while the parameter is enabled.
          this._externalObj.Enabled = false;
          break;
        case WLANRadioStandard.Std80211a:
        case WLANRadioStandard.Std80211j:
        case WLANRadioStandard.Std80211p_10:
        case WLANRadioStandard.Std80211n_20_800ns:
        case WLANRadioStandard.Std80211n_40_800ns:
        case WLANRadioStandard.Std80211n_40_400ns:
        case WLANRadioStandard.Std80211ac_20_800ns_1ss:
        case WLANRadioStandard.Std80211ac_40_800ns_1ss:
        case WLANRadioStandard.Std80211ac_40_400ns_1ss:
        case WLANRadioStandard.Std80211ac_80_800ns_1ss:
        case WLANRadioStandard.Std80211ax_20_13_6us_1ss:
        case WLANRadioStandard.Std80211ax_20_1_6us_1ss:
        case WLANRadioStandard.Std80211ax_20_0_8us_1ss:
          this._externalObj.Enabled = true;
          this._externalObj.Value = (object)4.0;
          break;
        default:
          this._externalObj.Enabled = true;
          this._externalObj.Value = (object)2.0;
          break;
      }
    }
  }

  /// <summary>
  /// Sets the segment A flatness lower limit: -4.0 for the listed standards, -6.0 for the two
  /// 20_400ns standards and -2.0 for the rest, without touching Enabled.
  /// </summary>
  public class FlatnessLowerLimitADepInfo : DataObjDepInfo
  {
    static Type[] m_superiors = new Type[]
    {
      typeof (WlanModeSetupRadioStdDepInfo)
    };
    private readonly IEnumParameter m_radioStd;

    public FlatnessLowerLimitADepInfo(IDataDictionary data)
      : base(data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LowerLimitSegmentA), data, FlatnessLowerLimitADepInfo.m_superiors)
    {
      this.m_radioStd = this._data.SafeGet<IEnumParameter>("WLANRadioStd");
    }

    public override void Adjust()
    {
      base.Adjust();
      if (this.Instigator is WlanModeSetupRadioStdDepInfo)
        this._data.SafeGet<IBooleanParameter>("DirtyMarker").Value = true;
      switch ((WLANRadioStandard)this.m_radioStd.Value)
      {
        case WLANRadioStandard.Std80211a:
        case WLANRadioStandard.Std80211j:
        case WLANRadioStandard.Std80211p_10:
        case WLANRadioStandard.Std80211n_20_800ns:
        case WLANRadioStandard.Std80211n_40_800ns:
        case WLANRadioStandard.Std80211n_40_400ns:
        case WLANRadioStandard.Std80211ac_20_800ns_1ss:
        case WLANRadioStandard.Std80211ac_40_800ns_1ss:
        case WLANRadioStandard.Std80211ac_40_400ns_1ss:
        case WLANRadioStandard.Std80211ac_80_800ns_1ss:
        case WLANRadioStandard.Std80211ax_20_13_6us_1ss:
        case WLANRadioStandard.Std80211ax_20_1_6us_1ss:
        case WLANRadioStandard.Std80211ax_20_0_8us_1ss:
          this._externalObj.Value = (object)-4.0;
          break;
        case WLANRadioStandard.Std80211n_20_400ns:
        case WLANRadioStandard.Std80211ac_20_400ns_1ss:
          this._externalObj.Value = (object)-6.0;
          break;
        default:
          this._externalObj.Value = (object)-2.0;
          break;
      }
    }
  }

  /// <summary>
  /// Sets the segment B flatness lower limit: -6.0 and locked for the two 20_400ns standards, -6.0
  /// and enabled for the other listed standards, and -4.0 and enabled for everything else.
  /// </summary>
  public class FlatnessLowerLimitBDepInfo : DataObjDepInfo
  {
    static Type[] m_superiors = new Type[]
    {
      typeof (WlanModeSetupRadioStdDepInfo)
    };
    private readonly IEnumParameter m_radioStd;

    public FlatnessLowerLimitBDepInfo(IDataDictionary data)
      : base(data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LowerLimitSegmentB), data, FlatnessLowerLimitBDepInfo.m_superiors)
    {
      this.m_radioStd = this._data.SafeGet<IEnumParameter>("WLANRadioStd");
    }

    public override void Adjust()
    {
      base.Adjust();
      if (this.Instigator is WlanModeSetupRadioStdDepInfo)
        this._data.SafeGet<IBooleanParameter>("DirtyMarker").Value = true;
      switch ((WLANRadioStandard)this.m_radioStd.Value)
      {
        case WLANRadioStandard.Std80211n_20_400ns:
        case WLANRadioStandard.Std80211ac_20_400ns_1ss:
          this._externalObj.Value = (object)-6.0;
          this._externalObj.Enabled = false;
          break;
        case WLANRadioStandard.Std80211a:
        case WLANRadioStandard.Std80211j:
        case WLANRadioStandard.Std80211p_10:
        case WLANRadioStandard.Std80211n_20_800ns:
        case WLANRadioStandard.Std80211n_40_800ns:
        case WLANRadioStandard.Std80211n_40_400ns:
        case WLANRadioStandard.Std80211ac_20_800ns_1ss:
        case WLANRadioStandard.Std80211ac_40_800ns_1ss:
        case WLANRadioStandard.Std80211ac_40_400ns_1ss:
        case WLANRadioStandard.Std80211ac_80_800ns_1ss:
        case WLANRadioStandard.Std80211ax_20_13_6us_1ss:
        case WLANRadioStandard.Std80211ax_20_1_6us_1ss:
        case WLANRadioStandard.Std80211ax_20_0_8us_1ss:
          this._externalObj.Enabled = true;
          this._externalObj.Value = (object)-6.0;
          break;
        // These four standards get the same result as the default branch: enabled, with -4.0.
        case WLANRadioStandard.MacTest:
        case WLANRadioStandard.WFAto80211:
        case WLANRadioStandard.WFAso80211:
        case WLANRadioStandard.WFAz:
          this._externalObj.Enabled = true;
          this._externalObj.Value = (object)-4.0;
          break;
        default:
          this._externalObj.Enabled = true;
          this._externalObj.Value = (object)-4.0;
          break;
      }
    }
  }
}
