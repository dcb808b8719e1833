/*
 * Works out how far to set the mechanical and electrical input attenuators so that the coming
 * measurement neither clips the ADC nor sits needlessly close to the noise floor. GeneralSetup
 * fills the instance fields from the measurement mode. Operate then refreshes the mixer and clip
 * levels, runs an IQ or swept reference capture through the acquisition engine and reduces it to
 * peak and average power. It reads the fixed RF loss and passes the result to one of four
 * calculation routines, chosen by capture status and power-search mode. Each routine turns excess
 * power into a whole-dB attenuation request and splits it over the hardware attenuators with the
 * AdjustAtten helpers. It also estimates the largest power measurable at that setting with
 * ChanAttenToMaxPower. The static constructor reads platform limits once per process, and Operate
 * and ReleaseResources need an instance built with an acquisition engine.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;

using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;
using BriroDor.Utils;

using Keysight.SA.Data;

using AcquisitionDataType = BriroDor.Measurements.MeasurementOperation.AcquisitionDataType;
using Agilent.SAPhysics.SweptBuckets;

namespace BriroDor.Measurements.MeasurementOperation
{
  /// <summary>
  /// The engine for executing the proper type of capture and computing the attenuation 
  /// values necessary for Measurement Auto-Atten to work properly during acquistion.
  /// </summary>
  public class AutoAttenuator
  {
    /// <summary>
    /// Filled by the static constructor from the platform entry "MaxMechAttenuation"; stays 0 when
    /// no system data service is registered.
    /// </summary>
    public static readonly double MAX_M_ATTEN_VALUE;      // Max RF ATTEN[db]
    public const double MIN_M_ATTEN_VALUE = 0;            // Min RF ATTEN[dB]
    /// <summary>
    /// Mechanical setting used beside the electrical attenuator in the "both" reference capture.
    /// The same 10 dB also serves as the IF-gain-high clip offset in AdcClipLevel, as GAINBW in
    /// BestInputPowerLevel, and as the lower threshold and normal step in
    /// AdjustAttenValueToHwConfig.
    /// </summary>
    public const double REF_M_ATTEN_VALUE_W_EATT = 10;    // Reference RF ATTEN to test E-Atten[db]
    /// <summary>
    /// Floor applied by AdjustMechAttenOnly: any mechanical-only result of 6 dB or less becomes 6
    /// dB.
    /// </summary>
    public const double REF_M_ATTEN_VALUE_WO_EATT = 6;    // Reference RF ATTEN to test E-Atten[db]

    /// <summary>
    /// Filled from "MaxElecAttenuation". It is the electrical setting for reference captures and
    /// overload retries, and the base request in CalcAutoAttenOverload on dual-attenuator hardware.
    /// </summary>
    public static readonly double MAX_E_ATTEN_VALUE;      // Max IF ATTEN[dB]
    public const double MIN_E_ATTEN_VALUE = 0;            // Min IF ATTEN[dB]

    /// <summary>
    /// Mechanical setting for the overload retry with both attenuators, and the coarse step
    /// AdjustBothMechAndElecAtten uses once the request exceeds 34 dB.
    /// </summary>
    public const double LIMIT_M_ATTEN_VALUE = 30;         // Max usable RF ATTEN[dB]
    /// <summary>
    /// Upper clamp in AdjustMechAttenOnly, and the mechanical setting for the overload retry when
    /// only the mechanical attenuator is used.
    /// </summary>
    public const double LIMIT_M_ATTEN_ONLY_VALUE = 40;    // Max usable RF ATTEN[dB]

    /// <summary>
    /// Bounds used by ChanAttenToMaxPower to clamp the total attenuation before converting it to a
    /// maximum power.
    /// </summary>
    public static readonly double MAX_TOTAL_ATTEN_VALUE;  // Max Atten[dB]
    public static readonly double MIN_TOTAL_ATTEN_VALUE;  // Min Atten[dB]

    /// <summary>
    /// Written to the IQ setup together with PreFilterEnable.Disable.
    /// </summary>
    public const double DEFAULT_PREFILTER_BW = 7.00E+06;  // default prefilter BW for no-LOSpan-coupling operation
    
    /// <summary>
    /// Stored as both peak and average power when a capture fails, so later arithmetic works on
    /// -999 rather than on real data.
    /// </summary>
    public const double INVALID_POWER_VALUE = -999.0;     // Invalid Power value

    // Error Numbers
    public const int NO_ERROR_AND_WARNING = 0;
    /// <summary>
    /// Operate branches on these status values: 0 runs the normal calculation, 1011 the overload
    /// path, and anything else (here only -999) the capture-failed path.
    /// </summary>
    public const int ERROR_DATA_CAPTURE_FAILED = -999;

    // MAC Error Numbers (defined in MAXA)
    public const int ERROR_INDEX_HW_ADC_OVERLOAD = 1011;
    /// <summary>
    /// Either code in the engine's ErrorsAndWarnings table marks the capture as IF-overloaded; the
    /// warning code is folded into the same overload handling.
    /// </summary>
    public const int WARNING_INDEX_HW_ADC_OVERLOAD = 1084;

    // Mixer Level Setup
    public const double MIXERLEVEL = -10.0;      // Mixer Level[dBm]
    /// <summary>
    /// Used for the mixer level and both ADC clip levels when a wide IF path is present and InfoBw
    /// exceeds the border in GetInputMixerLevel.
    /// </summary>
    public const double MIXERLEVEL_WIDEDIF = 0.0;

    // ADC Clipping Level
    public const double ADC_Clipping_Dither_dBm = -10.0;
    /// <summary>
    /// Public clip constants; the calculations here read the clip level from the instance fields
    /// set by GetInputMixerLevel.
    /// </summary>
    public const double ADC_Clipping_Dither_dBm_WIDEDIF = 0.0;

    // ADC Clipping Level for Dither OFF
    private double m_ADC_Clipping_DitherOff_dBm = -10.0;

    // ADC Clipping Level for Dither ON
    private double m_ADC_Clipping_DitherOn_dBm = -10.0;
    
    // IData
    private IDataDictionary m_data;
    // IMacSyncEngine
    private IMacSyncEngine m_acqEngine;
    
    // Acquisition Data Type
    private AcquisitionDataType m_acquisitionDataType;
    
    // Power Search Mode
    private PowerSearchModeType m_powerSearchMode;
    // Atten Range Type
    private AttenRangeType m_attenRangeType = AttenRangeType.TOI;
    // Peak To Mean
    private PeakToMeanType m_peakToMeanMode;
    // center frequency
    private double m_centFreq;
    // IF BW
    private double m_ifbw;
    // IF Type Auto
    private IFAutomationType m_ifTypeAuto;
    // IQ Acq Time
    private double m_iqAcqTime;
    // Sweep time
    private double m_sweepTime = 0.01;
    // span
    private double m_span;
    // RBW
    private double m_rbw;
    // VBW
    private double m_vbw = 1E+06;
    // Mixer Input Level Setup
    private double m_mixerInputLevel = MIXERLEVEL;
    // MW Path Selection Scheme
    private IFPathSelectionScheme m_IFPathSelectionScheme = IFPathSelectionScheme.NormalWBDIF;
    // Detector Mode
    private DetectorMode m_detectorMode;
    // IF Gain High
    private bool m_ifGainHigh;
    // IF Gain Offset
    private double m_ifGainOffset;
    // Info BW
    private double m_infoBw;
    // Platform Database
    private Hashtable m_platformDatabase;

    // Internal Premap
    private IBooleanParameter m_internalPreamp;
    // Internal Preamp Band
    private IEnumParameter m_internalPreampBand;
    // Internal Preamp Low Band Gain
    private double m_internalPreampLowBandGain;
    // Internal Preamp Full Range Gain
    private double m_internalPreampFullRangeGain;

    // MAtten initial value
    private double m_mAttenInitValue;
    // Current RF Attnuation
    private double m_mAttenCurrValue;
    // Current IF Attnuation
    private double m_eAttenCurrValue;
    // Atten Combination
    private AttenCombinationType m_attenCombination;
    // External Atten
    private double m_extAttenValue;
    // Amplitude Adjustment
    private double m_amplitudeAdjustment;
    // RF-Attenuation step size
    private IRelativeAmplitudeParameter m_mAttenStep;
    /// Is Dither ON
    private bool m_isDitherOn;

    /// Peak to Mean[dB]
    private double m_peakToMeanRatio;

    /// is Partial Calc
    private bool m_isPartialCalc;
    /// calc Time Offset[s]
    private double m_calcTimeOffset;
    /// calc Time Interval
    private double m_calcTimeInterval;
    /// is IF Overload
    private bool m_isIfOverload;   
    /// VideoBandWiidth
    private int m_VideoDecimation = 1;
    /// fixedAtten
    private double m_fixedAtten;
    /// single attenuator
    private static bool m_singleAtten;
    #region Properties
    /// <summary>
    /// AcqDataType
    /// </summary>
    public AcquisitionDataType AcqDataType
    {
      get { return m_acquisitionDataType; }
      set { m_acquisitionDataType = value; }
    }
    /// <summary>
    /// PowerSearchMode
    /// </summary>
    public PowerSearchModeType PowerSearchMode
    {
      get { return m_powerSearchMode; }
      set { m_powerSearchMode = value; }
    }
    /// <summary>
    /// RangeType
    /// </summary>
    public AttenRangeType RangeType
    {
      // Starts as TOI. The IQ branch of GeneralSetup's default case does not assign it, so it
      // keeps any earlier value there.
      get { return m_attenRangeType; }
      set { m_attenRangeType = value; }
    }
    /// <summary>
    /// PeakToMeanMode
    /// </summary>
    public PeakToMeanType PeakToMeanMode
    {
      get { return m_peakToMeanMode; }
      set { m_peakToMeanMode = value; }
    }
    /// <summary>
    /// CentFreq[Hz]
    /// </summary>
    public double CentFreq
    {
      get { return m_centFreq; }
      set { m_centFreq = value; }
    }
    /// <summary>
    /// IFBW[Hz]
    /// </summary>
    public double IfBw
    {
      get { return m_ifbw; }
      set { m_ifbw = value; }
    }
    /// <summary>
    /// IFTypeAuto
    /// </summary>
    public IFAutomationType IfTypeAuto
    {
      get { return m_ifTypeAuto; }
      set { m_ifTypeAuto = value; }
    }
    /// <summary>
    /// IqAcqTime
    /// </summary>
    public double IqAcqTime
    {
      get { return m_iqAcqTime; }
      set { m_iqAcqTime = value; }
    }
    /// <summary>
    /// SweepTime[s]
    /// </summary>
    public double SweepTime
    {
      // Defaults to 0.01 s; each swept branch of GeneralSetup overwrites it before the capture
      // uses it.
      get { return m_sweepTime; }
      set { m_sweepTime = value; }
    }
    /// <summary>
    /// Span[Hz]
    /// </summary>
    public double Span
    {
      get { return m_span; }
      set { m_span = value; }
    }
    /// <summary>
    /// RBW
    /// </summary>
    public double Rbw
    {
      get { return m_rbw; }
      set { m_rbw = value; }
    }
    /// <summary>
    /// VBW[Hz]
    /// </summary>
    public double Vbw
    {
      // Defaults to 1 MHz; each swept branch except GMSK and EDGE sets 50 MHz.
      get { return m_vbw; }
      set { m_vbw = value; }
    }
    /// <summary>
    /// Mixer Input Level
    /// </summary>
    public double MixerInputLevel
    {
      // GetInputMixerLevel, which Operate calls first, rewrites this field to MIXERLEVEL or
      // MIXERLEVEL_WIDEDIF. Peak mode with the TOI range therefore compares against that value,
      // not one assigned earlier.
      get { return m_mixerInputLevel; }
      set { m_mixerInputLevel = value; }
    }
    /// <summary>
    /// DetectorMode
    /// </summary>
    public DetectorMode DetectorMode
    {
      get { return m_detectorMode; }
      set { m_detectorMode = value; }
    }
    /// <summary>
    /// IfGainHigh
    /// </summary>
    public bool IfGainHigh
    {
      get { return m_ifGainHigh; }
      set { m_ifGainHigh = value; }
    }
    /// <summary>
    /// IfGainOffset
    /// </summary>
    public double IfGainOffset
    {
      get { return m_ifGainOffset; }
      set { m_ifGainOffset = value; }
    }
    /// <summary>
    /// MAttenInitValue
    /// </summary>
    public double MAttenInitValue
    {
      // Mechanical setting for electrical-only and mechanical-only reference captures.
      // AdjustElecAttenOnly also uses it, truncated to whole dB, as the fixed mechanical part.
      get { return m_mAttenInitValue; }
      set { m_mAttenInitValue = value; }
    }
    /// <summary>
    /// AttenCombination
    /// </summary>
    public AttenCombinationType AttenCombination
    {
      get { return m_attenCombination; }
      set 
      {
        // On single-attenuator platforms any requested combination is replaced by
        // MechanicalAttenOnly, so no path later drives the electrical attenuator above 0 from this
        // value.
        if (m_singleAtten)
        {
          m_attenCombination = AttenCombinationType.MechanicalAttenOnly;
        }
        else
        {
          m_attenCombination = value;
        }
        
      }
    }
    /// <summary>
    /// Dither On
    /// </summary>
    public bool IsDitherOn
    {
      get { return m_isDitherOn; }
      set { m_isDitherOn = value; }
    }
    /// <summary>
    /// PeakToMeanRatio[dB]
    /// </summary>
    public double PeakToMeanRatio
    {
      // Used three ways: in peak-and-average mode average is taken as peak minus this ratio;
      // BestInputPowerLevel uses it when the mode is not Measured; ChanAttenToMaxPower subtracts
      // it from the reported maximum power.
      get { return m_peakToMeanRatio; }
      set { m_peakToMeanRatio = value; }
    }
    /// <summary>
    /// ExtAttenValue[dB]
    /// </summary>
    public double ExtAttenValue
    {
      // Added unchanged to every maximum-power result in ChanAttenToMaxPower.
      get { return m_extAttenValue; }
      set { m_extAttenValue = value; }
    }
    /// <summary>
    /// AmplitudeAdjustment[dB]
    /// </summary>
    public double AmplitudeAdjustment
    {
      // Subtracted from the peak and average powers placed in each result, so reported powers are
      // relative to the adjusted reference.
      get { return m_amplitudeAdjustment; }
      set { m_amplitudeAdjustment = value; }
    }
    /// <summary>
    /// is Partial Calc
    /// </summary>
    public bool IsPartialCalc
    {
      // Only the IQ path honours this. When true, statistics cover the
      // CalcTimeOffset/CalcTimeInterval window, not every acquired point.
      get { return m_isPartialCalc; }
      set { m_isPartialCalc = value; }
    }
    /// <summary>
    /// calc Time Offset[s]
    /// </summary>
    public double CalcTimeOffset
    {
      // Seconds from the start of the IQ record; DetectPeakAvg converts it to a sample index with
      // the engine's SampleInterval.
      get { return m_calcTimeOffset; }
      set { m_calcTimeOffset = value; }
    }
    /// <summary>
    /// calc Time Interval
    /// </summary>
    public double CalcTimeInterval
    {
      // Window length in seconds, converted to a sample count the same way as the offset.
      get { return m_calcTimeInterval; }
      set { m_calcTimeInterval = value; }
    }
    /// <summary>
    /// is IF Overload
    /// </summary>
    public bool IsIfOverload
    {
      // Read-only: set by the capture routines after scanning the engine's error table, and still
      // true after the single retry only if that retry also overloaded.
      get { return m_isIfOverload; }
    }
    /// <summary>
    /// VideoBandWiidth
    /// </summary>
    public int VideoDecimation
    {
      // Passed unchanged to the IQ acquisition as VideoDecimation; the swept setup does not use
      // it.
      get { return m_VideoDecimation; }
      set { m_VideoDecimation = value; }
    }

    /// <summary>
    /// InfoBW
    /// </summary>
    public double InfoBw
    {
      // Sets the noise-bandwidth term in BestInputPowerLevel and is compared with the wide-IF
      // border in GetInputMixerLevel.
      get { return m_infoBw; }
      set { m_infoBw = value; }
    }

    /// <summary>
    /// IFPathSelectionScheme
    /// </summary>
    public IFPathSelectionScheme IFPathSelectionScheme
    {
      // Picks the InfoBw border in GetInputMixerLevel: NormalWBDIF uses 25e6 Hz, any other scheme
      // 50e6 Hz.
      get { return m_IFPathSelectionScheme; }
      set { m_IFPathSelectionScheme = value; }
    }
    #endregion Properties
    /// <summary>
    /// Atten and MaxPower Structure
    /// </summary>
    public struct PeakAvgAndAttenResult
    {
      /// <summary>
      /// Carries one capture's peak and average power, the attenuator values read back from the
      /// engine after that capture, and the status from GetErrorNumber.
      /// </summary>
      private double m_peakPower;  // MS Peak Power[dBm]
      private double m_avgPower;   // MS Avg Power[dBm]
      private double m_mAttenValue; // measured RF Attenuator[dB]
      private double m_eAttenValue; // measured IF Attenuator[dB]
      private int m_resultStatus;   // result status

      /// <summary>
      /// PeakPower
      /// </summary>
      public double PeakPower
      {
        get { return m_peakPower; }
        set { m_peakPower = value; }
      }

      /// <summary>
      /// Avg Power
      /// </summary>
      public double AvgPower
      {
        get { return m_avgPower; }
        set { m_avgPower = value; }
      }

      /// <summary>
      /// MAttenValue[dB]
      /// </summary>
      public double MAttenValue
      {
        get { return m_mAttenValue; }
        set { m_mAttenValue = value; }
      }

      /// <summary>
      /// EAttenValue[dB]
      /// </summary>
      public double EAttenValue
      {
        get { return m_eAttenValue; }
        set { m_eAttenValue = value; }
      }

      /// <summary>
      /// ResultStatus[dB]
      /// </summary>
      public int ResultStatus
      {
        get { return m_resultStatus; }
        set { m_resultStatus = value; }
      }

      /// <summary>
      /// Peak & Avg Power and Mech/Elec ATTEN measured Constructor
      /// </summary>
      /// <param name="peakPower"></param>
      /// <param name="avgPower"></param>
      /// <param name="mAttenValue"></param>
      /// <param name="eAttenValue"></param>
      /// <param name="resultStatus"></param>
      public PeakAvgAndAttenResult(double peakPower, double avgPower, double mAttenValue, double eAttenValue, int resultStatus)
      {
        m_peakPower = peakPower;
        m_avgPower = avgPower;
        m_mAttenValue = mAttenValue;
        m_eAttenValue = eAttenValue;
        m_resultStatus = resultStatus;
      }
    }

    /// <summary>
    /// Atten and MaxPowerValue Structure
    /// </summary>
    public struct AttenAndMaxPowerValueResult
    {
      /// <summary>
      /// Result of one Operate call: the chosen attenuator split, the reported powers and the
      /// estimated maximum measurable power.
      /// </summary>
      private double m_mAttenValue;    // calculated RF Attenion[dB]
      private double m_eAttenValue;    // calculated IF Attenion[dB]
      private double m_peakPower;      // MS Peak Power[dBm]
      private double m_avgPower;       // MS Avg Power[dBm]
      private double m_maxPowerValue;  // expected MAX Power Measured Result[dBm]
      private int m_resultStatus;      // result status


      /// <summary>
      /// MAttenValue[dB]
      /// </summary>
      public double MAttenValue
      {
        get { return m_mAttenValue; }
        set { m_mAttenValue = value; }
      }

      /// <summary>
      /// EAttenValue[dB]
      /// </summary>
      public double EAttenValue
      {
        get { return m_eAttenValue; }
        set { m_eAttenValue = value; }
      }

      /// <summary>
      /// MaxPowerValue[dBm]
      /// </summary>
      public double MaxPowerValue
      {
        get { return m_maxPowerValue; }
        set { m_maxPowerValue = value; }
      }

      /// <summary>
      /// PeakPower
      /// </summary>
      public double PeakPower
      {
        get { return m_peakPower; }
        set { m_peakPower = value; }
      }

      /// <summary>
      /// AvgPower
      /// </summary>
      public double AvgPower
      {
        get { return m_avgPower; }
        set { m_avgPower = value; }
      }

      /// <summary>
      /// ResultStatus
      /// </summary>
      public int ResultStatus
      {
        get { return m_resultStatus; }
        set { m_resultStatus = value; }
      }

      /// <summary>
      /// MAttenValue, EattenValue, MaxPowerValue, resultStatus Constructor
      /// </summary>
      /// <param name="mAttenValue"></param>
      /// <param name="eAttenValue"></param>
      /// <param name="maxPowerValue"></param>
      /// <param name="resultStatus"></param>
      public AttenAndMaxPowerValueResult(double mAttenValue, double eAttenValue, double avgPower, double peakPower, double maxPowerValue, int resultStatus)
      {
        // Argument order is mechanical, electrical, average, peak, maximum, status; average comes
        // before peak, unlike PeakAvgAndAttenResult.
        m_mAttenValue = mAttenValue;
        m_eAttenValue = eAttenValue;
        m_avgPower = avgPower;
        m_peakPower = peakPower;
        m_maxPowerValue = maxPowerValue;
        m_resultStatus = resultStatus;
      }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="data"></param>
    public AutoAttenuator(IDataDictionary data)
    {
      // This constructor leaves m_acqEngine unset, while Operate and ReleaseResources dereference
      // it.
      m_data = data;
      // BindData must come first because InitializeData reads the platform table BindData stores.
      BindData();
      InitializeData();
    }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="theAcqEngine"></param>
    /// <param name="data"></param>
    public AutoAttenuator(IMacSyncEngine theAcqEngine, IDataDictionary data)
    {
      m_acqEngine = theAcqEngine;
      m_data = data;
      BindData();
      InitializeData();
    }

    /// <summary>
    /// Caches the platform table and three parameter objects; the parameters are kept as live
    /// objects, so later reads of their Value see current settings.
    /// </summary>
    protected virtual void BindData()
    {
      m_platformDatabase = (Hashtable)m_data["PlatformDatabase"];
      m_mAttenStep = m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
      m_internalPreamp = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
      m_internalPreampBand = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");
    }

    protected virtual void InitializeData()
    {
      // The unboxing casts need both gains stored as doubles in the platform table.
      m_internalPreampLowBandGain = (double)m_platformDatabase["PreampLowBandGainDb"];
      m_internalPreampFullRangeGain = (double)m_platformDatabase["PreampHighBandGainDb"];
      // Each new instance starts on the normal wide-band IF scheme whatever was set before
      // construction.
      m_IFPathSelectionScheme = IFPathSelectionScheme.NormalWBDIF;
    }

    /// static constructor
    /// <summary>
    /// Initialize Attenuator Information
    /// </summary>
    static AutoAttenuator()
    {
      // Runs once per process. Without the service every limit stays 0 and m_singleAtten stays
      // false, which also makes MAX_TOTAL_ATTEN_VALUE 0.
      ISystemDataService systemData = InstrumentServiceProvider.GetService<ISystemDataService>();
      if (systemData != null)
      {
        var platformDatabase = systemData.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
        MAX_M_ATTEN_VALUE = (double)platformDatabase.SafeGet<double>("MaxMechAttenuation");
        MAX_E_ATTEN_VALUE = (double)platformDatabase.SafeGet<double>("MaxElecAttenuation");

        m_singleAtten = platformDatabase.SafeGet<bool>("SingleAttenuator");
        
        if (m_singleAtten)
        {
          // With one attenuator only the mechanical range counts toward the total; otherwise both
          // maxima are summed.
          MAX_TOTAL_ATTEN_VALUE = MAX_M_ATTEN_VALUE; // 50 dB
          MIN_TOTAL_ATTEN_VALUE = 0.0;               // 0   dB
        }
        else
        {
          MAX_TOTAL_ATTEN_VALUE = MAX_M_ATTEN_VALUE + MAX_E_ATTEN_VALUE;    // 70 dB
          MIN_TOTAL_ATTEN_VALUE = 0.00;                                     // 0  dB
        }
      }
    }

    #region Public Methods
    /// <summary>
    /// General Setup
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="centerFrequency"></param>
    /// <param name="mechAtten"></param>
    /// <param name="peakToMeanRatio"></param>
    /// <param name="ifGainHigh"></param>
    /// <param name="extGain"></param>
    /// <param name="infoBw"></param>
    public virtual void GeneralSetup(MeasMode mode, double centerFrequency, double mechAtten, double peakToMeanRatio, bool ifGainHigh, double extGain, double infoBw)
    {
      // The attenuator combination comes from four live parameters through AttenParamFactory
      // before any mode-specific settings are applied.
      IBooleanParameter elecAttenAvailable = m_data.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
      IBooleanParameter electricalAttenState = m_data.SafeGet<IBooleanParameter>("Electrical Atten State");
      IBooleanParameter enforceAutoAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
      IEnumParameter reattenPowerLimit = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
      AttenCombinationType tempAttenCombinationType = AttenParamFactory.GetAttenCombinationType(
        elecAttenAvailable.Value, electricalAttenState.Value, enforceAutoAtten.Value, (PreAdjustAttenMethod)reattenPowerLimit.Value);

      // These arguments are applied first so individual modes can override them: GMSK and EDGE
      // replace PeakToMeanRatio, and MSR replaces CentFreq.
      CentFreq = centerFrequency;
      MAttenInitValue = mechAtten;
      PeakToMeanRatio = peakToMeanRatio;
      AmplitudeAdjustment = extGain;
      IfGainHigh = ifGainHigh;

      // Setup Parameters of Atten-Auto according to the different mode.
      switch (mode)
      {
        // Case mode is IQ capture type
        case MeasMode.GMSK:
          // GMSK: a zero-span swept capture with an 8 MHz RBW, peak-and-average search against the
          // ADC clip level, and a fixed user-entered peak-to-mean ratio of 0.1 dB.
          AcqDataType = AcquisitionDataType.SweptBuckets;          
          PowerSearchMode = PowerSearchModeType.modePeakAVG;
          RangeType = AttenRangeType.ADCClip;
          SweepTime = 0.004615384615384616;
          Rbw = 8000000;
          Span = 0.0;
          DetectorMode = DetectorMode.Normal;
          InfoBw = 106000;
          // Goes through the property so the single-attenuator override in its setter applies.
          AttenCombination = tempAttenCombinationType;
          IsDitherOn = false;
          IsPartialCalc = false;
          // UserEntry makes BestInputPowerLevel use the fixed ratio, not the measured
          // peak-minus-average.
          PeakToMeanMode = PeakToMeanType.UserEntry;
          PeakToMeanRatio = 0.1;
        
          break;
        case MeasMode.EDGE:
		      // EDGE matches GMSK except for a 3.5 dB peak-to-mean ratio, so more headroom is kept
		      // under the clip level.
		      AcqDataType = AcquisitionDataType.SweptBuckets;          
          PowerSearchMode = PowerSearchModeType.modePeakAVG;
          RangeType = AttenRangeType.ADCClip;
          SweepTime = 0.004615384615384616;
          Rbw = 8000000;
          Span = 0.0;
          DetectorMode = DetectorMode.Normal;
          InfoBw = 106000;
          AttenCombination = tempAttenCombinationType;
          IsDitherOn = false;
          IsPartialCalc = false;
          PeakToMeanMode = PeakToMeanType.UserEntry;
          PeakToMeanRatio = 3.5;
          break;
        
        // Case mode is Sweep capture type
        case MeasMode.MSR:
          // MSR reads center frequency and span from shared carrier info, replacing the argument.
          // It searches for peak power against the TOI range with a -12 dBm mixer level.
          CentFreq = Measurements.Msr.MsrEntireCarrierInfo.ChpCenterFrequency;
          Span = Measurements.Msr.MsrEntireCarrierInfo.ChpSpan;
          AcqDataType = AcquisitionDataType.SweptBuckets;          
          Rbw = 8000000;
          Vbw = 50000000;
          SweepTime = 0.025;
          DetectorMode = DetectorMode.Normal;
          AttenCombination = tempAttenCombinationType;
          IsDitherOn = false;
          ExtAttenValue = 0.0;
          IsPartialCalc = false;
          PowerSearchMode = PowerSearchModeType.modePEAK;
          RangeType = AttenRangeType.TOI;
          MixerInputLevel = -12.0;
          break;
        case MeasMode.FDDLTEADV:
        case MeasMode.TDDLTEADV:
          // LTE-Advanced keeps the centerFrequency argument and takes only the span from the
          // carrier info; its peak is checked against the ADC clip level.
          Span = Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.ChpSpan;
          AcqDataType = AcquisitionDataType.SweptBuckets;
          Rbw = 8000000;
          Vbw = 50000000;
          SweepTime = 0.025;
          DetectorMode = DetectorMode.Normal;

          AttenCombination = tempAttenCombinationType;

          IsDitherOn = false;
          ExtAttenValue = 0.0;
          IsPartialCalc = false;
          PowerSearchMode = PowerSearchModeType.modePEAK;
          RangeType = AttenRangeType.ADCClip;
          break;
        case MeasMode.NR5G:
          // NR5G reads its span from the data dictionary's EntireCarrierInfo instead of a shared
          // static.
          var entireCarrierInfo = m_data.SafeGet<EntireCarrierInfo>("EntireCarrierInfo");
          Span = entireCarrierInfo.ChpSpan;
          AcqDataType = AcquisitionDataType.SweptBuckets;
          Rbw = 8000000;
          Vbw = 50000000;
          SweepTime = 0.025;
          DetectorMode = DetectorMode.Normal;

          AttenCombination = tempAttenCombinationType;

          IsDitherOn = false;
          ExtAttenValue = 0.0;
          IsPartialCalc = false;
          PowerSearchMode = PowerSearchModeType.modePEAK;
          RangeType = AttenRangeType.ADCClip;
          break;
        // Case Acqusition followed by a demod step = IQ
        case MeasMode.SAMS:
        case MeasMode.WCDMA:
        case MeasMode.WiMAXOFDMA:
        case MeasMode.AnalogDemod:
        case MeasMode.Vma:
        default:
          // WCDMA and WiMAX capture is shared within ACP measurement, so the LOCanSweep is not
          // sufficient to determine whether it's the IQ or Sweep path. Therefore, we assume the
          // current state is in IQ path and switch to sweep path if the condition matchs.
          bool isLoCanSweep = (bool)m_platformDatabase["LOCanSweep"];
          if (!isLoCanSweep)
          {
            // IQ branch: the IF bandwidth equals the caller's infoBw, the record lasts 5 ms, and
            // the peak-to-mean ratio is measured from the capture itself.
            AcqDataType = AcquisitionDataType.IQPairs;            
            PowerSearchMode = PowerSearchModeType.modePEAK;
            IfBw = infoBw;
            IqAcqTime = 5e-3;
            InfoBw = IfBw;
            AttenCombination = tempAttenCombinationType;
            IsDitherOn = false;
            IsPartialCalc = false;
            PeakToMeanMode = PeakToMeanType.Measured;
          }
          else
          {
            // Swept branch of the default case: zero span, 8 MHz RBW, 50 MHz VBW and peak search
            // against the clip level.
            AcqDataType = AcquisitionDataType.SweptBuckets;
            Rbw = 8000000;
            Vbw = 50000000;
            SweepTime = 0.025;
            Span = 0.0;
            DetectorMode = DetectorMode.Normal;
            AttenCombination = tempAttenCombinationType;
            IsDitherOn = false;
            ExtAttenValue = 0.0;
            IsPartialCalc = false;
            PowerSearchMode = PowerSearchModeType.modePEAK;
            RangeType = AttenRangeType.ADCClip;
          }
          break;
      }

      // Limits InfoBw to the capture bandwidth using the infoBw argument. This replaces any InfoBw
      // set above: for GMSK with infoBw 5e6 the result is min(5e6, 8e6) = 5e6, not 106000.
      switch (AcqDataType)
      {
        // IQ
        case AcquisitionDataType.IQPairs:
          InfoBw = Math.Min(infoBw, IfBw);
          break;
        // Sweep
        case AcquisitionDataType.SweptBuckets:
          InfoBw = Math.Min(infoBw, Rbw);
          break;
      }
    }

    /// <summary>
    /// Special operation of Auto Attenuator, including capture data function and 
    /// expected MAX Power estimating, output attenuation value etc.
    /// </summary>
    /// <returns></returns>
    public virtual AttenAndMaxPowerValueResult Operate()
    {
      // Mixer and clip levels must be refreshed before any calculation reads them. The fixed RF
      // loss is read after the capture but before the calculation, which subtracts it.
      GetInputMixerLevel();
      PeakAvgAndAttenResult peakAvgAndAtten = DetectPeakAvg();
      GetFixedAtten();
      AttenAndMaxPowerValueResult attenAndMaxPowerValue;    
      // Exactly one calculation path runs per call; a status of neither 0 nor 1011 means the
      // capture failed.
      if (peakAvgAndAtten.ResultStatus == NO_ERROR_AND_WARNING)
      {
        attenAndMaxPowerValue = CalcAutoAttenValue(peakAvgAndAtten);
      }
      else if(peakAvgAndAtten.ResultStatus == ERROR_INDEX_HW_ADC_OVERLOAD)
      { // IF Overload Handling
        attenAndMaxPowerValue = CalcAutoAttenValueOverload(peakAvgAndAtten);

      }
      else
      {
        attenAndMaxPowerValue = CalcAutoAttenValueCaptureFailed(peakAvgAndAtten);
      }
      return attenAndMaxPowerValue;
    }

    /// <summary>
    /// Drops the engine's captured arrays so they are not kept between measurements; variables that
    /// do not exist are skipped.
    /// </summary>
    public virtual void ReleaseResources()
    {
      // Clear out the old Data and DataFloat captures if they exist
      if (m_acqEngine.Variables.Contains("Data"))
      {
        m_acqEngine.Variables["Data"].Value = null;
      }
      if (m_acqEngine.Variables.Contains("DataFloat"))
      {
        m_acqEngine.Variables["DataFloat"].Value = null;
      }
    }
    #endregion Public Methods

    /// <summary>
    /// Capture drawing trace data; 
    /// Estimate peak and avg power, Measurement Att[dB], Preamp Att[dB], External Att[dB]; 
    /// </summary>
    /// <returns></returns>
    private PeakAvgAndAttenResult DetectPeakAvg()
    {
      double peakValue;
      double avgValue;
      bool result;
      // IQ data gives linear magnitudes that are converted to dBm here; swept data arrives already
      // in dB and is used as it is.
      if (m_acquisitionDataType == AcquisitionDataType.IQPairs)
      {
        result = CaptureIqRawData();
        if (result)
        {
          float[] data = (float[])m_acqEngine.Variables["DataFloat"].Value;
          double maxValue;
          if (m_isPartialCalc)
          {
            // Window from time to samples. Example: SampleInterval 1e-7 s gives 1e7 Hz, so offset
            // 1e-3 s gives start 10000 and interval 2e-3 s gives length 20000; the casts truncate.
            double sampleInterval = (double)m_acqEngine.Variables["SampleInterval"].Value;
            double sampleFreq = 1.0 / sampleInterval;

            int start = (int)(m_calcTimeOffset * sampleFreq);
            int length = (int)(m_calcTimeInterval * sampleFreq);

            maxValue = Dsp.MathUtilities.MagMax(data, start, length);
            avgValue = Dsp.MathUtilities.MagMean(data, start, length);
          }
          else
          {
            // Without partial calc, all points the engine reports as acquired are used, not the
            // full array length.
            int points = (int)m_acqEngine.Variables["ActualAcquisitionPoints"].Value;
            maxValue = Dsp.MathUtilities.MagMax(data, 0, points);
            avgValue = Dsp.MathUtilities.MagMean(data, 0, points);
          }
          // The average is the mean magnitude converted to dBm, not a mean taken in dB.
          peakValue = MagToDBm(maxValue);
          avgValue = MagToDBm(avgValue);
        }
        else
        {
          peakValue = INVALID_POWER_VALUE;
          avgValue = INVALID_POWER_VALUE;
        }
      }
      else
      {
        result = CaptureSweptBucket();
        if (result)
        {
          double[] data = (double[])m_acqEngine.Variables["Data"].Value;
          int points = (int)m_acqEngine.Variables["DataAmount"].Value;

          // Peak is the largest dB value over DataAmount points; average comes from DBMean over
          // the same span.
          peakValue = Dsp.MathUtilities.Max(data, 0, points);
          avgValue = Dsp.MathUtilities.DBMean(data, 0, points);
        }
        else
        {
          peakValue = INVALID_POWER_VALUE;
          avgValue = INVALID_POWER_VALUE;
        }

      }

      // Status is built from the capture result and the overload flag the capture just set, so it
      // must be read after capturing.
      int resultStatus = GetErrorNumber(result);

      // Attenuation values are those read back after the last capture, including a retry, so they
      // match the data that was measured.
      return new PeakAvgAndAttenResult(peakValue, avgValue, m_mAttenCurrValue, m_eAttenCurrValue, resultStatus);
    }

    // Distribute the process into different states according to the different 
    // Power Search Mode.
    private AttenAndMaxPowerValueResult CalcAutoAttenValue(PeakAvgAndAttenResult peakAvgAndAtten)
    {
      AttenAndMaxPowerValueResult tempAttenAndMaxPowerValueResult;
      // modeAVG and any unlisted mode both use the average-power calculation.
      switch (m_powerSearchMode)
      {
        // Peak Mode
        case PowerSearchModeType.modePEAK:
          tempAttenAndMaxPowerValueResult = CalcAutoAttenPeakMode(peakAvgAndAtten);
          break;
        // Peak and avg Mode
        case PowerSearchModeType.modePeakAVG:
          tempAttenAndMaxPowerValueResult = CalcAutoAttenPeakAvgMode(peakAvgAndAtten);
          break;
        // Avg Mode
        case PowerSearchModeType.modeAVG:
        default:
          tempAttenAndMaxPowerValueResult = CalcAutoAttenAvgMode(peakAvgAndAtten);
          break;
      }
      return tempAttenAndMaxPowerValueResult;
    }

    // Process for when there is an Overload situation.
    private AttenAndMaxPowerValueResult CalcAutoAttenValueOverload(PeakAvgAndAttenResult peakAvgAndAtten)
    {
      // Under overload the measured powers are not trusted for the attenuation; only the fixed
      // overload request is used.
      return CalcAutoAttenOverload(peakAvgAndAtten);
    }

    // Process for setting state when acquisition fails
    private AttenAndMaxPowerValueResult CalcAutoAttenValueCaptureFailed(PeakAvgAndAttenResult peakAvgAndAtten)
    {
      AttenAndMaxPowerValueResult AttenAndMaxPowerValue;
      
      // A failed capture reuses the overload calculation, so the hardware goes to its
      // high-attenuation setting. Reported powers come from the -999 sentinels, e.g. -999 minus a
      // 2 dB adjustment gives -1001.
      AttenAndMaxPowerValue = CalcAutoAttenOverload(peakAvgAndAtten);
      peakAvgAndAtten.PeakPower = INVALID_POWER_VALUE;
      peakAvgAndAtten.AvgPower = INVALID_POWER_VALUE;

      return AttenAndMaxPowerValue;
    }

    // Determine error number
    private int GetErrorNumber(bool captureResultStatus)
    {
      // A failed capture takes precedence over overload, because the overload flag may be stale
      // when execution fails early.
      if (!captureResultStatus)
      {
        return ERROR_DATA_CAPTURE_FAILED;
      }

      if (m_isIfOverload)
      {
        return ERROR_INDEX_HW_ADC_OVERLOAD;
      }

      return NO_ERROR_AND_WARNING;
    }
    // Determine to OptimizeAttenRangeByElecAttenOnly?
    private bool IsOptimizeAttenRangeByElecAttenOnly()
    {
      // The "as" casts mean a null or differently typed parameter counts as false, so the
      // optimisation is used only when both settings are explicitly on.
      IBooleanParameter enforceAutoAtten = m_data["_EnforceAutoAtten"] as IBooleanParameter;
      bool forceAutoAtten = enforceAutoAtten != null && enforceAutoAtten.Value;

      IEnumParameter adjustAttenType = m_data["Adjust Atten Type"] as IEnumParameter;
      bool AdjustAttenTypeIsElectricalAttenOnly = adjustAttenType != null && (AdjustAttenType)adjustAttenType.Value == AdjustAttenType.ElectricalAttenOnly;

      if (forceAutoAtten && AdjustAttenTypeIsElectricalAttenOnly)
      {
        return true;
      }

      return false;
    }

    // Set up parameter for IQ Capture, and get IQ Data
    private bool CaptureIqRawData()
    {
      // Flow: apply reference settings, execute, scan for overload, retry once with more
      // attenuation if needed, then read back attenuators and check the data.
      SetupParameterIQAcquisition();
      bool result = m_acqEngine.Execute();

      if (!result)
      {
        return false;
      }

      // Cleared before each scan so an overload from an earlier capture does not carry over.
      m_isIfOverload = false;

      Hashtable errorNumTable = (Hashtable)m_acqEngine.Variables["ErrorsAndWarnings"].Value;
      // Error numbers are the table's keys; finding either overload code sets the flag, and
      // further entries cannot clear it.
      foreach (int errNo in errorNumTable.Keys)
      {
        if (errNo == ERROR_INDEX_HW_ADC_OVERLOAD || errNo == WARNING_INDEX_HW_ADC_OVERLOAD)
        {
          m_isIfOverload = true;
        }
      }

      if (m_isIfOverload)
      {
        // Retry settings depend on the combination. The electrical-only case raises only the
        // electrical attenuator and leaves the mechanical value from setup.
        if (m_attenCombination == AttenCombinationType.ElectricalAttenOnly || IsOptimizeAttenRangeByElecAttenOnly())
        {
          m_acqEngine.Variables["ElecAttBypass"].Value = false;
          m_acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
        }
        else if (m_attenCombination == AttenCombinationType.MechanicalAttenOnly)
        {
          m_acqEngine.Variables["ElecAttBypass"].Value = true;
          m_acqEngine.Variables["ElecAttenuation"].Value = 0.0;
          m_acqEngine.Variables["MechAttenuation"].Value = LIMIT_M_ATTEN_ONLY_VALUE;
        }
        else
        {
          m_acqEngine.Variables["ElecAttBypass"].Value = false;
          m_acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
          m_acqEngine.Variables["MechAttenuation"].Value = LIMIT_M_ATTEN_VALUE;
        }

        // Only one retry is made. If it overloads again the flag stays true and GetErrorNumber
        // reports ERROR_INDEX_HW_ADC_OVERLOAD.
        result = m_acqEngine.Execute();
        if (!result)
        {
          return false;
        }

        m_isIfOverload = false;

        errorNumTable = (Hashtable)m_acqEngine.Variables["ErrorsAndWarnings"].Value;
        foreach (int errNo in errorNumTable.Keys)
        {
          if (errNo == ERROR_INDEX_HW_ADC_OVERLOAD || errNo == WARNING_INDEX_HW_ADC_OVERLOAD)
          {
            m_isIfOverload = true;
          }
        }
      }

      // Read back after any retry so the result reflects the attenuation of the capture whose data
      // is analysed.
      m_mAttenCurrValue = (double)m_acqEngine.Variables["MechAttenuation"].Value;
      m_eAttenCurrValue = (double)m_acqEngine.Variables["ElecAttenuation"].Value;

      int actualAcquisitionPoints = (int)m_acqEngine.Variables["ActualAcquisitionPoints"].Value;
      float[] dataFloat = (float[])m_acqEngine.Variables["DataFloat"].Value;

      // An empty float array or a non-positive point count is reported as a capture failure even
      // when Execute succeeded.
      if (dataFloat == null ||    
          dataFloat.Length == 0 ||    
          actualAcquisitionPoints <= 0)    
      {
        return false;
      }
      return true;
    }

    // Set up parameter for Sweep Capture, and get Sweep Data
    private bool CaptureSweptBucket()
    {
      // Same capture, overload scan and single-retry sequence as the IQ path, using swept
      // parameters.
      SetupParameterSweptAcquisition();
      bool result = m_acqEngine.Execute();

      if (!result)
      {
        return false;
      }

      m_isIfOverload = false;
      Hashtable errorNumTable = (Hashtable)m_acqEngine.Variables["ErrorsAndWarnings"].Value;
      foreach (int errNo in errorNumTable.Keys)
      {
        if (errNo == ERROR_INDEX_HW_ADC_OVERLOAD || errNo == WARNING_INDEX_HW_ADC_OVERLOAD)
        {
          m_isIfOverload = true;
        }
      }

      if (m_isIfOverload)
      {
        if (m_attenCombination == AttenCombinationType.ElectricalAttenOnly || IsOptimizeAttenRangeByElecAttenOnly())
        {
          m_acqEngine.Variables["ElecAttBypass"].Value = false;
          m_acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
        }
        else if (m_attenCombination == AttenCombinationType.MechanicalAttenOnly)
        {
          m_acqEngine.Variables["ElecAttBypass"].Value = true;
          m_acqEngine.Variables["ElecAttenuation"].Value = 0.0;
          m_acqEngine.Variables["MechAttenuation"].Value = LIMIT_M_ATTEN_ONLY_VALUE;
        }
        else
        {
          m_acqEngine.Variables["ElecAttBypass"].Value = false;
          m_acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
          m_acqEngine.Variables["MechAttenuation"].Value = LIMIT_M_ATTEN_VALUE;
        }

        result = m_acqEngine.Execute();
        if (!result)
        {
          return false;
        }

        m_isIfOverload = false;
        errorNumTable = (Hashtable)m_acqEngine.Variables["ErrorsAndWarnings"].Value;
        foreach (int errNo in errorNumTable.Keys)
        {
          if (errNo == ERROR_INDEX_HW_ADC_OVERLOAD || errNo == WARNING_INDEX_HW_ADC_OVERLOAD)
          {
            m_isIfOverload = true;
          }
        }
      }

      m_mAttenCurrValue = (double)m_acqEngine.Variables["MechAttenuation"].Value;
      m_eAttenCurrValue = (double)m_acqEngine.Variables["ElecAttenuation"].Value;

      double[] data = (double[])m_acqEngine.Variables["Data"].Value;
      // Only the array is checked here; DetectPeakAvg later reads DataAmount to decide how many
      // points to use.
      if (data == null || data.Length == 0)    // captured swept data was lost
      {
        return false;
      }
      return true;
    }

    // Mkae IQ capture parameter ready for underlying acquisition
    private void SetupParameterIQAcquisition()
    {
      // Reference settings: electrical-only uses maximum electrical atten on the initial
      // mechanical value, mechanical-only bypasses the electrical stage, and the combined case
      // uses maximum electrical plus 10 dB mechanical.
      if (m_attenCombination == AttenCombinationType.ElectricalAttenOnly || IsOptimizeAttenRangeByElecAttenOnly())
      {
        m_acqEngine.Variables["ElecAttBypass"].Value = false;
        m_acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
        m_acqEngine.Variables["MechAttenuation"].Value = m_mAttenInitValue;
      }
      else if (m_attenCombination == AttenCombinationType.MechanicalAttenOnly)
      {
        m_acqEngine.Variables["ElecAttBypass"].Value = true;
        m_acqEngine.Variables["ElecAttenuation"].Value = 0.0;
        m_acqEngine.Variables["MechAttenuation"].Value = m_mAttenInitValue;

      }
      else // both
      {
        m_acqEngine.Variables["ElecAttBypass"].Value = false;
        m_acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
        m_acqEngine.Variables["MechAttenuation"].Value = REF_M_ATTEN_VALUE_W_EATT;
      }
      // The reference capture runs with IF gain 0 and preamp off; the calculation routines add the
      // preamp gain back when the preamp is on.
      m_acqEngine.Variables["PlatformDatabase"].Value = m_platformDatabase;
      m_acqEngine.Variables["UsePreSelector"].Value = MicrowavePathStateUtility.SetupUsePreselector(m_data);
      m_acqEngine.Variables["LowBandSwitchBypass"].Value = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);
      m_acqEngine.Variables["AcquisitionPoints"].Value = (int)0;
      m_acqEngine.Variables["AcquisitionTime"].Value = m_iqAcqTime;
      m_acqEngine.Variables["CenterFrequency"].Value = m_centFreq;
      m_acqEngine.Variables["DataFormat"].Value = DataFormat.FloatIq;
      m_acqEngine.Variables["IFTypeAuto"].Value = m_ifTypeAuto;
      m_acqEngine.Variables["IFBW"].Value = m_ifbw;
      m_acqEngine.Variables["LOMode"].Value = LOMode.Zoom;
      m_acqEngine.Variables["PreFilterBW"].Value = DEFAULT_PREFILTER_BW;
      m_acqEngine.Variables["PreFilterEnable"].Value = PreFilterEnable.Disable;
      // Sampling rate tracks the IF bandwidth, e.g. IfBw 10e6 gives a SampleTime of 1e-7 s.
      m_acqEngine.Variables["SampleTime"].Value = 1.0 / m_ifbw;
      m_acqEngine.Variables["VideoDecimation"].Value = m_VideoDecimation;
      m_acqEngine.Variables["IFGain"].Value = (double)0;
      m_acqEngine.Variables["PreAmpMode"].Value = PreAmpMode.Off;    

    }

    // Mkae swept capture parameter ready for underlying acquisition
    private void SetupParameterSweptAcquisition()
    {
      if (m_attenCombination == AttenCombinationType.ElectricalAttenOnly || IsOptimizeAttenRangeByElecAttenOnly())
      {
        m_acqEngine.Variables["ElecAttBypass"].Value = false;
        m_acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
        m_acqEngine.Variables["MechAttenuation"].Value = m_mAttenInitValue;
      }
      else if (m_attenCombination == AttenCombinationType.MechanicalAttenOnly)
      {
        m_acqEngine.Variables["ElecAttBypass"].Value = true;
        m_acqEngine.Variables["ElecAttenuation"].Value = 0.0;
        m_acqEngine.Variables["MechAttenuation"].Value = m_mAttenInitValue;

      }
      else    // both
      {
        m_acqEngine.Variables["ElecAttBypass"].Value = false;
        m_acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
        m_acqEngine.Variables["MechAttenuation"].Value = REF_M_ATTEN_VALUE_W_EATT;
      }
      m_acqEngine.Variables["PlatformDatabase"].Value = m_platformDatabase;
      m_acqEngine.Variables["UsePreSelector"].Value = MicrowavePathStateUtility.SetupUsePreselector(m_data);
      m_acqEngine.Variables["LowBandSwitchBypass"].Value = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);
      m_acqEngine.Variables["PreAmpMode"].Value = PreAmpMode.Off;
      // The swept capture uses the configured detector, span, RBW, VBW and sweep time at the
      // current center frequency.
      m_acqEngine.Variables["DetectorMode"].Value = m_detectorMode;
      m_acqEngine.Variables["CenterFrequency"].Value = m_centFreq;
      m_acqEngine.Variables["Span"].Value = m_span;
      m_acqEngine.Variables["ResolutionBW"].Value = m_rbw;
      m_acqEngine.Variables["VideoBW"].Value = m_vbw;
      m_acqEngine.Variables["SweepTime"].Value = m_sweepTime;
      // 1001 points are requested; DetectPeakAvg reads DataAmount back from the engine.
      m_acqEngine.Variables["DataAmount"].Value = 1001;

    }

    // Calculate input mixer power level
    private double BestInputPowerLevel(PeakAvgAndAttenResult peakAvgAndAtten)
    {
      // constant value 
      const double MSRP = -148;                              // System Noise Floor of 20MHz BW: Minimum SIgnal Requirement Programming[dBm]
      // NFUDG and GAINBW reuse the 30 dB and 10 dB attenuator constants as terms of the level
      // formula.
      const double NFUDG = LIMIT_M_ATTEN_VALUE;              // reference to Att_HighNoiseFloor_Test routine[dB]
      const double GAINBW = REF_M_ATTEN_VALUE_W_EATT;        // IF Gain bandwidth
      const double EPS = 0.5;                                // IFGainHigh(EPS)/Low(-EPS)

      // Example: InfoBw 1e6 gives log10 of 6, so (-148 + 30 + 10*6) / 3 = -58/3, about -19.33 dBm.
      double InputPowerLevel = (MSRP + NFUDG + GAINBW * Math.Log10(m_infoBw)) / 3.0;

      // MixLev Setup
      double adcClippingLevel = AdcClipLevel();

      // determine IF Gain to Low or High range
      if (m_ifGainHigh)
      {
        InputPowerLevel = InputPowerLevel - EPS;          // When IF Gain 10 dB, Input Power level is reduced by 0.5dB;
      }

      double peakToMeanValue;
      if (m_peakToMeanMode == PeakToMeanType.Measured)
      {
        // Measured mode uses the capture's own crest, peak minus average; any other mode uses the
        // configured ratio.
        peakToMeanValue = peakAvgAndAtten.PeakPower - peakAvgAndAtten.AvgPower;
      }
      else
      {
        peakToMeanValue = m_peakToMeanRatio;
      }

      // Keeps level plus crest under the clip level. Example: clip -10, level -19.33, crest 12
      // gives -7.33, which exceeds -10, so the level becomes -22.
      if (InputPowerLevel + peakToMeanValue > adcClippingLevel)
      {
        InputPowerLevel = adcClippingLevel - peakToMeanValue;
      }

      return InputPowerLevel;
    }

    #region CalcAutoAtten
    /// <summary>
    /// Avg Mode
    /// </summary>
    /// <param name="peakAvgAndAtten"></param>
    /// <returns></returns>
    private AttenAndMaxPowerValueResult CalcAutoAttenAvgMode(PeakAvgAndAttenResult peakAvgAndAtten)
    {
      double tempMAttenValue;
      double tempEAttenValue;
      double tempMaxPowerValue;

      // Excess average power over the best mixer level becomes the attenuation request. Example:
      // average -5 dBm with best level -22 asks for 17 dB before the preamp and fixed-loss terms.
      double powerInAveragepower = peakAvgAndAtten.AvgPower - BestInputPowerLevel(peakAvgAndAtten);

      // The reference capture runs with the preamp off, so the preamp gain it will add is added to
      // the request; low band and full range have separate gains.
      if (m_internalPreamp.Value)
      {
        if (m_internalPreampBand.Value.Equals(PreampBand.Low_Band))
        {
          powerInAveragepower += m_internalPreampLowBandGain;
        }
        else
        {
          powerInAveragepower += m_internalPreampFullRangeGain;
        }
      }

      // Fixed RF loss already attenuates the signal, so it is taken off the request and added back
      // when the maximum power is computed.
      powerInAveragepower = powerInAveragepower - m_fixedAtten;
      // Rounded up to whole dB and floored at 0, so the request never under-attenuates by a
      // fraction or goes negative.
      powerInAveragepower = Math.Ceiling(powerInAveragepower);
      if (powerInAveragepower < 0.0)
      {
        powerInAveragepower = 0.0;
      }

      AdjustAttenValueToHwConfig(powerInAveragepower, out tempMAttenValue, out tempEAttenValue);

      // Maximum power uses the total attenuation actually chosen, including rounding by the
      // hardware split, plus the fixed loss.
      tempMaxPowerValue = ChanAttenToMaxPower(tempMAttenValue + tempEAttenValue + m_fixedAtten);

      AttenAndMaxPowerValueResult tempAttenAndMaxPowerValueResult = new AttenAndMaxPowerValueResult(
        tempMAttenValue,
        tempEAttenValue,
        peakAvgAndAtten.AvgPower - m_amplitudeAdjustment,
        peakAvgAndAtten.PeakPower - m_amplitudeAdjustment,
        tempMaxPowerValue,
        peakAvgAndAtten.ResultStatus);
      
      return tempAttenAndMaxPowerValueResult;
    }

    /// <summary>
    /// For Overload
    /// </summary>
    /// <param name="peakAvgAndAtten"></param>
    /// <returns></returns>
    private AttenAndMaxPowerValueResult CalcAutoAttenOverload(PeakAvgAndAttenResult peakAvgAndAtten)
    {
      double tempMAttenValue;
      double tempEAttenValue;
      double tempMaxPowerValue;
      double value;

      // The single-attenuator flag is read again from system data here rather than from
      // m_singleAtten.
      ISystemDataService systemData = InstrumentServiceProvider.GetService<ISystemDataService>();
      var platformDatabase = systemData.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

      bool singleAtten = platformDatabase.SafeGet<bool>("SingleAttenuator");
      if (singleAtten)
      {
        // The request is the largest attenuator range the hardware offers plus any preamp gain;
        // the value is not rounded before splitting.
        value = MAX_M_ATTEN_VALUE;
      }
      else
      {
        value = MAX_E_ATTEN_VALUE;
      }
      if (m_internalPreamp.Value)
      {
        if (m_internalPreampBand.Value.Equals(PreampBand.Low_Band))
        {
          value += m_internalPreampLowBandGain;
        }
        else
        {
          value += m_internalPreampFullRangeGain;
        }
      }
      // Example with a dual attenuator, a hypothetical 20 dB electrical maximum and no preamp: 20
      // dB is between 10 and 34, so AdjustBothMechAndElecAtten with a 10 dB step gives 20
      // mechanical and 0 electrical.
      AdjustAttenValueToHwConfig(value, out tempMAttenValue, out tempEAttenValue);
      tempMaxPowerValue = ChanAttenToMaxPower(tempMAttenValue + tempEAttenValue + m_fixedAtten);

      AttenAndMaxPowerValueResult tempAttenAndMaxPowerValueResult = new AttenAndMaxPowerValueResult(
        tempMAttenValue,
        tempEAttenValue,
        peakAvgAndAtten.AvgPower - m_amplitudeAdjustment,
        peakAvgAndAtten.PeakPower - m_amplitudeAdjustment,
        tempMaxPowerValue,
        peakAvgAndAtten.ResultStatus);
      return tempAttenAndMaxPowerValueResult;
    }
    /// <summary>
    /// Peak Mode
    /// </summary>
    /// <param name="peakAvgAndAtten"></param>
    /// <returns></returns>
    private AttenAndMaxPowerValueResult CalcAutoAttenPeakMode(PeakAvgAndAttenResult peakAvgAndAtten)
    {
      double tempMAttenValue;
      double tempEAttenValue;
      double tempMaxPowerValue;
      double peakInAveragepower = 0.0;

      if (m_attenRangeType == AttenRangeType.TOI)
      {
        // TOI range compares the peak with the lower of mixer and clip level; ADCClip uses the
        // clip level only. Example: peak 5 dBm, both levels -10 gives 15 dB.
        peakInAveragepower = peakAvgAndAtten.PeakPower - (m_mixerInputLevel < AdcClipLevel() ? (m_mixerInputLevel) : AdcClipLevel());
      }
      else
      {
        peakInAveragepower = peakAvgAndAtten.PeakPower - AdcClipLevel();
      }

      if (m_internalPreamp.Value)
      {
        if (m_internalPreampBand.Value.Equals(PreampBand.Low_Band))
        {
          peakInAveragepower += m_internalPreampLowBandGain;
        }
        else
        {
          peakInAveragepower += m_internalPreampFullRangeGain;
        }
      }

      peakInAveragepower = peakInAveragepower - m_fixedAtten;
      peakInAveragepower = Math.Ceiling(peakInAveragepower);
      if (peakInAveragepower < 0.0)
      {
        peakInAveragepower = 0.0;
      }

      AdjustAttenValueToHwConfig(peakInAveragepower, out tempMAttenValue, out tempEAttenValue);

      tempMaxPowerValue = ChanAttenToMaxPower(tempMAttenValue + tempEAttenValue + m_fixedAtten);

      AttenAndMaxPowerValueResult tempAttenAndMaxPowerValueResult = new AttenAndMaxPowerValueResult(
        tempMAttenValue,
        tempEAttenValue,
        peakAvgAndAtten.AvgPower - m_amplitudeAdjustment,
        peakAvgAndAtten.PeakPower - m_amplitudeAdjustment,
        tempMaxPowerValue,
        peakAvgAndAtten.ResultStatus);
      return tempAttenAndMaxPowerValueResult;
    }
    
	/// <summary>
    /// Peak and Avg Mode
    /// </summary>
    /// <param name="peakAvgAndAtten"></param>
    /// <returns></returns>
    private AttenAndMaxPowerValueResult CalcAutoAttenPeakAvgMode(PeakAvgAndAttenResult peakAvgAndAtten)
    {
      double tempMAttenValue;
      double tempEAttenValue;
      double tempMaxPowerValue;

      // Average power is derived from the peak and the configured ratio, not taken from the
      // capture, and that derived value is what the result reports.
      double avgValue = peakAvgAndAtten.PeakPower - m_peakToMeanRatio;
      double peakInAveragepower;
      // TOI range compares the derived average with the best input level; ADCClip compares the raw
      // peak with the clip level, as peak mode does.
      if (m_attenRangeType == AttenRangeType.TOI)
      {
        peakInAveragepower = avgValue - BestInputPowerLevel(peakAvgAndAtten);
      }
      else
      {
        peakInAveragepower = peakAvgAndAtten.PeakPower - AdcClipLevel();
      }


      if (m_internalPreamp.Value)
      {
        if (m_internalPreampBand.Value.Equals(PreampBand.Low_Band))
        {
          peakInAveragepower += m_internalPreampLowBandGain;
        }
        else
        {
          peakInAveragepower += m_internalPreampFullRangeGain;
        }
      }

      peakInAveragepower = peakInAveragepower - m_fixedAtten;
      peakInAveragepower = Math.Ceiling(peakInAveragepower);
      if (peakInAveragepower < 0.0)
      {
        peakInAveragepower = 0.0;
      }

      AdjustAttenValueToHwConfig(peakInAveragepower, out tempMAttenValue, out tempEAttenValue);

      tempMaxPowerValue = ChanAttenToMaxPower(tempMAttenValue + tempEAttenValue + m_fixedAtten);

      AttenAndMaxPowerValueResult tempAttenAndMaxPowerValueResult = new AttenAndMaxPowerValueResult(
        tempMAttenValue,
        tempEAttenValue,
        avgValue - m_amplitudeAdjustment,
        peakAvgAndAtten.PeakPower - m_amplitudeAdjustment,
        tempMaxPowerValue,
        peakAvgAndAtten.ResultStatus);
      return tempAttenAndMaxPowerValueResult;
    }
    #endregion CalcAutoAtten

    // Determine ADC Clip Level according to dither status and ifGain status.
    private double AdcClipLevel()
    {
      // Starts from the dither-dependent level, then lowers it by the IF gain offset and, with
      // high IF gain, 10 dB more. Example: -10 with high gain and offset 1 gives -21.
      double adcClippingLevel = m_isDitherOn ? m_ADC_Clipping_DitherOn_dBm : m_ADC_Clipping_DitherOff_dBm;

      if (m_ifGainHigh)
      {
        adcClippingLevel -= (REF_M_ATTEN_VALUE_W_EATT + m_ifGainOffset);
      }
      else
      {
        adcClippingLevel -= m_ifGainOffset;
      }
      return adcClippingLevel;
    }

    #region Calculate Attenuator
    /// <summary>
    /// Different strategies of Attenuation calculation according to Atten combination
    /// </summary>
    /// <param name="attenValueIn"></param>
    /// <param name="mAttenValue"></param>
    /// <param name="eAttenValue"></param>
    private void AdjustAttenValueToHwConfig(double attenValueIn, out double mAttenValue, out double eAttenValue)
    {
      double attenValue = attenValueIn;      
      // The electrical-only optimisation overrides the configured combination. Combined mode then
      // uses three bands: below 10 dB mechanical only, above 34 dB in 30 dB steps, otherwise 10 dB
      // steps.
      if (IsOptimizeAttenRangeByElecAttenOnly())
      {
        AdjustElecAttenOnly(attenValue, out mAttenValue, out eAttenValue);
      }
      else if (m_attenCombination == AttenCombinationType.MechAndElecAttenCombined)
      {
        if (attenValue < REF_M_ATTEN_VALUE_W_EATT)
        {
          AdjustMechAttenOnly(attenValue, out mAttenValue, out eAttenValue);
        }
        else if (attenValue > 34)
        {
          AdjustBothMechAndElecAtten(attenValue, LIMIT_M_ATTEN_VALUE, out mAttenValue, out eAttenValue);
        }
        else
        {
          AdjustBothMechAndElecAtten(attenValue, REF_M_ATTEN_VALUE_W_EATT, out mAttenValue, out eAttenValue);
        }
      }
      else if (m_attenCombination == AttenCombinationType.MechanicalAttenOnly)
      {
        AdjustMechAttenOnly(attenValue, out mAttenValue, out eAttenValue);
      }
      else
      {
        AdjustElecAttenOnly(attenValue, out mAttenValue, out eAttenValue);
      }
    }
    // Apply both MechAND ElecAtten for Calculation
    private static void AdjustBothMechAndElecAtten(double attenValue, double calibratedMAttenWithEAtten, out double mAttenValue, out double eAttenValue)
    {
      // Mechanical part is a whole multiple of the step, electrical takes the rest rounded up to
      // even. Example: 27 with step 10 gives 20 mechanical and 7 electrical, raised to 8; 40 with
      // step 30 gives 30 and 10.
      int calcMAttenVal = (int)(attenValue / calibratedMAttenWithEAtten);
      if (calcMAttenVal != 0)
      {
        mAttenValue = calibratedMAttenWithEAtten * calcMAttenVal;
      }
      else
      {
        // A request smaller than the step would give 0 mechanical, so 10 dB is used and the
        // electrical part is floored at 0.
        mAttenValue = REF_M_ATTEN_VALUE_W_EATT;
      }

      eAttenValue = attenValue - (int)mAttenValue;
      if (eAttenValue < 0.0)
      {
        eAttenValue = 0.0;
      }

      // Parity is taken on the integer part, so odd whole values gain 1 dB to reach the next even
      // step.
      int rndCalcEAttenVal = (int)eAttenValue % 2;

      if (rndCalcEAttenVal == 1)
      {
        eAttenValue = eAttenValue + 1;
      }
    }
    // Apply ElecAtten Only for Calculation
    private void AdjustElecAttenOnly(double attenValue, out double mAttenValue, out double eAttenValue)
    {
      // Mechanical stays at the truncated initial value; the electrical stage covers the rest in 2
      // dB steps, rounded up. Example: initial 10 and request 17 leave 7, so 3 steps plus one for
      // the remainder give 8 dB.
      mAttenValue = (int)m_mAttenInitValue;

      attenValue = attenValue - mAttenValue;
      if (attenValue > 0.0)
      {
        int calcEAttenVal2 = (int)(attenValue / 2.0);
        int rndCalcEAttenVal2 = (int)attenValue % 2;
        if (rndCalcEAttenVal2 != 0)
        {
          calcEAttenVal2++;
        }
        eAttenValue = 2 * calcEAttenVal2;
      }
      else
      {
        eAttenValue = 0.0;
      }
    }
    // Apply MechAtten Only for Calculation
    private void AdjustMechAttenOnly(double attenValue, out double mAttenValue, out double eAttenValue)
    {
      eAttenValue = 0.0;

      // Rounded up to a multiple of the configured step. Example: step 2 and request 17 give 8
      // with remainder 1, so 9 steps, 18 dB, within the 6 to 40 dB clamp.
      int calcMAttenVal = (int)(attenValue / m_mAttenStep.Value);
      int rndCalcMAttenVal = (int)(attenValue % m_mAttenStep.Value);
      if (rndCalcMAttenVal != 0)
      {
        calcMAttenVal = calcMAttenVal + 1;
      }
      mAttenValue = m_mAttenStep.Value * calcMAttenVal;
      if (mAttenValue <= REF_M_ATTEN_VALUE_WO_EATT)
      {
        mAttenValue = REF_M_ATTEN_VALUE_WO_EATT; // regardless of M-Atten Step Size in ADP Items
      }
      else if (mAttenValue >= LIMIT_M_ATTEN_ONLY_VALUE)
      {
        mAttenValue = LIMIT_M_ATTEN_ONLY_VALUE; // Max value equal to measurement limit
      }
    }
    #endregion Calculate Attenuator

    // Calculate Max Power[dBm]
    private double ChanAttenToMaxPower(double inputAttenDbIn)
    {
      double maxPower = 0.0;
      // GetInputMixerLevel writes the same value to both clip levels, so after Operate begins this
      // dither term is 0.
      double ADC_DelataOffOn = m_isDitherOn ? (m_ADC_Clipping_DitherOn_dBm - m_ADC_Clipping_DitherOff_dBm) : 0.0;
      // Total attenuation is clamped to 0..MAX_TOTAL_ATTEN_VALUE before use. Example: 20 dB total,
      // ratio 3.5, no external atten gives 16.5 dBm.
      if (inputAttenDbIn <= MIN_TOTAL_ATTEN_VALUE)
      {
        maxPower = ADC_DelataOffOn - m_peakToMeanRatio + 0.0 + 0.0 + m_extAttenValue;
      }
      else if (inputAttenDbIn > MIN_TOTAL_ATTEN_VALUE  &&  inputAttenDbIn <= MAX_TOTAL_ATTEN_VALUE)
      {
        maxPower = ADC_DelataOffOn - m_peakToMeanRatio + inputAttenDbIn + m_extAttenValue;
      }
      else if (inputAttenDbIn > MAX_TOTAL_ATTEN_VALUE)
      {
        maxPower = ADC_DelataOffOn - m_peakToMeanRatio + MAX_TOTAL_ATTEN_VALUE + m_extAttenValue;
      }
      return maxPower;
    }

    // convert Mag To DBm
    private double MagToDBm(double x)
    {
      double y;

      // Magnitudes below 2.5e-15 are floored so log10 never receives zero. Since the input is a
      // magnitude, 20*log10 gives dB, and IoUtils supplies the volts-squared to dBm offset.
      if (x < 2.5E-15)
      {
        y = 2.5E-15;
      }
      else
      {
        y = x;
      }
      return 20.0 * Math.Log10(y) + IoUtils.GetVoltsSqToDbmForInput();
    }

    // Find fixed atten
    private void GetFixedAtten()
    {
      var activeDB = m_data.SafeGet<ActiveDatabase>("ActiveDB");
      // The active database's AdditionalRfLoss entry must hold a double for this unboxing cast.
      m_fixedAtten =  (double)activeDB["AdditionalRfLoss"];
    }

    // Get Mixer Level from APM
    private void GetInputMixerLevel()
    {
      // Any of the three wide IF paths, together with an InfoBw above the border, switches the
      // mixer level and both clip levels from -10 dBm to 0 dBm.
      bool wbdif255 = Hooks.IFPathStateHelpers.IsWBDIF255MHz(m_platformDatabase);
      bool wbdif510 = Hooks.IFPathStateHelpers.IsWBDIF510MHz(m_platformDatabase);
      bool wbdif1000 = Hooks.IFPathStateHelpers.IsAuxWbDIF1GHz(m_platformDatabase);
      double borderOfInfoBw = 0.0;

      if (m_IFPathSelectionScheme == IFPathSelectionScheme.NormalWBDIF)
      {
        // 40e6 / 8 * 5 gives 25e6 Hz for the normal scheme; the other branch gives 80e6 / 8 * 5 =
        // 50e6 Hz.
        borderOfInfoBw = 40e6 / 8.0 * 5.0;  // 25MHz
      }
      else
      {
        borderOfInfoBw = 80e6 / 8.0 * 5.0;  // 40MHz
      }

      if (m_infoBw > borderOfInfoBw && (wbdif255 || wbdif510 || wbdif1000))
      {
        m_mixerInputLevel = MIXERLEVEL_WIDEDIF;
        m_ADC_Clipping_DitherOn_dBm = MIXERLEVEL_WIDEDIF;
        m_ADC_Clipping_DitherOff_dBm = MIXERLEVEL_WIDEDIF;
      }
      else
      {
        m_mixerInputLevel = MIXERLEVEL;
        m_ADC_Clipping_DitherOn_dBm = MIXERLEVEL;
        m_ADC_Clipping_DitherOff_dBm = MIXERLEVEL;
      }
    }

    /// <summary>
    /// Debug Mode Support
    /// </summary>
    protected static DiagTraceSwitch m_debug = new DiagTraceSwitch("AutoAttenuator", "Control debug output from AutoAttenuator instances");

    /// <summary>
    /// Conditional("DEBUG") removes calls from other builds; even in debug builds it writes only
    /// when the trace switch enables info output.
    /// </summary>
    [Conditional("DEBUG")]
    private void PrintParameters()
    {
      if (m_debug.TraceInfo)
      {
        StringBuilder sb = new StringBuilder();
        string eol = Environment.NewLine;

        sb.Append("// common to IQ and Sweep" + eol);
        sb.Append(string.Format("CentFreq={0}" + eol, CentFreq));
        sb.Append(string.Format("AcqDataType={0}" + eol, AcqDataType.ToString()));
        sb.Append(string.Format("PowerSearchMode={0}" + eol, PowerSearchMode.ToString()));
        sb.Append(string.Format("RangeType={0}" + eol, RangeType.ToString()));
        sb.Append(string.Format("DetectorMode={0}" + eol, DetectorMode.ToString()));
        sb.Append(string.Format("IfGainHigh={0}" + eol, IfGainHigh));
        sb.Append(string.Format("IsDitherOn={0}" + eol, IsDitherOn));
        sb.Append(string.Format("PeakToMeanMode={0}" + eol, PeakToMeanMode.ToString()));
        sb.Append(string.Format("PeakToMeanRatio={0}" + eol, PeakToMeanRatio));
        sb.Append(string.Format("MixerInputLevel={0}" + eol, MixerInputLevel));
        sb.Append(string.Format("ExtAttenValue={0}" + eol, ExtAttenValue));
        sb.Append(string.Format("AmplitudeAdjustment={0}" + eol, AmplitudeAdjustment));
        sb.Append(string.Format("MAttenInitValue={0}" + eol, MAttenInitValue));
        sb.Append(string.Format("AttenCombination={0}" + eol, AttenCombination.ToString()));
        sb.Append("// IQ" + eol);
        sb.Append(string.Format("IfBw={0}" + eol, IfBw));
        sb.Append(string.Format("InfoBw={0}" + eol, InfoBw));
        sb.Append(string.Format("IfTypeAuto={0}" + eol, IfTypeAuto.ToString()));
        sb.Append(string.Format("IqAcqTime={0}" + eol, IqAcqTime));
        sb.Append(string.Format("IsPartialCalc={0}" + eol, IsPartialCalc));
        sb.Append(string.Format("CalcTimeOffset={0}" + eol, CalcTimeOffset));
        sb.Append(string.Format("CalcTimeInterval={0}" + eol, CalcTimeInterval));
        sb.Append(string.Format("VideoDecimation={0}" + eol, VideoDecimation));
        sb.Append("// Sweep" + eol);
        sb.Append(string.Format("Span={0}" + eol, Span));
        sb.Append(string.Format("Rbw={0}" + eol, Rbw));
        sb.Append(string.Format("Vbw={0}" + eol, Vbw));
        sb.Append(string.Format("SweepTime={0}" + eol, SweepTime));

        Debug.Write(sb.ToString());
      }
    }
  }
}
