using System;
using System.Collections;

using BriroDor.Utils;

using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;

using Agilent.SAPhysics;

using Common.DR;



namespace BriroDor.Measurements
{
  /// <summary>
  /// Wraps the auto-calculated mechanical attenuation parameter; when that value changes,
  /// FirstChange copies it into the mechanical attenuation parameter.
  /// </summary>
  public class MechAttenSubstituteDepInfo : DataObjDepInfo
  {
    private IRelativeAmplitudeParameter m_MechAtten;
    private IDoubleParameter m_AutoCalcMechAtten;

    public MechAttenSubstituteDepInfo
      (IRelativeAmplitudeParameter mechAtten, IDoubleParameter autoCalcMechAtten)
      : base(autoCalcMechAtten)
    {
      ConnectDataTouchedEvent();
      m_MechAtten = mechAtten;
      m_AutoCalcMechAtten = autoCalcMechAtten;
    }

    public override void FirstChange()
    {
      // Writes only when the two values differ, so an unchanged auto value leaves the target
      // untouched.
      if (m_MechAtten.Value != m_AutoCalcMechAtten.Value)
      {
        m_MechAtten.Value = m_AutoCalcMechAtten.Value;
      }
    }
  } // MechAttenSubstituteDepInfo

  public class RFInputPowerRangeSubstituteDepInfo : DataObjDepInfo
  {
    private IAmplitudeParameter m_rfInputPowerRange;

    /// <summary>
    /// The watched object is the parameter stored under "AutoCalcRFInputPowerRange"; its value is
    /// copied into the "RangeInDbm" parameter.
    /// </summary>
    public RFInputPowerRangeSubstituteDepInfo(IDataDictionary dic)
      : base(dic.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange"))
    {
      ConnectDataTouchedEvent();
      m_rfInputPowerRange = dic.SafeGet<IAmplitudeParameter>("RangeInDbm");
    }

    public override void FirstChange()
    {
      // When RF input power ranging is unavailable nothing happens, not even the base FirstChange.
      if (IoUtils.RFInputPowerRangingAvailable)
      {
        base.FirstChange();
        // _externalObj is the auto-calc parameter given to the base constructor; its value is cast
        // to double to compare and assign.
        if (m_rfInputPowerRange.Value != (double)_externalObj.Value)
        {
          m_rfInputPowerRange.Value = (double)_externalObj.Value;
        }
      }
    }
  } // RFInputPowerRangeSubstituteDepInfo

  /// <summary>
  /// Registers the electronic attenuator availability flag as a dependency node, with no behaviour
  /// beyond the base class.
  /// </summary>
  public class ElecAttenAvailableDepInfo : DataObjDepInfo
  {
    public ElecAttenAvailableDepInfo(IBooleanParameter elecAttenAvailable)
      : base(elecAttenAvailable)
    {

    }
  }

  /// <summary>
  /// Registers the electronic attenuator enable flag as a dependency node, with no behaviour beyond
  /// the base class.
  /// </summary>
  public class ElecAttenEnableDepInfo : DataObjDepInfo
  {
    public ElecAttenEnableDepInfo(IBooleanParameter elecAttenEnable)
      : base(elecAttenEnable)
    {

    }
  }

  /// <summary>
  /// Abort-and-restart node for attenuation settings, with one exception to when the restart runs.
  /// </summary>
  public class AttenAbortAndRestartDepInfo : GeneralAbortAndRestartDepInfo
  {
    public AttenAbortAndRestartDepInfo(IMeasurement meas, Type[] superiors)
      : base(meas, superiors)
    {
    }

    public AttenAbortAndRestartDepInfo(IMeasurement meas, string[] superiors)
      : base(meas, superiors)
    {
    }

    override public void Adjust()
    {
      DependencyInfo instigator = _dependencyResolver.Instigator;
      // When the change chain began in one of the three substitute DepInfos, the value was copied
      // from an auto calculation, so the general abort-and-restart is skipped.
      if (instigator is MechAttenSubstituteDepInfo ||
        instigator is ElecAttenSubstituteDepInfo ||
        instigator is RFInputPowerRangeSubstituteDepInfo)
      {
        return;
      }

      base.Adjust();
    }
  } // AttenAbortAndRestartDepInfo

  ///<summary>
  /// Internal utility to share code between two classes
  ///</summary>
  internal static class AttenDepInfoUtil
  {
    /// <summary>
    /// Returns the RF centre value from FreqAdjUtilities.GetRFValue plus half of spanInfoBw. If
    /// that call returns 1e9 and the span is 20e6, the result is 1e9 + 10e6 = 1.01e9.
    /// </summary>
    internal static double GetStopFrequency(IFrequencyParameter centerFreq, IFrequencyParameter spanInfoBw)
    {
      // Asserts that both parameters are non-null before they are dereferenced below.
      AssertUtil.DebugAssert(string.Empty,
  (centerFreq != null) && (spanInfoBw != null));

      double stopFreq = FreqAdjUtilities.GetRFValue(centerFreq) +
        spanInfoBw.Value / 2;

      return stopFreq;
    }
  }

  /// <summary>
  /// Binds the "Mixer Level Offset" parameter as a dependency node, with no extra logic.
  /// </summary>
  public class MixerLvlOffsetDepInfo : DataObjDepInfo
  {
    public MixerLvlOffsetDepInfo(IDataDictionary info)
      : base(info.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset"))
    {
    }
  }

  /// <summary>
  /// Binds the "Peak To Mean Ratio For Standard" parameter as a dependency node, with no extra
  /// logic.
  /// </summary>
  public class PeakToMeanRatioDepInfo : DataObjDepInfo
  {
    public PeakToMeanRatioDepInfo(IDataDictionary info)
      : base(info.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard"))
    {
    }
  }

  public class BbiqRangeAutoDepInfo : DataObjDepInfo
  {
    private BbiqRangeAutoValueCalculator m_ValueCalculator;
    private IOnOffParameter m_RangeAuto;
    private IOnOffParameter m_RangeAutoShadow;
    private IBooleanParameter m_RangeAutoSupported;
    private BBIQGainRangeParameter m_IRange;
    private BBIQGainRangeParameter m_QRange;

    /// <summary>
    /// The superiors come from the calculator's DepInfoSuperiors, or an empty array when no
    /// calculator is given. CheckAutoValue calls the calculator only when auto is supported and On.
    /// </summary>
    public BbiqRangeAutoDepInfo(IDataDictionary info, BbiqRangeAutoValueCalculator valueCalculator)
      : base(info["BBIQ Range Auto"], info, valueCalculator != null ? valueCalculator.DepInfoSuperiors : new Type[0], null)
    {
      ConnectDataTouchedEvent();

      m_RangeAutoSupported = info["BBIQ Range Auto Supported"] as IBooleanParameter;
      m_ValueCalculator = valueCalculator;
      bool rangeAutoSupported = m_RangeAutoSupported.Value;

      // m_RangeAuto is the same object the base wraps, info["BBIQ Range Auto"].
      m_RangeAuto = _externalObj as IOnOffParameter;
      m_RangeAutoShadow = info["BBIQ Range Auto Shadow"] as IOnOffParameter;
      m_IRange = info["BBIQ I Range"] as BBIQGainRangeParameter;
      m_QRange = info["BBIQ Q Range"] as BBIQGainRangeParameter;
    }

    override public void FirstChange()
    {
      // If auto range is unsupported while the shadow is enabled, any value other than the
      // shadow's default is refused. A settings-conflict error is posted and the default is
      // restored.
      base.FirstChange();

      // An external command has changed the value of m_RangeAuto.
      if (!m_RangeAutoSupported.Value &&
          m_RangeAutoShadow.Enabled &&
          m_RangeAuto.Value != m_RangeAutoShadow.DefaultValue)
      {
        IMessageService message = InstrumentServiceProvider.GetService<IMessageService>();
        message.PostErrorMsg((Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict),
                BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ValueCouldNotBeSet);

        // The parameter is enabled around the write and disabled again afterwards, so it ends
        // disabled and holding the shadow default.
        if (!m_RangeAuto.Enabled)
        {
          m_RangeAuto.Enabled = true;
        }

        // Return to its default value.
        m_RangeAuto.Value = m_RangeAutoShadow.DefaultValue;

        m_RangeAuto.Enabled = false;
      }

      // Runs after any reset, so the final state matches what Adjust would produce.
      CheckAutoValue();
    }

    override public void Adjust()
    {
      CheckAutoValue();
    }

    private void CheckAutoValue()
    {
      // When supported, the parameter is re-enabled first in case an earlier unsupported state
      // left it disabled.
      if ((m_RangeAutoSupported.Value) &&
          (!m_RangeAuto.Enabled))
      {
        m_RangeAuto.Enabled = true;
      }

      if (m_RangeAutoSupported.Value && m_RangeAuto.Value == Keysight.SA.Data.OnOffValue.On)
      {
        BbiqGainRange rangeAutoValue = m_ValueCalculator.GetRangeAutoValue();
        if (m_IRange.Value != rangeAutoValue)
        {
          m_IRange.Value = rangeAutoValue;
        }

        if (m_QRange.Value != rangeAutoValue)
        {
          m_QRange.Value = rangeAutoValue;
        }
      }
      else if (!m_RangeAutoSupported.Value && m_RangeAutoShadow.Enabled)
      {
        if (m_RangeAuto.Value != m_RangeAutoShadow.DefaultValue)
        {
          if (!m_RangeAuto.Enabled)
          {
            m_RangeAuto.Enabled = true;
          }
          m_RangeAuto.Value = m_RangeAutoShadow.DefaultValue;
        }

        if (m_RangeAuto.Enabled)
        {
          m_RangeAuto.Enabled = false;
        }
      }
    }
  } // BbiqRangeAutoDepInfo

  /// <summary>
  /// Wraps a reference impedance parameter with an empty superior list.
  /// </summary>
  public class BbiqRefZDepInfo : DataObjDepInfo
  {
    public BbiqRefZDepInfo(IParameter param)
      : base(param, new Type[0])
    {
    }
  } // BbiqRefZDepInfo

  /// <summary>
  /// Wraps the "BBIQ Range QSameAsI" parameter with an empty superior list.
  /// </summary>
  public class BbiqQSameAsIDepInfo : DataObjDepInfo
  {
    public BbiqQSameAsIDepInfo(IDataDictionary info)
      : base(info["BBIQ Range QSameAsI"], info, new Type[0], null)

    {
    }
  }

  public class BbiqRangeDepInfo : DataObjDepInfo
  {
    private IOnOffParameter m_RangeAuto;
    private BBIQGainRangeParameter m_RangeParam;

    public BbiqRangeDepInfo(BBIQGainRangeParameter param, IDataDictionary info, Type[] superiors)
      : base(param, info, superiors)
    {
      m_RangeAuto = info["BBIQ Range Auto"] as IOnOffParameter;
      m_RangeParam = param;
    }

    override public void FirstChange()
    {
      base.FirstChange();

			// Only an On value is written, so a parameter that is already Off is not assigned
			// again.
			if (m_RangeAuto.Value == OnOffValue.On)
			{
				m_RangeAuto.Value = OnOffValue.Off;
			}
    }
  } // BbiqRangeDepInfo

  public class BbiqIRangeDepInfo : BbiqRangeDepInfo
  {
    private static Type[] m_superiors = { typeof(BbiqRangeAutoDepInfo) };

    public BbiqIRangeDepInfo(IDataDictionary info)
      : base(info["BBIQ I Range"] as BBIQGainRangeParameter, info, m_superiors)
    {
    }
  } // BbiqIRangeDepInfo

  public class BbiqQRangeDepInfo : BbiqRangeDepInfo
  {
    /// <summary>
    /// The Q range ranks below the auto-range, QSameAsI and I-range nodes, because each of them can
    /// decide its value.
    /// </summary>
    private static Type[] m_superiors = { typeof(BbiqRangeAutoDepInfo), typeof(BbiqQSameAsIDepInfo), typeof(BbiqIRangeDepInfo) };

    private IOnOffParameter m_QSameAsI;
    private BBIQGainRangeParameter m_IRange;
    private BBIQGainRangeParameter m_QRange;
    private IMessageService m_messageService;

    public BbiqQRangeDepInfo(IDataDictionary info)
      : base(info["BBIQ Q Range"] as BBIQGainRangeParameter, info, m_superiors)
    {
      m_QRange = _externalObj as BBIQGainRangeParameter;
      m_IRange = info["BBIQ I Range"] as BBIQGainRangeParameter;
      m_QSameAsI = info["BBIQ Range QSameAsI"] as IOnOffParameter;

      m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
    }

    /// <summary>
    /// With QSameAsI Off, a direct Q edit is refused: an "auto is turned off" error naming "Q
    /// Range" is posted and Q is copied back from I. Otherwise the base runs and turns range auto
    /// Off.
    /// </summary>
    override public void FirstChange()
    {
			// An external command has changed the value of m_QSameAsI.
			if (m_QSameAsI.Value == OnOffValue.Off)
			{
				// The service can be null when the constructor found none; the error is then
				// skipped, but Q is still copied from I.
				if (m_messageService != null)
				{
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict,
						string.Format(ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.AutoIsTurnedOff), "Q Range"));
				}

				SetQSameAsI();
			}
			else
			{
				base.FirstChange();
			}
    }

    override public void Adjust()
    {
      if (m_QSameAsI.Value == OnOffValue.Off)
      {
        SetQSameAsI();
      }
    }

    private void SetQSameAsI()
    {
      if (m_QRange.Value != m_IRange.Value)
      {
        m_QRange.Value = m_IRange.Value;
      }
    }
  } // BbiqQRangeDepInfo

  public class BbiqActiveWindowDepInfo : DataObjDepInfo
  {
    public BbiqActiveWindowDepInfo(IDataDictionary info, string activeWindowName)
      : base(info[activeWindowName], info, new Type[0], null)
    {      
    }
  } // BbiqActiveWindowDepInfo


  /// <summary>
  /// Abort-and-restart that runs its base Adjust only while the input port is BBIQ, and otherwise
  /// ignores the change.
  /// </summary>
  public class BbiqAbortAndRestartDepInfo : GeneralAbortAndRestartDepInfo
  {
    public BbiqAbortAndRestartDepInfo(IMeasurement meas, Type[] superiors)
      : base(meas, superiors)
    {
    }

    override public void Adjust()
    {
      SignalInput inputPort = IoUtils.InputPortValue;
      if (inputPort == SignalInput.BBIQ)
      {
        base.Adjust();
      }
    }
  } // BbiqAbortAndRestartDepInfo


  /// <summary>
  /// BbiqRangeAutoValueCalculator acts as a base class for the IQBB auto gain range calculators.
  /// The intenton if having these value calculators is to separate the physical relationships 
  /// (class BbiqRangeAutoValueCalculator) from the KT connections (class BbiqRangeAutoDepInfo).
  /// </summary>
  public abstract class BbiqRangeAutoValueCalculator
  {
    /// <summary>
    /// Subclasses return the gain range chosen for the current settings.
    /// </summary>
    public abstract BbiqGainRange GetRangeAutoValue();
    protected IOnOffParameter m_RangeAuto;
    protected Type[] m_depInfoSuperiors;


    protected BbiqRangeAutoValueCalculator(IOnOffParameter rangeAuto, Type[] depInfoSuperiors)
    {
      m_RangeAuto = rangeAuto;
      // Every calculator starts with BbiqRefZDepInfo and BbiqSignalInputDepInfo, and the caller's
      // types are merged in after them.
      m_depInfoSuperiors = new Type[] { typeof(BbiqRefZDepInfo), typeof(BbiqSignalInputDepInfo) };
      AddDepInfoSuperiors(depInfoSuperiors);
    }

    /// <summary>
    /// Add the unique set of dependency superiors to the default values
    /// </summary>
    /// <param name="depInfoSuperiors">new set of superiors</param>
    protected void AddDepInfoSuperiors(Type[] depInfoSuperiors)
    {
      // The types are used as Hashtable keys to drop duplicates. For example, the defaults {RefZ,
      // SignalInput} plus {RefZ, X} give three types. The resulting order follows Hashtable
      // enumeration, not the order the types were given. Each call merges into the current list,
      // so calling it repeatedly accumulates types.
      Hashtable hashtble = new Hashtable();
      // first build the base list
      foreach (Type type in m_depInfoSuperiors)
      {
        hashtble.Add(type, type);
      }
      // then add the new types.
      // any duplicates will not get added.
      foreach (Type type in depInfoSuperiors)
      {
        if (!hashtble.Contains(type))
        {
          hashtble.Add(type, type);
        }
      }
      // Now convert back to and array.
      m_depInfoSuperiors = new Type[hashtble.Count];
      int i = 0;

      foreach (Type type in hashtble.Values)
      {
        m_depInfoSuperiors[i] = type;
        i++;
      }
    }


    /// <summary>
    /// Provide a handle to the "Depends on" Type list
    /// </summary>
    public Type[] DepInfoSuperiors
    {
      get { return m_depInfoSuperiors; }
    }

  }



  /// <summary>
  /// BbiqRangeAutoScaleCalculator calculates the range value based on the supplied reference 
  /// level as well as the vertical scale per division and its reference position.
  /// </summary>
  public class BbiqRangeAutoFromYScaleCalculator : BbiqRangeAutoValueCalculator
  {
    protected IAmplitudeParameter m_RefLevel;
    protected IEnumParameter m_RefPosition;
    protected IQuantityParameter m_ScalePerDiv;
    protected YRefPosition m_DefaultRefPosition;
    protected int m_NumOfDivs;

    /// <summary>
    /// Without a scale, the position is fixed at Top, so the range is based on the reference level
    /// alone.
    /// </summary>
    public BbiqRangeAutoFromYScaleCalculator(IOnOffParameter rangeAuto, IAmplitudeParameter refLevel, Type refLevelDepInfoType)
      : base(rangeAuto, new Type[] { refLevelDepInfoType })
    {
      m_RefLevel = refLevel;
      m_RefPosition = null;
      m_DefaultRefPosition = YRefPosition.Top;
      m_ScalePerDiv = null;
      m_NumOfDivs = 10;
    }

    /// <summary>
    /// Fixed Center position with a scale, so the reference level is treated as the screen centre.
    /// </summary>
    public BbiqRangeAutoFromYScaleCalculator(IOnOffParameter rangeAuto, IAmplitudeParameter refLevel, Type refLevelDepInfoType, IQuantityParameter scalePerDiv, Type scalePerDivDepInfoType, int numOfDivs)
      : base(rangeAuto, new Type[] { refLevelDepInfoType, scalePerDivDepInfoType })
    {
      m_RefLevel = refLevel;
      m_RefPosition = null;
      m_DefaultRefPosition = YRefPosition.Center;
      m_ScalePerDiv = scalePerDiv;
      m_NumOfDivs = numOfDivs;
    }

    /// <summary>
    /// The caller fixes the reference position; m_RefPosition stays null, so RefPosition always
    /// returns refPosition.
    /// </summary>
    public BbiqRangeAutoFromYScaleCalculator(IOnOffParameter rangeAuto, IAmplitudeParameter refLevel, Type refLevelDepInfoType, YRefPosition refPosition, IQuantityParameter scalePerDiv, Type scalePerDivDepInfoType, int numOfDivs)
      : base(rangeAuto, new Type[] { refLevelDepInfoType, scalePerDivDepInfoType })
    {
      m_RefLevel = refLevel;
      m_RefPosition = null;
      m_DefaultRefPosition = refPosition;
      m_ScalePerDiv = scalePerDiv;
      m_NumOfDivs = numOfDivs;
    }

    /// <summary>
    /// The position is read live from an enum parameter, and its DefaultValue is kept as the
    /// fallback.
    /// </summary>
    public BbiqRangeAutoFromYScaleCalculator(IOnOffParameter rangeAuto, IAmplitudeParameter refLevel, Type refLevelDepInfoType, IEnumParameter refPosition, Type refPosDepInfoType, IQuantityParameter scalePerDiv, Type scalePerDivDepInfoType, int numOfDivs)
      : base(rangeAuto, new Type[] { refLevelDepInfoType, refPosDepInfoType, scalePerDivDepInfoType })
    {
      m_RefLevel = refLevel;
      m_RefPosition = refPosition;
      m_DefaultRefPosition = GetYRefPositionFromEnum(m_RefPosition.DefaultValue);
      m_ScalePerDiv = scalePerDiv;
      m_NumOfDivs = numOfDivs;
    }


    public int NumOfDivs
    {
      get { return m_NumOfDivs; }
      set { m_NumOfDivs = value; }
    }

    /// <summary>
    /// Returns the fixed default when there is no position parameter, and otherwise converts the
    /// parameter's current value.
    /// </summary>
    protected virtual YRefPosition RefPosition
    {
      get
      {
        if (null == m_RefPosition)
        {
          return m_DefaultRefPosition;
        }
        else
        {
          return GetYRefPositionFromEnum(m_RefPosition.Value);
        }
      }
    }

    /// <summary>
    /// Spectrum and IQ have different enums with the same meanings, tate both
    /// </summary>
    protected virtual YRefPosition GetYRefPositionFromEnum(object refPosValue)
    {
      // Accepts YRefPosition directly and YRefPositionIQ by casting through int, which relies on
      // the two enums sharing numeric values. Any other enum is matched by member name against
      // Top, Center and Bottom. Anything else triggers an invalid-value assertion and yields Top.
      Type enumType = refPosValue.GetType();

      if (enumType == typeof(YRefPosition))
      {
        return (YRefPosition)refPosValue;
      }
      else if (enumType == typeof(YRefPositionIQ))
      {
        return (YRefPosition)(int)refPosValue;
      }
      else if (Enum.GetName(enumType, refPosValue).Equals(Enum.GetName(typeof(YRefPosition), YRefPosition.Top)))
      {
        return YRefPosition.Top;
      }
      else if (Enum.GetName(enumType, refPosValue).Equals(Enum.GetName(typeof(YRefPosition), YRefPosition.Center)))
      {
        return YRefPosition.Center;
      }
      else if (Enum.GetName(enumType, refPosValue).Equals(Enum.GetName(typeof(YRefPosition), YRefPosition.Bottom)))
      {
        return YRefPosition.Bottom;
      }
      else
      {
        AssertUtil.InvalidValue(refPosValue.ToString());
        return YRefPosition.Top; //Match with default value in data
      }
    }

    /// <summary>
    /// Finds the top (refLevel) and bottom (baseLevel) of the displayed span, then maps to a range
    /// according to the amplitude unit.
    /// </summary>
    public override BbiqGainRange GetRangeAutoValue()
    {
      double refLevel = 0;
      double baseLevel = 0;

      YRefPosition refPosition = RefPosition;
      switch (refPosition)
      {
        // Top: for example, ref 0, 10 divisions and 10 per division give base 0 − 100 = −100.
        case YRefPosition.Top:
          refLevel = m_RefLevel.Value;

          if (null == m_ScalePerDiv)
          {
            baseLevel = refLevel;
          }
          else
          {
            baseLevel = refLevel - m_NumOfDivs * m_ScalePerDiv.Value;
          }
          break;

        // Center needs m_ScalePerDiv set; every constructor that can produce Center takes a
        // scalePerDiv argument. For example, centre −20, 10 divisions and 5 per division give a
        // half span of 25, so top 5 and bottom −45.
        case YRefPosition.Center:
          double centerLevel = m_RefLevel.Value;
          double scaleToCenter = m_NumOfDivs * m_ScalePerDiv.Value / 2.0;

          refLevel = centerLevel + scaleToCenter;
          baseLevel = centerLevel - scaleToCenter;
          break;

        // Bottom: the reference level is the bottom edge, and the top is found by adding the full
        // span.
        case YRefPosition.Bottom:
          baseLevel = m_RefLevel.Value;

          if (null == m_ScalePerDiv)
          {
            refLevel = baseLevel;
          }
          else
          {
            refLevel = baseLevel + m_NumOfDivs * m_ScalePerDiv.Value;
          }
          break;
      }

      // The larger magnitude of the two edges; in the Top example, max(0, 100) = 100. Only the
      // Volt and Ampere cases use it, while the other cases convert refLevel.
      double absAmpl = Math.Max(Math.Abs(refLevel), Math.Abs(baseLevel));
      double watt = 0;

      // Uses the parameter's selectable amplitude unit when it has one, and otherwise its internal
      // unit.
      AntennaAmplitudeUnit amplUnit = m_RefLevel.AmplitudeUnit == null ? m_RefLevel.InternalUnit : m_RefLevel.AmplitudeUnit.Value;
      switch (amplUnit)
      {
        case AntennaAmplitudeUnit.Volt:
          // Volt values map straight through the volt-based range table.
          return BBIQGainRangeVoltParameter.ToIQGainRange(absAmpl);

        case AntennaAmplitudeUnit.Ampere:
          // Non-dBm units are converted to dBm, using BbiqReferenceZ as the impedance where the
          // conversion needs one, before the dBm mapping.
          return BBIQGainRangeDBmParameter.ToIQGainRange(Keysight.Ccl.Api.UnitConversions.ConvertAmplitudeAndPower.AmpereToDbm(absAmpl, BBIQGainRangeDBmParameter.BbiqReferenceZ.Value));

        case AntennaAmplitudeUnit.Dbmv:
          // Converts the dBmV level to volts, e.g. a reference level of 60 gives 10^3 / 1000 = 1,
          // and that value goes to the volt-based range mapping.
          watt = Math.Pow(10, refLevel / 20.0) / 1000.0;
          return BBIQGainRangeVoltParameter.ToIQGainRange(watt);

        case AntennaAmplitudeUnit.Dbma:
          return BBIQGainRangeDBmParameter.ToIQGainRange(Keysight.Ccl.Api.UnitConversions.ConvertAmplitudeAndPower.DbmaToDbm(refLevel, BBIQGainRangeDBmParameter.BbiqReferenceZ.Value));

        case AntennaAmplitudeUnit.Watt:
          return BBIQGainRangeDBmParameter.ToIQGainRange(Keysight.Ccl.Api.UnitConversions.ConvertAmplitudeAndPower.WattToDbm(refLevel));

        case AntennaAmplitudeUnit.Dbpw:
          return BBIQGainRangeDBmParameter.ToIQGainRange(Keysight.Ccl.Api.UnitConversions.ConvertAmplitudeAndPower.DbpwToDbm(refLevel));

        case AntennaAmplitudeUnit.Dbua:
          return BBIQGainRangeDBmParameter.ToIQGainRange(Keysight.Ccl.Api.UnitConversions.ConvertAmplitudeAndPower.DbuaToDbm(refLevel, BBIQGainRangeDBmParameter.BbiqReferenceZ.Value));

        case AntennaAmplitudeUnit.Dbm:
          return BBIQGainRangeDBmParameter.ToIQGainRange(refLevel);
      }

      // Units not listed above fall through to a value of 0.
      return 0;
    }

  }

  /// <summary>
  /// BbiqRangeAutoMultWindowCalculator calculates the range value based on the active window 
  /// </summary>
  public class BbiqRangeAutoMultWindowCalculator : BbiqRangeAutoValueCalculator
  {
    protected IEnumParameter m_ActiveWindow;
    protected Hashtable m_WindowCalculatorTable;
    protected BbiqRangeAutoValueCalculator[] m_WindowCalculators;

    /// <summary>
    /// windowKey[i] maps to windowCalculators[i], so windowCalculators needs at least
    /// windowKey.Length entries, and a repeated key makes Hashtable.Add throw. Each window
    /// calculator's superiors are merged with the active-window DepInfo type, so the auto-range
    /// node depends on all of them.
    /// </summary>
    public BbiqRangeAutoMultWindowCalculator(IOnOffParameter rangeAuto, IEnumParameter activeWindow, Type activeWindowDepInfo,
      object[] windowKey, BbiqRangeAutoValueCalculator[] windowCalculators)
      : base(rangeAuto, new Type[] { activeWindowDepInfo })

    {
      m_ActiveWindow = activeWindow;
      m_WindowCalculators = windowCalculators;
      m_WindowCalculatorTable = new Hashtable();
      int i = 0;

      for (i = 0; i < windowKey.Length; i++)
      {
        m_WindowCalculatorTable.Add(windowKey[i], windowCalculators[i]);
      }

      for (i = 0; i < windowKey.Length; i++)
      {
        AddDepInfoSuperiors(windowCalculators[i].DepInfoSuperiors);
      }
    }

    public override BbiqGainRange GetRangeAutoValue()
    {
      // We don't have to check if we have a window calculator.
      // because there will be a default.
      BbiqRangeAutoValueCalculator windowCalculator = m_WindowCalculators[0];
      // For example, with keys {A, B} and active window C, the first calculator is used. This
      // requires windowCalculators to be non-empty.
      if (m_WindowCalculatorTable.Contains(m_ActiveWindow.Value))
      {
        windowCalculator = m_WindowCalculatorTable[m_ActiveWindow.Value] as BbiqRangeAutoValueCalculator;
      }

      return windowCalculator.GetRangeAutoValue();
    }
  }

  public partial class CenterFreqDepInfo : DataObjDepInfo
  {
    /// <summary>
    /// By default the centre frequency ranks below SpanDepInfo.
    /// </summary>
    public CenterFreqDepInfo(IDataDictionary dic)
      : this(dic, new Type[] { typeof(SpanDepInfo) })
    {
    }

    public CenterFreqDepInfo(IDataDictionary dic, Type[] superiors)
      : base(dic["Center Frequency"], dic, superiors, null)
    {
    }

    public override void Adjust()
    {
      // The centre-frequency-only form (CenterFreqDepInfo.cs) has no dictionary and adjusts nothing.
      if (_data != null) FreqAdjUtilities.AdjustCenterFreq(_data);
    }
  }

  /// <summary>
  /// Wraps the centre frequency parameter alone, with no dictionary, no superiors and no Adjust
  /// override.
  /// </summary>
  public class CenterFreqParentOnlyDepInfo : DataObjDepInfo
  {
    public CenterFreqParentOnlyDepInfo(IDataDictionary dic)
      : base(
        dic.SafeGet<IFrequencyParameter>("Center Frequency"))
    {
    }
  }
} // BriroDor.Measurements
