/*
 * Builds the shared IQ parameters: capture time, preamp state and band, info bandwidth, IF filter
 * shape, IF gain state and auto, sample interval and sample rate. Each one starts at its default
 * and is saved with state. The platform table comes from the active IF database when the data
 * dictionary holds one, otherwise from the platform database entry. That table decides how info
 * bandwidth steps. A small shim holds the info bandwidth, sample rate and platform table and, once
 * subscribed to signal path changes, recomputes both maximums each time the path changes. Nested
 * providers compute step and knob moves for capture time, frequency and center frequency.
 */
using System.Collections;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
  /// <summary>
  /// This defines the IQCommonParamFactory. 
  /// It contains factories for the sample interval, sample rate, capture time, internal preamp on/off, internal preamp band, info bw, if filter type, if gain state, if gain auto.
  /// </summary>
  [System.ComponentModel.DesignerCategory("")] 
  public class IQCommonParamFactory : StateFactoryBase
  {
    #region members

    private ITimeParameter m_CaptureTime;
    private ITimeParameter m_SampleInterval;
    private IDoubleParameter m_SampleRate;
    private IBooleanParameter m_InternalPreampOnOff;
    private IEnumParameter m_InternalPreampBand;
    private IFrequencyParameter m_InfoBw;
    private IEnumParameter m_IFFilterType;
    private IBooleanParameter m_IFGainState;
    private IBooleanParameter m_IFGainAuto;
    private Hashtable m_Platform;
    #endregion

    #region construction

    public IQCommonParamFactory(IDataDictionary data) : base("IQCommonParamFactory")
    {
      // The as cast yields null when the entry is not an ActiveIFDatabase, which selects the
      // fallback below.
      var aiDb = data["ActiveIFDB"] as ActiveIFDatabase;
      if (null != aiDb)
      {
        m_Platform = aiDb.PDB;
      }
      else
      {
        m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");
      }

      var fMin = (double) m_Platform["FreqMin"];
      var fMax = (double) m_Platform["FreqMax"];

      //
      // CaptureTime
      //
      m_CaptureTime = new TimeParameter();
      m_CaptureTime.Key = NameStringIQCommon.CaptureTime;
      m_CaptureTime.FormatString = "{0:A5}s";
      m_CaptureTime.DisplayName = "Meas Time";
      m_CaptureTime.FormattedValue = "0.0 s";
      m_CaptureTime.MaxValue = 100;
      m_CaptureTime.MinValue = 1e-6;
      m_CaptureTime.StepProvider = new SixPPDStepProvider();
      // Each knob tick moves by one twentieth of the current capture time; see
      // CaptureTimeRpgProvider.
      m_CaptureTime.RpgProvider = new CaptureTimeRpgProvider(m_CaptureTime);
      // 2 ms lies inside the 1 µs to 100 s range set above.
      m_CaptureTime.DefaultValue = 2e-3;
      m_CaptureTime.Value = m_CaptureTime.DefaultValue;
      m_CaptureTime.SaveRecallType = SaveRecallType.STATE_SAVE_RECALL;

      //
      // InternalPreamp
      //
      m_InternalPreampOnOff = new BooleanParameter();
      m_InternalPreampOnOff.Key = "Internal Preamp";
      m_InternalPreampOnOff.DefaultValue = false;
      m_InternalPreampOnOff.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.ERR_IP_INT_PREAMP);
      m_InternalPreampOnOff.Value = m_InternalPreampOnOff.DefaultValue;
      m_InternalPreampOnOff.SaveRecallType = SaveRecallType.STATE_SAVE_RECALL;

      //
      // Internal Preamp Band
      //
      m_InternalPreampBand = new EnumParameter<PreampBand>(true, null);
      m_InternalPreampBand.Key = "Internal Preamp Band";
      m_InternalPreampBand.DefaultValue = PreampBand.Low;
      m_InternalPreampBand.Value = m_InternalPreampBand.DefaultValue;
      m_InternalPreampBand.SaveRecallType = SaveRecallType.STATE_SAVE_RECALL;

      //
      // InfoBw
      //
      m_InfoBw = new FrequencyParameter();
      m_InfoBw.Key = "IQCommon_InfoBw";
      m_InfoBw.FormatString = "{0:A5}Hz";
      m_InfoBw.DisplayNameGetMethod = () => SoftpanelResources.InfoBw;
      m_InfoBw.FormattedValue = "1.0000 kHz";
      // The starting maximum comes from the data; the shim below recomputes it after each signal
      // path change.
      m_InfoBw.MaxValue = InfoBwUtils.GetAbsMaxInfoBW(data);
      m_InfoBw.MinValue = 10;

      // With no active IF database, or without arbitrary sample rates, info bandwidth is held to
      // the platform's RbwFlattopTable values. One provider serves stepping, the knob and entry
      // quantizing, so all three land on the same list. Otherwise the providers are cleared and
      // any value between the minimum and maximum is allowed.
      if ((null == aiDb) || !IFPathStateHelpers.IsArbitrarySampleRateAvailable)
      {
        // The table entry must be a double array or this cast throws.
        var sp = new ExplicitSequenceProvider(new ExplicitSequence((double[]) m_Platform["RbwFlattopTable"]));
        m_InfoBw.StepProvider = sp;
        m_InfoBw.RpgProvider = sp;
        m_InfoBw.EntryQuantizer = sp;
      }
      else
      {
        m_InfoBw.StepProvider = null;
        m_InfoBw.RpgProvider = null;
        m_InfoBw.EntryQuantizer = null;
      }


      // m_RpgRate is a static field initialized before any instance constructor runs, so it is 24
      // here.
      m_InfoBw.RpgTicksPerRevolution = m_RpgRate;

      m_InfoBw.DefaultValue = 1e5;
      m_InfoBw.Value = m_InfoBw.DefaultValue;
      m_InfoBw.SaveRecallType = SaveRecallType.STATE_SAVE_RECALL;

      //
      // IQCommon_IFFilterType
      //
      m_IFFilterType = new EnumParameter<RBWType>(false, null);
      m_IFFilterType.Key = NameStringIQCommon.IFFilterShape;
      m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.Gaussian, "Gaussian", value => SoftpanelResources.Gaussian, "GAUSsian", 0, true));
      m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.Flattop, "Flattop", value => SoftpanelResources.Flattop, "FLATtop", 1, true));
      m_IFFilterType.DefaultValue = RBWType.Flattop;
      m_IFFilterType.Value = m_IFFilterType.DefaultValue;
      m_IFFilterType.SaveRecallType = SaveRecallType.STATE_SAVE_RECALL;

      // IQCommon_IFGainState
      m_IFGainState = new BooleanParameter();
      m_IFGainState.Key = NameStringIQCommon.IFGainState;
      m_IFGainState.DefaultValue = true;
      m_IFGainState.Value = m_IFGainState.DefaultValue;
      m_IFGainState.SaveRecallType = SaveRecallType.STATE_SAVE_RECALL;

      // IQCommon_IFGainAuto
      m_IFGainAuto = new BooleanParameter();
      m_IFGainAuto.Key = NameStringIQCommon.IFGainAuto;
      m_IFGainAuto.DefaultValue = true;
      m_IFGainAuto.Value = m_IFGainAuto.DefaultValue;
      m_IFGainAuto.SaveRecallType = SaveRecallType.STATE_SAVE_RECALL;

      //
      // SampleInterval
      //
      m_SampleInterval = new TimeParameter();
      m_SampleInterval.Key = NameStringIQCommon.SampleInterval;
      m_SampleInterval.FormatString = "{0:A5}s";
      m_SampleInterval.DisplayName = "@";  // for Annotation
      m_SampleInterval.FormattedValue = "0.0 s";
      m_SampleInterval.MaxValue = 1E10;
      m_SampleInterval.MinValue = 0;
      m_SampleInterval.DefaultValue = 0;
      m_SampleInterval.Value = 0;
      m_SampleInterval.SaveRecallType = SaveRecallType.STATE_SAVE_RECALL;

      //
      // SampleRate
      //
      m_SampleRate = new DoubleParameter();
      m_SampleRate.Key = NameStringIQCommon.SampleRate;
      // Like InfoBw, this maximum is only the starting one and is recomputed by the shim.
      m_SampleRate.MaxValue = InfoBwUtils.GetAbsMaxSampleRate(data);
      m_SampleRate.MinValue = 0;
      m_SampleRate.DefaultValue = 0;
      m_SampleRate.Value = 0;
      m_SampleRate.SaveRecallType = SaveRecallType.STATE_SAVE_RECALL;

      // The shim holds the same parameter objects this factory created, so its adjustments change
      // them directly.
      var eventShim = new IQCommonParamEventShim
      {
        PlatformDatabase = m_Platform,
        InfoBW = m_InfoBw,
        SampleRate = m_SampleRate
      };

      // The subscribed delegate references the shim, which keeps it alive while the subscription
      // lasts.
      IoUtils.SubscribeToSignalPathValueChanges(eventShim.SignalInput_ValueChanged);
    }
    

    private class IQCommonParamEventShim
    {
       public Hashtable PlatformDatabase { get; set; }

      public IFrequencyParameter InfoBW { get; set; }

      public IDoubleParameter SampleRate { get; set; }

      /// <summary>
      /// Info bandwidth is adjusted first, then sample rate, both against the same platform table.
      /// </summary>
      public void SignalInput_ValueChanged(object sender, System.EventArgs e)
      {
        InfoBwUtils.AdjustMaxValue(InfoBW, PlatformDatabase);
        InfoBwUtils.AdjustMaxValue(SampleRate, PlatformDatabase);
      }
    }

    #endregion

    #region supporting classes

    /// <summary>
    /// The step size is read from the Center Frequency Step parameter on every call, so it follows
    /// that parameter's current value. Only the sign of stepCount matters. For example, 1 GHz with
    /// a 10 MHz step and stepCount 5 gives 1.01 GHz, not 1.05 GHz, and a stepCount of 0 steps up.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] 
    public class CFStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
      private readonly IDataDictionary m_data;
      public CFStepProvider(IDataDictionary data)
      {
        m_data = data;
      }
      public double GetNextValue(double curVal, int stepCount)
      {
        var CF = (IFrequencyParameter)m_data["Center Frequency Step"];
        return (stepCount < 0) ? curVal - CF.Value : curVal + CF.Value;
      }
    }

    /// <summary>
    /// Each tick moves by one twentieth of the current info bandwidth, and negative ticks move
    /// down. For example, with info bandwidth at 100 kHz and 4 ticks, the value rises by 20 kHz.
    /// </summary>
    protected class IQCommonFreqRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
      private IFrequencyParameter m_InfoBw;
      
      public IQCommonFreqRpgProvider(IFrequencyParameter infoBw)
      {
        m_InfoBw = infoBw;
      }

      public double GetNextValue(double curVal, int rawTicks)
      {
        var stepSize = m_InfoBw.Value/20;
        var freq = curVal + (rawTicks * stepSize);
        return freq;
      }
    }

    protected class CaptureTimeRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
      private ITimeParameter m_CaptureTime;

      public CaptureTimeRpgProvider(ITimeParameter captureTime)
      {
        m_CaptureTime = captureTime;
      }

      /// <summary>
      /// The step comes from the parameter's own Value, not from curVal. For example, at 2 ms with
      /// 3 ticks the step is 0.1 ms, giving 2.3 ms.
      /// </summary>
      public double GetNextValue(double curVal, int rawTicks)
      {
        var stepSize = m_CaptureTime.Value / 20.0;
        var time = curVal + (rawTicks * stepSize);
        return time;
      }
    }

    #endregion

    /// <summary>
    /// Static, so it is shared by every instance and used as the info bandwidth knob ticks per
    /// revolution.
    /// </summary>
    private static int m_RpgRate = 24;
    
  }
}
