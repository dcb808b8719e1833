/*
 * Declares the string keys for the LTE power-versus-time measurement's results, time and frequency
 * settings, and traces, plus two state factories that build the matching parameter objects.
 * StateFactoryTimeFreq reads frequency limits and the default center frequency from the platform
 * hashtable in the data dictionary. It builds frequency and time parameters from them, then binds
 * the three center-frequency parameters to SCPI commands. StateFactoryTrace builds the trace, slot
 * and subframe list parameters, taking seven of them from a twelve-entry trace array, and keys
 * each one with a NameStringTrace constant. Only the three center-frequency parameters use
 * NormalRecall; every other parameter here uses NoMatter.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using K = Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.LtePvT
{
    /// <summary>
    /// Result keys. Every string begins with PVT_, and the keys ending in _Fail sit beside the
    /// result they are named after.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringResults
    {
        public const string DisplayStartPoint = "PVT_DisplayStartPoint";
        public const string CaptureTime = "PVT_CaptureTime";
        public const string MaxPwrInLastAcqOrAutoAtten = "PVT_MaxPwrInLastAcqOrAutoAtten";
        public const string NumOfSlotsInTrace = "PVT_NumOfSlotsInTrace";
        public const string CurrentMaxPwr = "PVT_CurrentMaxPwr";
        public const string CurrentMinPwr = "PVT_CurrentMinPwr";
        public const string CurrentRefPwr = "PVT_CurrentRefPwr";

        public const string MeanPower = "PVT_MeanPower";
        public const string OffPower = "PVT_OffPower";
        public const string MinOffPower = "PVT_MinOffPower";
        public const string OffPowerTime = "PVT_OffPowerTime";
        public const string OffPowerFail = "PVT_OffPower_Fail";
        public const string MeanPowerSecond = "PVT_MeanPowerSecond";
        public const string OffPowerAfter = "PVT_OffPowerAfter";
        public const string MaxPower = "PVT_MaxPower";
        public const string MinPower = "PVT_MinPower";
        public const string BurstWidthTime = "PVT_BurstWidthTime";
        public const string TriggerDiffTime = "PVT_TriggerDiff";
        public const string RampUpTime = "PVT_RampUp";
        public const string RampUpTimeFail = "PVT_RampUp_Fail";
        public const string RampDownTime = "PVT_RampDown";
        public const string RampDownTimeFail = "PVT_RampDown_Fail";
        public const string TriggerTime = "PVT_TriggerTime";
        public const string BurstStart = "PVT_BurstStart";
        public const string BurstStop = "PVT_BurstStop";
        public const string RampUpStart = "PVT_RampUpStart";
        public const string RampUpStop = "PVT_RampUpStop";
        public const string RampDownStart = "PVT_RampDownStart";
        public const string RampDownStop = "PVT_RampDownStop";
    }

    /// <summary>
    /// Keys for time and sampling values. SampleInterval, ActualSampleInterval and SampleRate key
    /// the parameters built in StateFactoryTimeFreq. RestoreMeasDefaults is the only key here
    /// without the PVT_ prefix.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringTimeFreq
    {
        public const string SampleInterval = "PVT_SampleInterval";
        public const string ActualSampleInterval = "PVT_ActualSampleInterval";
        public const string SampleRate = "PVT_SampleRate";
        public const string BurstWidthUI = "PVT_BurstWidth";
        public const string BurstWidthAuto = "PVT_BurstWidthAuto";
        public const string MeasuredBurstStartTime = "PVT_BurstStartTime";
        public const string MeasuredBurstStopTime = "PVT_BurstStopTime";
        public const string DeltaTime = "PVT_DeltaTime";

        public const string RestoreMeasDefaults = "RestoreMeasDefaults";
    }


    /// <summary> Container for all tunable state. </summary>
    [System.ComponentModel.DesignerCategory("")] // Prevent the designer from being used
    public class StateFactoryTimeFreq : StateFactoryBase
    {
        IFrequencyParameter m_CenterFrequency;
        IFrequencyParameter m_CFStep;
        IBooleanParameter m_CFStepAutoMan;
        ITimeParameter m_StartTime;
        ITimeParameter m_StopTime;
        ITimeParameter m_SampleInterval;
        IDoubleParameter m_SampleRate;
        ITimeParameter m_ActualSampleInterval;
        
        /// <summary>
        /// Platform hashtable from the data dictionary. The constructor unboxes its FreqMin,
        /// FreqMax and CFDefault entries as double, so each must hold a boxed double; a boxed int
        /// throws InvalidCastException and a missing entry throws NullReferenceException.
        /// </summary>
        Hashtable m_Platform;

        /// <summary>
        /// Builds every parameter with its limits and defaults, then registers SCPI commands. Only
        /// the SCPI name is taken from theMeas.
        /// </summary>
        public StateFactoryTimeFreq(IDataDictionary data, LtePvTMeasurement theMeas) : base("StateFactoryTimeFreq")
        {
            m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");
            double freqMin = (double)m_Platform["FreqMin"];
            double freqMax = (double)m_Platform["FreqMax"];

            #region Create Parameters
            m_CFStep = new FrequencyParameter();
            // Step and center frequency are both kept 5 Hz inside the platform range. For example,
            // FreqMin 0 and FreqMax 26.5e9 give limits of 5 Hz and 26.5e9 minus 5 Hz.
            m_CFStep.MaxValue = freqMax - 5.0;
            m_CFStep.MinValue = freqMin + 5.0;
            m_CFStep.Key = "Center Frequency Step";
            m_CFStep.FormatString = "{0:A11}Hz";
            m_CFStep.DisplayName = "Step Freq";
            m_CFStep.FormattedValue = "1.0000 GHz";
            m_CFStep.StepProvider = new ThreePPDStepProvider();
            // The default step is 1,600,000 Hz, that is 1.6 MHz. The center frequency's step
            // provider below is built from this same default.
            m_CFStep.DefaultValue = 1600000;
            m_CFStep.Value = m_CFStep.DefaultValue;
            m_CFStep.SaveRecallType = Keysight.SA.Data.StateChange.NormalRecall;
            m_CFStep.Accuracy = K.AccuracyFactory.Complex(11);

            // A boolean that defaults to true. It is saved and recalled with the step value and is
            // bound to the STEP:AUTO command.
            m_CFStepAutoMan = new BooleanParameter();
            m_CFStepAutoMan.Key = "Center Frequency Step State";
            m_CFStepAutoMan.DisplayName = "CF Step Auto";
            m_CFStepAutoMan.DefaultValue = true;
            m_CFStepAutoMan.Value = m_CFStepAutoMan.DefaultValue;
            m_CFStepAutoMan.SaveRecallType = Keysight.SA.Data.StateChange.NormalRecall;

            m_CenterFrequency = new FrequencyParameter();
            m_CenterFrequency.Key = "Center Frequency";
            m_CenterFrequency.MaxValue = freqMax - 5.0;
            m_CenterFrequency.MinValue = freqMin + 5.0;
            m_CenterFrequency.FormatString = "{0:A11}Hz";
            m_CenterFrequency.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CenterFreq;
            m_CenterFrequency.FormattedValue = "10.000000000 GHz";
            m_CenterFrequency.Accuracy = K.AccuracyFactory.Complex(11);
            // The provider receives the step default as a plain double, so later changes to
            // m_CFStep's value do not reach it through this call.
            m_CenterFrequency.StepProvider = new ConstantStepProvider(m_CFStep.DefaultValue);
            // The starting center frequency comes from the platform's CFDefault entry rather than
            // from a constant.
            m_CenterFrequency.DefaultValue = (double)m_Platform["CFDefault"];
            m_CenterFrequency.Value = m_CenterFrequency.DefaultValue;
            m_CenterFrequency.SaveRecallType = Keysight.SA.Data.StateChange.NormalRecall;

			// This and the next two parameters start at zero and are keyed by NameStringTimeFreq
			// constants so that code filling them after acquisition can find them. The sample
			// intervals range from 0 to 1e10 s.
			m_SampleInterval = new TimeParameter();
			m_SampleInterval.Key = NameStringTimeFreq.SampleInterval;
            m_SampleInterval.FormatString = "{0:A5}s";
            m_SampleInterval.DisplayName = "@";
            m_SampleInterval.FormattedValue = "0.0 s";
            m_SampleInterval.MaxValue = 10000000000.0;
			m_SampleInterval.MinValue = 0.0;
			m_SampleInterval.DefaultValue = 0.0;
            m_SampleInterval.Value = 0.0; // readonly field//sample interval will be set and displayed after acq
            m_SampleInterval.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;

            m_ActualSampleInterval = new TimeParameter();
            m_ActualSampleInterval.Key = NameStringTimeFreq.ActualSampleInterval;
            m_ActualSampleInterval.FormatString = "{0:A5}s";
            m_ActualSampleInterval.DisplayName = "@";
            m_ActualSampleInterval.FormattedValue = "0.0 s";
            m_ActualSampleInterval.MaxValue = 10000000000.0;
            m_ActualSampleInterval.MinValue = 0.0;
            m_ActualSampleInterval.DefaultValue = 0.0;
            m_ActualSampleInterval.Value = 0.0; // readonly field//sample interval will be set and displayed after acq
            m_ActualSampleInterval.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;

            m_SampleRate = new DoubleParameter();
			m_SampleRate.Key = NameStringTimeFreq.SampleRate;
            // The sample rate is capped at 25e6 and has a floor of 0.
            m_SampleRate.MaxValue = 25000000.0;
            m_SampleRate.MinValue = 0.0;
            m_SampleRate.DefaultValue = 0;
            m_SampleRate.Value = 0.0; // readonly field//sample interval will be set and displayed after acq
            m_SampleRate.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;

            // Start and stop time both allow -1 to 1000 s and default to 0. Neither is bound to a
            // SCPI command here.
            m_StartTime = new TimeParameter();
            m_StartTime.Key = "Start Frequency";
            m_StartTime.FormatString = "{0:A5}s";
            m_StartTime.DisplayName = "Start Time";
            m_StartTime.FormattedValue = "0.0 s";
            m_StartTime.MaxValue = 1000.0;
            m_StartTime.MinValue = -1.0;
            m_StartTime.DefaultValue = 0.0;
            m_StartTime.Value = m_StartTime.DefaultValue;
            m_StartTime.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;
            
            m_StopTime = new TimeParameter();
            m_StopTime.Key = "Stop Frequency";
            m_StopTime.FormatString = "{0:A5}s";
            m_StopTime.DisplayName = "Stop Time";
            m_StopTime.FormattedValue = "0.0 s";
            m_StopTime.MaxValue = 1000.0;
            m_StopTime.MinValue = -1.0;
            m_StopTime.DefaultValue = 0.0;
            m_StopTime.Value = m_StopTime.DefaultValue;
            m_StopTime.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;
            #endregion 

            // Must follow the creation of the parameters, because it passes those fields to
            // SetScpiCommand.
            SetupScpiCommand(theMeas.ScpiName);
        }


        /// <summary>
        /// Binds the center frequency, its step and its step auto state to SCPI paths under the
        /// FREQuency:CENTer tree. In SCPI syntax, square brackets mark optional nodes, so :SENSe
        /// and :INCRement may be left out.
        /// </summary>
        protected void SetupScpiCommand(string measNode)
        {
            SetScpiCommand(m_CenterFrequency, "[:SENSe]:FREQuency:CENTer");
            SetScpiCommand(m_CFStep, "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]");
            SetScpiCommand(m_CFStepAutoMan, "[:SENSe]:FREQuency:CENTer:STEP:AUTO");
        }
    }

    /// <summary>
    /// Holds the trace parameters. A twelve-entry float list array is created first, and its
    /// entries 0 to 6 become the envelope, max-hold, min-hold, upper mask, lower mask, 70 us RMS
    /// and off-power mask traces. The raw IQ, entire envelope, slot and subframe lists are separate
    /// objects.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryTrace : StateFactoryBase
    {
        // Traces
        SAListParameterArray<float> m_TraceList;			// Array holding all traces
        SAListParameter<float> m_RawIQData;                 // Raw IQ data
        SAListParameter<float> m_RfEnvelopeTrace;           // Rf envelope trace for LTE
        SAListParameter<float> m_EntireRfEnvelopeTrace;     // Rf envelope trace includes slot 0 ~ slot 19 
        SAListParameter<float> m_MaxTrace;
        SAListParameter<float> m_MinTrace;
        SAListParameter<float> m_UpperLimitMaskTrace;    // Upper limit mask trace
        SAListParameter<float> m_LowerLimitMaskTrace;    // Lower limit mask trace
        /// <summary>
        /// Envelope trace length, with both minimum and default set to 0.
        /// </summary>
        IIntParameter m_RfEnvTraceLength;                           // Rf envelope trace length
        /// <summary>
        /// Integer array sized to one entry with default 0 in InitializeComponent.
        /// </summary>
        IIntParameterArray m_SlotIndexTrace;                        //Index of slots showed on display trace
        /// <summary>
        /// Slot and subframe lists hold doubles, whereas the display traces hold floats.
        /// </summary>
        SAListParameter<double> m_SlotAvgPwrTrace;
        SAListParameter<double> m_SlotWidthTrace;

        SAListParameter<double> m_SubframeAvgPwrTrace;
        SAListParameter<double> m_SubframeWidthTrace;
        // line
        SAListParameter<float> m_EntireRf70usRMSTrace;       //Rf envelope rms trace of 70 us for the entire measurement length 
        /// <summary>
        /// Taken from entry 6 of m_TraceList.
        /// </summary>
        SAListParameter<float> m_OffPowerLimitMaskLine;	// line

        /// <summary>
        /// All set-up happens in InitializeComponent.
        /// </summary>
        public StateFactoryTrace(IDataDictionary data) : base("StateFactoryTrace")
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the array size to 12 before reading entries 0 to 6. It then replaces seven of the
        /// freshly created lists with those entries, so the key, visibility and recall settings
        /// that follow apply to the objects returned by the array rather than to the ones first
        /// created. Each list gets an empty display name and error message and a null format
        /// provider.
        /// </summary>
        private void InitializeComponent()
        {
            m_TraceList = new SAListParameterArray<float>();
            m_TraceList.Size = 12;
            m_TraceList.CustomerVisible = true;
            m_TraceList.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;
            m_TraceList.Key = NameStringTrace.TraceList;

            m_RawIQData = new SAListParameter<float>();
            
            m_RfEnvelopeTrace = new SAListParameter<float>();
            m_EntireRfEnvelopeTrace = new SAListParameter<float>();
            m_MaxTrace = new SAListParameter<float>();
            m_MinTrace = new SAListParameter<float>();
            m_UpperLimitMaskTrace = new SAListParameter<float>();
            m_LowerLimitMaskTrace = new SAListParameter<float>();
            m_RfEnvTraceLength = new IntParameter();
            m_SlotIndexTrace = new IntParameterArray();
            m_SlotAvgPwrTrace = new SAListParameter<double>();
            m_SlotWidthTrace = new SAListParameter<double>();

            m_SubframeAvgPwrTrace = new SAListParameter<double>();
            m_SubframeWidthTrace = new SAListParameter<double>();

            m_EntireRf70usRMSTrace = new SAListParameter<float>();
            m_OffPowerLimitMaskLine = new SAListParameter<float>();
            
            // Traces
            m_RfEnvelopeTrace = m_TraceList[0];
            
            m_MaxTrace = m_TraceList[1];
            m_MinTrace = m_TraceList[2];
            m_UpperLimitMaskTrace = m_TraceList[3];
            m_LowerLimitMaskTrace = m_TraceList[4];
            m_EntireRf70usRMSTrace = m_TraceList[5];
            m_OffPowerLimitMaskLine = m_TraceList[6];

			// Raw IQData trace
			m_RawIQData.Key = NameStringTrace.RawIQData;
			m_RawIQData.CustomerVisible = true;
			m_RawIQData.DisabledErrorMessage = "";
			m_RawIQData.DisplayName = "";
			m_RawIQData.FormatProvider = null;
			m_RawIQData.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;

			// Trace
			m_RfEnvelopeTrace.Key = NameStringTrace.RfEnvelopeTrace;
            m_RfEnvelopeTrace.CustomerVisible = true;
			m_RfEnvelopeTrace.DisabledErrorMessage = "";
			m_RfEnvelopeTrace.DisplayName = "";
			m_RfEnvelopeTrace.FormatProvider = null;
			m_RfEnvelopeTrace.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;
            
            m_EntireRfEnvelopeTrace.Key = NameStringTrace.EntireRfEnvelopeTrace;
            m_EntireRfEnvelopeTrace.CustomerVisible = true;
			m_EntireRfEnvelopeTrace.DisabledErrorMessage = "";
			m_EntireRfEnvelopeTrace.DisplayName = "";
			m_EntireRfEnvelopeTrace.FormatProvider = null;
			m_EntireRfEnvelopeTrace.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;

            m_RfEnvTraceLength.Key = NameStringTrace.RfEnvTraceLength;
			m_RfEnvTraceLength.MinValue = 0;
			m_RfEnvTraceLength.DefaultValue = 0;
            m_RfEnvTraceLength.Value = m_RfEnvTraceLength.DefaultValue;
            m_RfEnvTraceLength.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;

            m_MaxTrace.Key = NameStringTrace.MaxHoldTrace;
            m_MaxTrace.CustomerVisible = true;
			m_MaxTrace.DisabledErrorMessage = "";
			m_MaxTrace.DisplayName = "";
			m_MaxTrace.FormatProvider = null;
			m_MaxTrace.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;

            m_MinTrace.Key = NameStringTrace.MinHoldTrace;
            m_MinTrace.CustomerVisible = true;
			m_MinTrace.DisabledErrorMessage = "";
			m_MinTrace.DisplayName = "";
			m_MinTrace.FormatProvider = null;
			m_MinTrace.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;

			// Upper Limit Mask trace
			m_UpperLimitMaskTrace.Key = NameStringTrace.UpperLimitMaskTrace;
            m_UpperLimitMaskTrace.CustomerVisible = true;
			m_UpperLimitMaskTrace.DisabledErrorMessage = "";
			m_UpperLimitMaskTrace.DisplayName = "";
			m_UpperLimitMaskTrace.FormatProvider = null;
			m_UpperLimitMaskTrace.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;

			// Lower Limit Mask trace
			m_LowerLimitMaskTrace.Key = NameStringTrace.LowerLimitMaskTrace;
            m_LowerLimitMaskTrace.CustomerVisible = true;
			m_LowerLimitMaskTrace.DisabledErrorMessage = "";
			m_LowerLimitMaskTrace.DisplayName = "";
			m_LowerLimitMaskTrace.FormatProvider = null;
			m_LowerLimitMaskTrace.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;

            // Slot Index trace
            m_SlotIndexTrace.Size = 1;
            m_SlotIndexTrace.Key = NameStringTrace.SlotIndexTrace;
            m_SlotIndexTrace.DefaultValue = 0;
            m_SlotIndexTrace.CustomerVisible = true;
            m_SlotIndexTrace.DisabledErrorMessage = "";
            m_SlotIndexTrace.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;

            // Slot Average Power trace
            m_SlotAvgPwrTrace.Key = NameStringTrace.SlotAvgPwrTrace;
            m_SlotAvgPwrTrace.CustomerVisible = true;
            m_SlotAvgPwrTrace.DisabledErrorMessage = "";
            m_SlotAvgPwrTrace.DisplayName = "";
            m_SlotAvgPwrTrace.FormatProvider = null;
            m_SlotAvgPwrTrace.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;

            // Slot Width trace
            m_SlotWidthTrace.Key = NameStringTrace.SlotWidthTrace;
            m_SlotWidthTrace.CustomerVisible = true;
            m_SlotWidthTrace.DisabledErrorMessage = "";
            m_SlotWidthTrace.DisplayName = "";
            m_SlotWidthTrace.FormatProvider = null;
            m_SlotWidthTrace.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;

            // Subframe Average Power trace
            m_SubframeAvgPwrTrace.Key = NameStringTrace.SubframeAvgPwrTrace;
            m_SubframeAvgPwrTrace.CustomerVisible = true;
            m_SubframeAvgPwrTrace.DisabledErrorMessage = "";
            m_SubframeAvgPwrTrace.DisplayName = "";
            m_SubframeAvgPwrTrace.FormatProvider = null;
            m_SubframeAvgPwrTrace.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;

            // Subframe Width trace
            m_SubframeWidthTrace.Key = NameStringTrace.SubframeWidthTrace;
            m_SubframeWidthTrace.CustomerVisible = true;
            m_SubframeWidthTrace.DisabledErrorMessage = "";
            m_SubframeWidthTrace.DisplayName = "";
            m_SubframeWidthTrace.FormatProvider = null;
            m_SubframeWidthTrace.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;

			// line
			// Entire Rf Envelope 70us RMS trace
			m_EntireRf70usRMSTrace.Key = NameStringTrace.EntireRf70usRMSTrace;
            m_EntireRf70usRMSTrace.CustomerVisible = true;
			m_EntireRf70usRMSTrace.DisabledErrorMessage = "";
			m_EntireRf70usRMSTrace.DisplayName = "";
			m_EntireRf70usRMSTrace.FormatProvider = null;
			m_EntireRf70usRMSTrace.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;
			
			// Off power limit mask line
			m_OffPowerLimitMaskLine.Key = NameStringTrace.OffPowerLimitMaskLine;
			m_OffPowerLimitMaskLine.CustomerVisible = true;
			m_OffPowerLimitMaskLine.DisabledErrorMessage = "";
			m_OffPowerLimitMaskLine.DisplayName = "";
			m_OffPowerLimitMaskLine.FormatProvider = null;
			m_OffPowerLimitMaskLine.SaveRecallType = Keysight.SA.Data.StateChange.NoMatter;
        }
    }
    
    /// <summary>
    /// Keys for trace parameters and trace-derived values. The trailing notes give the type each
    /// key is meant to carry.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringTrace
    {
        public const string TraceList = "PVT_TraceList";
        public const string RawIQData = "PVT_RawIQData";                            // List<Complex>
        public const string RfEnvelopeTrace = "PVT_RfEnvelopeTrace";                // List<float>
        public const string EntireRfEnvelopeTrace = "PVT_EntireRfEnvelopeTrace";    // List<float>
        public const string MaxHoldTrace = "PVT_MaxHoldTrace";                      // List<float>
        public const string MinHoldTrace = "PVT_MinHoldTrace";                      // List<float>
        public const string UpperLimitMaskTrace = "PVT_UpperLimitMaskTrace";        // List<float>
        public const string LowerLimitMaskTrace = "PVT_LowerLimitMaskTrace";        // List<float>
        /// <summary>
        /// An integer value rather than a list, matching the IntParameter built for it.
        /// </summary>
        public const string RfEnvTraceLength = "PVT_RfEnvTraceLength";              // int
        public const string EntireMagSqrAvg = "PVT_EntireMagSqrAvg";                // double

        /// <summary>
        /// The slot and subframe keys here name the per-slot and per-subframe lists. The Scpi keys
        /// below are distinct strings, so a lookup under one does not return the other.
        /// </summary>
        public const string SlotIndexTrace = "PVT_SlotIndexTrace";
        public const string SlotAvgPwrTrace = "PVT_SlotAvgPwrTrace";
        public const string SubframeWidthTrace = "PVT_SubframeWidthTrace";
        public const string SubframeAvgPwrTrace = "PVT_SubframeAvgPwrTrace";
        public const string SlotWidthTrace = "PVT_SlotWidthTrace";

        public const string SlotAvgPwrScpi = "PVT_SlotAvgPwrScpi";
        public const string SlotWidthScpi = "PVT_SlotWidthScpi";

        public const string SubframePwrScpi = "PVT_SubframePwrScpi";
        public const string SubframeWidthScpi = "PVT_SubframeWidthScpi";

        //line
        public const string EntireRf70usRMSTrace = "PVT_EntireRf70usRMSTrace";      // List<float>
        /// <summary>
        /// Keys entry 6 of the trace array in StateFactoryTrace.
        /// </summary>
        public const string OffPowerLimitMaskLine = "PVT_OffPowerLimitMaskLine";    // List<float>
    }
}
