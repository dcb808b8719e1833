/*
 * Turns one capture's demodulation results from the MAC measurement object into scalar results,
 * traces, averages and pass/fail flags in the shared data dictionary. Initialize binds every
 * dictionary parameter once, and Go then runs a fixed pipeline: CalcCaptureTimeSummaryTrace copies
 * MAC globals into the per-slot fields and trace buffers, Average folds those slot fields into the
 * averaged and maximum parameters, and later steps read those parameters back.
 * CalcPowerTimingPhase and CheckLimit build the per-channel table and the pass/fail lists, and the
 * invalid-data steps overwrite results with -999 placeholders when the MAC is not active.
 * PrepareResources must run before Go so that the reusable float buffers have capacity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Diagnostics.Contracts;

using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Dsp;
using BriroDor.MAC;
using BriroDor.MAC.Cdma2kDemodCommon;
using BriroDor.Measurements.CodeDomainCdma2k;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Measurements.QpskEvm;
using BriroDor.Types;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Lib.Common;
using Keysight.SA.Data;


namespace BriroDor.Measurements.Cdma2kRho
{
    /// <summary>
    /// Holds only references to dictionary parameters and reusable buffers, so each call to Go
    /// writes its results into the same shared dictionary entries rather than returning them.
    /// </summary>
    public class ResultsGenerator : ResultsGeneratorBase
    {
        // input:
        RhoCdma2kMac                m_MacMeas;

        // Context data dictionary
        IDataDictionary             m_data;

        // i/o:
        IMessageService             m_messageService;

        // internal
        private bool                m_isSyncError = false;
        /// <summary>
        /// m_isSyncError is recomputed at the start of every Go from m_MacMeas.IsActive.
        /// m_isAborted is only stored and returned through IsAborted; nothing shown in this class
        /// reads it.
        /// </summary>
        private bool                m_isAborted = false;

        // data queried from dictionary:
        IEnumParameter<RadioDevice> m_radioDevice;
        /// <summary>
        /// Averaging runs only when this flag is true and the counter is above 1; otherwise Average
        /// copies the slot values straight through.
        /// </summary>
        IBooleanParameter           m_averageState;
        IIntParameter               m_averageCounter;
        IFrequencyParameter         m_ChipRate;
        IEnumParameter              m_Rc1Rc2;

        // Limits, copied from Dictionary
        IDoubleParameter            m_RmsEvmLimit;
        IDoubleParameter            m_PeakEvmLimit;
        IDoubleParameter            m_RhoLimit;
        IRelativeAmplitudeParameter m_PeakCdeLimit;
        ITimeParameter              m_TimingErrorLimit;
        IDoubleParameter            m_PhaseErrorLimit;

        /// <summary>
        /// Eleven-entry scalar vector written by CalcScalarResults in this order: RMS EVM avg, peak
        /// EVM max, mag error avg, phase error avg, I/Q offset avg, frequency error avg, rho avg,
        /// peak CDE max, peak CDE channel, active channel count avg, time offset avg.
        /// GenInvalidTraces writes the same layout.
        /// </summary>
        SAListParameter<float>      m_ScalarResults1;

        // Result parameters
        IDoubleParameter            m_RmsEvmAvg;
        /// <summary>
        /// The Avg parameters are both input and output for Average: their previous value is passed
        /// back into Averaging.DoAverage together with the new slot value.
        /// </summary>
        IDoubleParameter            m_PeakEvmAvg;
        IDoubleParameter            m_MagErrorAvg;
        IDoubleParameter            m_PhaseErrorAvg;
        IRelativeAmplitudeParameter m_IqOffsetAvg;
        IFrequencyParameter         m_FreqErrorAvg;
        IDoubleParameter            m_RhoResultAvg;
        IRelativeAmplitudeParameter m_PeakCdeAvg;
        IIntParameter               m_PeakCdeChNum;
        IIntParameter               m_NumOfActiveChannelsAvg;
        IDoubleParameter            m_TimeOffsetAvg;

        /// <summary>
        /// The Max parameters hold peak-hold results. Magnitude, phase, frequency and time errors
        /// use absolute-value maxima, and the others use signed maxima.
        /// </summary>
        IDoubleParameter            m_RmsEvmMax;
        IDoubleParameter            m_PeakEvmMax;
        IDoubleParameter            m_MagErrorMax;
        IDoubleParameter            m_PhaseErrorMax;
        IRelativeAmplitudeParameter m_IqOffsetMax;
        IFrequencyParameter         m_FreqErrorMax;
        IDoubleParameter            m_RhoResultMax;
        IRelativeAmplitudeParameter m_PeakCdeMax;
        IDoubleParameter            m_TimeOffsetMax;

        // Traces
        SAListParameter<float>      m_EvmVector;
        /// <summary>
        /// These three trace parameters are filled from the matching ArraySegmentEx buffers below,
        /// which are also scanned later for auto-scale maxima.
        /// </summary>
        SAListParameter<float>      m_MagErrorVector;
        SAListParameter<float>      m_PhaseErrorVector;
        SAListParameter<float>      m_IqTraceVector;
        /// <summary>
        /// Six-entry 0/1 list written by CheckLimit in this order: RMS EVM, peak EVM, rho, peak
        /// CDE, timing error, phase error. GenInvalidTraces sets all six to 1.
        /// </summary>
        SAListParameter<float>      m_PassFailList;
        /// <summary>
        /// Integer flags are produced with Convert.ToInt32 on a bool, so each holds 0 or 1.
        /// </summary>
        IIntParameter               m_RmsEvmPassFail;
        IIntParameter               m_PeakEvmPassFail;
        IIntParameter               m_RhoPassFail;
        IIntParameter               m_PeakCdePassFail;
        IIntParameter               m_TimingErrorPassFail;
        IIntParameter               m_PhaseErrorPassFail;

        /// <summary>
        /// Flat table with six floats per active channel: code length, code index, power in dB,
        /// timing offset, phase offset in degrees, and CDE in dB.
        /// </summary>
        SAListParameter<float>      m_PowerTimingPhaseVector;
        IIntParameter               m_PeakCdeCodeLevel;
        IStringParameter            m_PeakCdeCodeIq;
        IIntParameter               m_NumOfActiveChannelsMax;

        // Polar - I/Q traces with marker
        SAListParameter<float>      m_IPolarVector;
        SAListParameter<float>      m_QPolarVector;

        // Polar - Full I/Q traces with marker
        SAListParameter<float>      m_IFullPolarVector;
        SAListParameter<float>      m_QFullPolarVector;

        //Dictionary Parameters
        IBooleanParameter           m_PassFail;

        //Average parameters
        SAListParameter<float>      m_PassFailListAverage;

        // For max value on trace parameters
        IDoubleParameter            m_MaxAbsValueOnMagErrorVr;
        /// <summary>
        /// Largest absolute value on each trace, written by GetMaxValueForAutoScale for display
        /// scaling.
        /// </summary>
        IDoubleParameter            m_MaxAbsValueOnPhaseErrorVr;
        IDoubleParameter            m_MaxAbsValueOnEvmVr;

        /// <summary>
        /// FullVector, ChipOffset, IqChips and 45DegRot only affect the polar traces built in
        /// CalculateTrace and CalculateFullVecTrace.
        /// </summary>
        IBooleanParameter           m_FullVector;
        IIntParameter               m_ChipOffset;
        IIntParameter               m_IqChips;
        IBooleanParameter           m_FortyfiveDegRot;

        /// <summary>
        /// Per-slot values for a single capture, written by CalcCaptureTimeSummaryTrace and read by
        /// Average. Avg and Max slot values are always set to the same number, because one capture
        /// yields a single value for each.
        /// </summary>
        double m_RmsEvmAvgSlot;
        double m_RmsEvmMaxSlot;
        double m_PeakEvmAvgSlot;
        double m_PeakEvmMaxSlot;
        double m_PeakCdeAvgSlot;
        double m_PeakCdeMaxSlot;
        int    m_PeakCdeCodeLevelValue;
        int    m_PeakCdeCodeIndexValue;
        string m_PeakCdeCodeIqValue = string.Empty;
        double m_FreqErrorAvgSlot;
        double m_FreqErrorMaxSlot;
        double m_RhoAvgSlot;
        double m_RhoMaxSlot;
        double m_MagErrorAvgSlot;
        double m_MagErrorMaxSlot;
        double m_PhaseErrorAvgSlot;
        double m_PhaseErrorMaxSlot;
        int m_NumOfActiveChannelsAvgSlot;
        int m_NumOfActiveChannelsMaxSlot;
        double m_IqOffsetAvgSlot;
        double m_IqOffsetMaxSlot;
        double m_TimeOffsetAvgSlot;
        double m_TimeOffsetMaxSlot;


        /// <summary>
        /// Reusable trace buffers are given capacity in PrepareResources and resized on each
        /// capture. The auto-scale search reads them after the dictionary parameters are filled.
        /// </summary>
        ArraySegmentEx<float> m_MagErrorTraceFloat = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_PhaseErrorTraceFloat = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_EvmTraceFloat = new ArraySegmentEx<float>();

        ArraySegmentEx<float> m_PolarTraceArray = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_iTrace = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_qTrace = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_iFullTrace = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_qFullTrace = new ArraySegmentEx<float>();

        /// <summary>
        /// Copy targets passed to CopyAndGetSAListValue, so the polar list values are built in
        /// separate storage from the working I/Q buffers.
        /// </summary>
        ArraySegmentEx<float> m_iTrace_Copy = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_qTrace_Copy = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_iFullTrace_Copy = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_qFullTrace_Copy = new ArraySegmentEx<float>();

        /// <summary>
        /// Interleaved I/Q working buffers: the windowed and the full trace, rotated before
        /// normalization.
        /// </summary>
        private ArraySegmentEx<float> m_iqTraceComplex = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_iqFullTraceComplex = new ArraySegmentEx<float>();

        /// <summary>
        /// Stores the collaborators and binds all dictionary parameters at once. A missing
        /// dictionary key therefore shows up here, not during Go.
        /// </summary>
        public ResultsGenerator(RhoCdma2kMac macMeas, IDataDictionary data, IMessageService messageService)
        {
            m_MacMeas = macMeas;
            m_data = data;
            m_messageService = messageService;

            // Initialize may be called again later to rebind the parameters if the dictionary
            // entries are replaced.
            Initialize();
        }

        // initialize:
        // 1. Get data variables from context data dictionary:
        public void Initialize()
        {
            // Get additional variables directly from data dictionary
            m_averageState = m_data.SafeGet<IBooleanParameter>("Average State");
            // All lookups use SafeGet with fixed key strings, so renaming a key in the dictionary
            // requires changing the matching string here.
            m_averageCounter = m_data.SafeGet<IIntParameter>("Average Counter");

            // Query data values from the dictionary
            m_radioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_ChipRate = m_data.SafeGet<IFrequencyParameter>("Chip Rate");
            m_Rc1Rc2 = m_data.SafeGet<IEnumParameter>("Radio Config");
            m_FullVector = m_data.SafeGet<IBooleanParameter>("FullVector");
            m_IqChips = m_data.SafeGet<IIntParameter>("IqChips");
            m_ChipOffset = m_data.SafeGet<IIntParameter>("ChipOffset");
            m_FortyfiveDegRot = m_data.SafeGet<IBooleanParameter>("45DegRot");

            // Query parameters from the dictionary into local (typed) variables
            m_RmsEvmLimit = m_data.SafeGet<IDoubleParameter>("RMS EVM Limit");          // dB
            m_PeakEvmLimit = m_data.SafeGet<IDoubleParameter>("Peak EVM Limit");          // dB
            m_RhoLimit = m_data.SafeGet<IDoubleParameter>("Rho (Composite) Limit");               // without units, in %
            m_PeakCdeLimit = m_data.SafeGet<IRelativeAmplitudeParameter>("Peak CDE Limit");        // dBc
            m_TimingErrorLimit = m_data.SafeGet<ITimeParameter>("Timing Error Limit");    // ns
            m_PhaseErrorLimit = m_data.SafeGet<IDoubleParameter>("Phase Error Limit");    // degree

            // Scalar results
            m_ScalarResults1 = m_data.SafeGet<SAListParameter<float>>("Scalar Results n=1");

            // Results
            m_RmsEvmAvg = m_data.SafeGet<IDoubleParameter>("RMS EVM Avg");         // in dB
            m_PeakEvmAvg = m_data.SafeGet<IDoubleParameter>("Peak EVM Avg");       // in dB
            m_MagErrorAvg = m_data.SafeGet<IDoubleParameter>("Mag Error Avg");      // in %
            m_PhaseErrorAvg = m_data.SafeGet<IDoubleParameter>("Phase Error Avg");    // deg
            m_IqOffsetAvg = m_data.SafeGet<IRelativeAmplitudeParameter>("I/Q Offset");    // dBc
            m_FreqErrorAvg = m_data.SafeGet<IFrequencyParameter>("Frequency Error Avg");
            m_RhoResultAvg = m_data.SafeGet<IDoubleParameter>("Rho Result Avg");
            m_PeakCdeAvg = m_data.SafeGet<IRelativeAmplitudeParameter>("Peak Cde Result Avg");       // dBc
            m_PeakCdeChNum = m_data.SafeGet<IIntParameter>("Peak Cde Channel Number");
            m_NumOfActiveChannelsAvg = m_data.SafeGet<IIntParameter>("Number of Active Channels Averaged");
            m_TimeOffsetAvg = m_data.SafeGet<IDoubleParameter>("Time Offset Result");

            m_RmsEvmMax = m_data.SafeGet<IDoubleParameter>("RMS EVM Max");        // in dB
            m_PeakEvmMax = m_data.SafeGet<IDoubleParameter>("Peak EVM PeakHold Max");      // in dB
            m_MagErrorMax = m_data.SafeGet<IDoubleParameter>("Mag Error Max");      // in %
            m_PhaseErrorMax = m_data.SafeGet<IDoubleParameter>("Phase Error Max");    // deg
            m_IqOffsetMax = m_data.SafeGet<IRelativeAmplitudeParameter>("I/Q Offset Max");    // dBc
            m_FreqErrorMax = m_data.SafeGet<IFrequencyParameter>("Frequency Error Max");
            m_RhoResultMax = m_data.SafeGet<IDoubleParameter>("Rho Result Max");
            m_PeakCdeMax = m_data.SafeGet<IRelativeAmplitudeParameter>("Peak Cde Result Max");       // dBc
            m_TimeOffsetMax = m_data.SafeGet<IDoubleParameter>("Time Offset Result Max");

            // Traces
            m_EvmVector = m_data.SafeGet<SAListParameter<float>>("EVM Vector");      // dB
            m_MagErrorVector = m_data.SafeGet<SAListParameter<float>>("Mag Error Vector");      // % of rms of reference signal
            m_PhaseErrorVector = m_data.SafeGet<SAListParameter<float>>("Phase Error Vector"); // deg
            m_IqTraceVector = m_data.SafeGet<SAListParameter<float>>("IQ Trace Vector"); // dimless
            m_PassFailList = m_data.SafeGet<SAListParameter<float>>("Pass/Fail List");
            m_RmsEvmPassFail = m_data.SafeGet<IIntParameter>("RMS EVM Pass/Fail Result");
            m_PeakEvmPassFail = m_data.SafeGet<IIntParameter>("Peak EVM Pass/Fail Result");
            m_RhoPassFail = m_data.SafeGet<IIntParameter>("Rho Pass Fail");
            m_PeakCdePassFail = m_data.SafeGet<IIntParameter>("Peak CDE Pass/Fail");
            m_TimingErrorPassFail = m_data.SafeGet<IIntParameter>("Timing Error Pass/Fail");
            m_PhaseErrorPassFail = m_data.SafeGet<IIntParameter>("Phase Error Pass/Fail");
            m_PowerTimingPhaseVector = m_data.SafeGet<SAListParameter<float>>("Power Timing Phase Results Vector");
            m_PeakCdeCodeLevel = m_data.SafeGet<IIntParameter>("Peak CDE Code Level");
            m_PeakCdeCodeIq = m_data.SafeGet<IStringParameter>("Peak CDE Code I/Q Type");
            m_NumOfActiveChannelsMax = m_data.SafeGet<IIntParameter>("Number of Active Channels Peak");

            //Polar - I/Q traces with markers
            m_IPolarVector = m_data.SafeGet<SAListParameter<float>>("I Polar Vector");
            m_QPolarVector = m_data.SafeGet<SAListParameter<float>>("Q Polar Vector");

            //Polar - Full I/Q traces with marker
            m_IFullPolarVector = m_data.SafeGet<SAListParameter<float>>("I Full Polar Vector");
            m_QFullPolarVector = m_data.SafeGet<SAListParameter<float>>("Q Full Polar Vector");

            // Dictionary Parameters
            m_PassFail = (IBooleanParameter) m_data["Pass/Fail"];

            // Averaging parameters
            m_PassFailListAverage = m_data.SafeGet<SAListParameter<float>>("Pass/Fail List Average");

            // For max value on trace parameters
            m_MaxAbsValueOnMagErrorVr = m_data.SafeGet<IDoubleParameter>("MaxAbsValueOnMagErrorVr");
            m_MaxAbsValueOnPhaseErrorVr = m_data.SafeGet<IDoubleParameter>("MaxAbsValueOnPhaseErrorVr");
            m_MaxAbsValueOnEvmVr = m_data.SafeGet<IDoubleParameter>("MaxAbsValueOnEvmVr");
        }

        /// <summary>
        /// Plain flag: set and read by callers, with no effect inside this class.
        /// </summary>
        public bool IsAborted
        {
            get { return m_isAborted; }
            set { m_isAborted = value; }
        }

        /// <summary>
        /// Go overwrites this flag at its start, so a value set by a caller only lasts until the
        /// next Go.
        /// </summary>
        public bool IsSyncError
        {
            get { return m_isSyncError; }
            set { m_isSyncError = value; }
        }

        /// <summary>
        /// Steps depend on each other in order: CalcScalarResults and CheckLimit read the
        /// parameters that Average and CalcMetricsInvalid just wrote, and GetMaxValueForAutoScale
        /// reads buffers filled by CalcCaptureTimeSummaryTrace. GenInvalidTraces runs last so that
        /// its placeholders replace everything written earlier.
        /// </summary>
        public void Go(bool isAcquisitionExecuted)
        {
            if (!m_MacMeas.IsActive)
            {
                m_messageService?.PostErrorMsg(ScpiStatusNumber.EXECUTION_ERROR, 
                    CommonResources.NotSynchronized);
                m_isSyncError = true;
            }
            else
            {
                m_messageService?.ClearMsgLine();
                m_isSyncError = false;
            }

            // isBase comes from RhoCommon and is passed to the helpers, while
            // CalcCaptureTimeSummaryTrace also calls the local IsBase(), which reads the Radio
            // Device parameter.
            bool isBase = RhoCommon.IsBase(m_data);

            // Calc scaler results in cdma common formats
            CalcCaptureTimeSummaryTrace(isBase);

            // When no new acquisition ran, Average is skipped and the Avg/Max parameters keep
            // their previous contents, which the scalar results and limit checks below then reuse.
            if (isAcquisitionExecuted)
            {
                // Average
                Average();
            }

            // Generate traces in MeasCore formats - OOR and IQ_AMP depend on isSyncError
            // Full vector processing is now executed during measurement runtime. 
            // Polar traces are prepared and put to dictionary for displaying ProcessPolarIQ() function;
            // Full vector is put to dictionary and it will be processed by other TMAPI code when required.
            if (m_isSyncError)
            {
                // Runs after Average, so its -999 placeholders replace the averaged values that
                // feed CalcScalarResults.
                CalcMetricsInvalid();
            }

            // The !isBase term is redundant: the condition holds for base measurements or for a
            // CDMA2000 radio config. For any other case the timing/phase table and its two flags
            // keep their previous values.
            if (isBase || (!isBase && m_Rc1Rc2.Value.Equals(RadioConfig.CDMA2000)))
            {
                CalcPowerTimingPhase(isBase);
            }

            // Must follow Average and CalcMetricsInvalid because it only packs the current
            // parameter values into m_ScalarResults1.
            CalcScalarResults();

            // Needs the timing and phase pass/fail flags that CalcPowerTimingPhase wrote just
            // before.
            CheckLimit(isBase);

            // Get max value for auto-scale
            GetMaxValueForAutoScale();

            // In case of invalid data, generate dummy trace
            if (m_isSyncError)
            {
                // Replaces every trace and list with fixed placeholders, including the pass/fail
                // lists that CheckLimit just wrote.
                GenInvalidTraces();
            }
        }

        /// <summary>
        /// Each buffer gets capacity 3072, or 3072 * 2 for interleaved I/Q buffers, and is then
        /// resized to length 0 so each capture starts empty. The decimation helper caps its output
        /// at the buffer's MaxLength.
        /// </summary>
        public void PrepareResources()
        {
            AllocSegment(m_MagErrorTraceFloat, 3072).Resize(0);
            AllocSegment(m_PhaseErrorTraceFloat, 3072).Resize(0);
            AllocSegment(m_EvmTraceFloat, 3072).Resize(0);

            AllocSegment(m_PolarTraceArray, 3072 * 2).Resize(0);
            AllocSegment(m_iTrace, 3072).Resize(0);
            AllocSegment(m_qTrace, 3072).Resize(0);
            AllocSegment(m_iFullTrace, 3072).Resize(0);
            AllocSegment(m_qFullTrace, 3072).Resize(0);

            AllocSegment(m_iqTraceComplex, 3072 * 2).Resize(0);
            AllocSegment(m_iqFullTraceComplex, 3072 * 2).Resize(0);

            AllocSegment(m_iTrace_Copy, 3072).Resize(0);
            AllocSegment(m_qTrace_Copy, 3072).Resize(0);
            AllocSegment(m_iFullTrace_Copy, 3072).Resize(0);
            AllocSegment(m_qFullTrace_Copy, 3072).Resize(0);
        }

        /// <summary>
        /// Empty: nothing here is released.
        /// </summary>
        public void ReleaseResources()
        {
        }

        // Generate invalid data
        public void GenInvalidTraces()
        {
            // -999 marks invalid values. Trace parameters get a one-point trace holding that
            // value.
            float[] invalidTr = new float[] { -999f };
            // Matches the eleven-entry layout of CalcScalarResults: the first six measured values
            // are -999, while rho, peak CDE, channel number, active channel count and time offset
            // are set to 0.
            m_ScalarResults1.Value = new SAListValue<float>(new float[] { -999f, -999f, -999f, -999f, -999f, -999f, 0f, 0f, 0f, 0f, 0f });
            m_EvmVector.Value = new SAListValue<float>(invalidTr);
            m_MagErrorVector.Value = new SAListValue<float>(invalidTr);
            m_PhaseErrorVector.Value = new SAListValue<float>(invalidTr);
            m_IqTraceVector.Value = new SAListValue<float>(new float[] { -999f, -999f });
            // All six pass/fail entries are set to 1.
            m_PassFailList.Value = new SAListValue<float>(new float[] { 1f, 1f, 1f, 1f, 1f, 1f });

            m_PowerTimingPhaseVector.Value = new SAListValue<float>(invalidTr);

            // polar
            m_IPolarVector.Value = new SAListValue<float>(new float[1]);
            // Polar traces become a single zero point instead of -999 values.
            m_QPolarVector.Value = new SAListValue<float>(new float[1]);
            m_IFullPolarVector.Value = new SAListValue<float>(new float[1]);
            m_QFullPolarVector.Value = new SAListValue<float>(new float[1]);

            // The averaged pass/fail list gets the same all-ones content as m_PassFailList.
            m_PassFailListAverage.Value = new SAListValue<float>(new float[] { 1f, 1f, 1f, 1f, 1f, 1f });
        }

        // Get information from MAC at the end of capture and save to slot variables
        private void CalcCaptureTimeSummaryTrace(bool isBase)
        {
            // The locals gather either the MAC's global results, when it is active, or fixed
            // placeholders. The per-slot fields are all assigned from them at the end.
            double rmsEvmAvg;
            double rmsEvmMax;
            double peakEvmAvg;
            double peakEvmMax;
            int peakCdeCodeLevel = 0;
            int peakCdeCodeChNum = 0;
            string peakCdeCodeIq = string.Empty;
            double peakCdeAvg;
            double peakCdeMax;
            double rho;
            double frequencyError;
            double magError;
            double phaseError;
            double iqOffset;
            double timeOffset;
            int NumOfActiveChannels;

            // temp, offsetIdx and chipRate are filled but none of them is read later in this
            // method.
            double[] temp = new double[4];
            int iSlot = 1;
            int offsetIdx = iSlot * 1536;
            // Reading the MAC globals below depends on m_MacMeas.IsActive, the same test Go used
            // to set m_isSyncError.
            double chipRate = (double)m_ChipRate.Value;

            // Get the general results
            if (m_MacMeas.IsActive)
            {
                // Only one EVM value exists per capture, so the max slot starts equal to the
                // average and the running maximum comes from Average.
                rmsEvmAvg = m_MacMeas.GlobalRmsEVM;  
                rmsEvmMax = rmsEvmAvg;      

                peakEvmAvg = m_MacMeas.GlobalPeakEVM;     
                peakEvmMax = peakEvmAvg;  

                // calc Peak CDE globally for all traces
                if (IsBase() || m_Rc1Rc2.Value.Equals(RadioConfig.CDMA2000))
                {
                    // The MAC reports the spreading level as an exponent, and this converts it to
                    // a code length. For example, level 6 gives 2^6 = 64, which is stored as the
                    // peak CDE code level.
                    int intValueOfSE = (int)System.Math.Pow(2.0, (double)m_MacMeas.PeakCdeCodeLevel);
                    peakCdeCodeLevel = intValueOfSE;

                    // GetSymbolRate is given the code length, not the exponent.
                    temp[0] = ProcCommon.GetSymbolRate(intValueOfSE);
                    int peakCdeCodeIndex = m_MacMeas.PeakCdeCodeIndex;
                    peakCdeCodeChNum = peakCdeCodeIndex;
                    temp[1] = peakCdeCodeIndex;

                    // The MAC's IQ part is mapped to both a display string ("I", "Q" or empty) and
                    // a branch enum value.
                    DemodIQPartType demodIqPart = (DemodIQPartType)m_MacMeas.PeakCdeIQPart;
                    peakCdeCodeIq = ConvertIqPartMACEnumToString(demodIqPart);
                    int peakCdeIqBranch = (int)ConvertIqPartMACEnumToMeasEnum(demodIqPart);
                    temp[2] = peakCdeIqBranch;

                    // The MAC peak CDE is a linear power ratio, converted here to dB. For example,
                    // 0.001 gives -30 dB.
                    double resCalcPCDEDB = BriroDor.Dsp.MathUtilities.LinearPowerToDb(m_MacMeas.PeakCdeValue);
                    peakCdeAvg = resCalcPCDEDB;
                    peakCdeMax = peakCdeAvg;
                    temp[3] = resCalcPCDEDB;
                }
                else
                {
                    // Without per-code results (non-base and not CDMA2000), peak CDE is reported
                    // as 0. The code level, channel and I/Q string stay at 0 and empty.
                    double dummy = 0.0;
                    peakCdeAvg = dummy;
                    peakCdeMax = peakCdeAvg;
                    temp[3] = dummy;
                }

                // The remaining global scalars are read the same way for every radio config.
                frequencyError = m_MacMeas.GlobalRmsFrequencyError;
                rho = m_MacMeas.GlobalRho;
                
                magError = m_MacMeas.GlobalRmsMagnitudeError;  // at IS95 also;
                phaseError = m_MacMeas.GlobalRmsPhaseError;   // at IS95 also;

                iqOffset = m_MacMeas.GlobalIQOffset;
                timeOffset = m_MacMeas.TimeOffset;
                NumOfActiveChannels = m_MacMeas.NumActiveChannels;

                // average and put to parameter - m_EvmVector
                if (IsBase() || (m_Rc1Rc2.Value.Equals(RadioConfig.CDMA2000)))
                {
                    // Base or CDMA2000: the MAC trace vectors are copied as they are into the
                    // reusable buffers, whose contents also back the list values.
                    m_EvmVector.Value = ListValueUtil.CopyAndGetSAListValue(m_MacMeas.GlobalEVMV, m_EvmTraceFloat);
                    m_PhaseErrorVector.Value = ListValueUtil.CopyAndGetSAListValue(m_MacMeas.GlobalPhaseErrorV, m_PhaseErrorTraceFloat);
                    m_MagErrorVector.Value = ListValueUtil.CopyAndGetSAListValue(m_MacMeas.GlobalMagnitudeErrorV, m_MagErrorTraceFloat);
                }
                else
                {
                    // Only for IS95 and NOT for adapter and base-adapter case!
                    PutFloatResultToListArrayManagerWithDecimation(m_EvmVector, m_EvmTraceFloat, m_MacMeas.GlobalEVMV);
                    // Other configurations keep every second sample of each MAC trace (see the
                    // decimation helper), so the stored traces are about half the captured length.
                    PutFloatResultToListArrayManagerWithDecimation(m_PhaseErrorVector, m_PhaseErrorTraceFloat, m_MacMeas.GlobalPhaseErrorV);
                    PutFloatResultToListArrayManagerWithDecimation(m_MagErrorVector, m_MagErrorTraceFloat, m_MacMeas.GlobalMagnitudeErrorV);
                }
            }
            else
            {
                // Not synchronized: EVM and peak CDE use 999, rho and the error values use 0. Go
                // then applies CalcMetricsInvalid and GenInvalidTraces on top of these.
                rmsEvmAvg = 999.0;
                rmsEvmMax = rmsEvmAvg;
                peakEvmAvg = 999.0;
                peakEvmMax = peakEvmAvg;
                peakCdeCodeLevel = 0;
                temp[0] = 0.0;
                peakCdeCodeChNum = 0;
                temp[1] = 0.0;
                peakCdeCodeIq = string.Empty;
                temp[2] = 0.0;
                peakCdeAvg = 999.0;
                peakCdeMax = 999.0;
                temp[3] = 999.0;
                frequencyError = 999.0;
                rho = 0.0;
                magError = 0.0;
                phaseError = 0.0;
                iqOffset = 0.0;
                timeOffset = 0.0;
                NumOfActiveChannels = 0;

                // The traces are still copied from the MAC so that the buffers used for
                // auto-scaling are refreshed, even though GenInvalidTraces later replaces the
                // displayed lists.
                m_EvmVector.Value = ListValueUtil.CopyAndGetSAListValue(m_MacMeas.GlobalEVMV, m_EvmTraceFloat);
                m_PhaseErrorVector.Value = ListValueUtil.CopyAndGetSAListValue(m_MacMeas.GlobalPhaseErrorV, m_PhaseErrorTraceFloat);
                m_MagErrorVector.Value = ListValueUtil.CopyAndGetSAListValue(m_MacMeas.GlobalMagnitudeErrorV, m_MagErrorTraceFloat);
            }

            // The decision-point vector holds interleaved I/Q pairs. It is copied into
            // m_PolarTraceArray, which then feeds the polar trace builder.
            m_IqTraceVector.Value = ListValueUtil.CopyAndGetSAListValue(m_MacMeas.GlobalDecisionPointV, m_PolarTraceArray);

            // Polar View
            UpdateTraceForIQPolar(m_PolarTraceArray);

            // Fill the per-slot results
            // Note that we take into account possibility of averaging over more than one slot
            m_RmsEvmAvgSlot = rmsEvmAvg;
            // Each Avg slot and its Max slot get the same value. Average then combines them with
            // history in different ways.
            m_RmsEvmMaxSlot = rmsEvmMax;
            m_PeakEvmAvgSlot = peakEvmAvg;
            m_PeakEvmMaxSlot = peakEvmMax;
            // For other configurations the peak CDE slot fields are not assigned and keep the
            // values from the last capture that did set them.
            if (IsBase() || (m_Rc1Rc2.Value.Equals(RadioConfig.CDMA2000)))
            {
                m_PeakCdeAvgSlot = peakCdeAvg;
                m_PeakCdeMaxSlot = peakCdeMax;
                m_PeakCdeCodeLevelValue = peakCdeCodeLevel;
                m_PeakCdeCodeIndexValue = peakCdeCodeChNum;
                m_PeakCdeCodeIqValue = peakCdeCodeIq;
            }
            // Frequency error, rho, magnitude error, phase error, active channels, I/Q offset and
            // time offset follow the same single-value pattern.
            m_FreqErrorAvgSlot = frequencyError;
            m_FreqErrorMaxSlot = frequencyError;
            m_RhoAvgSlot = rho;
            m_RhoMaxSlot = rho;
            m_MagErrorAvgSlot = magError;
            m_MagErrorMaxSlot = magError;
            m_PhaseErrorAvgSlot = phaseError;
            m_PhaseErrorMaxSlot = phaseError;
            m_NumOfActiveChannelsAvgSlot = NumOfActiveChannels;
            m_NumOfActiveChannelsMaxSlot = NumOfActiveChannels;
            m_IqOffsetAvgSlot = iqOffset;
            m_IqOffsetMaxSlot = iqOffset;
            m_TimeOffsetAvgSlot = timeOffset;
            m_TimeOffsetMaxSlot = timeOffset;
        }

        // Average
        private void Average()
        {
            // Averaging needs both the enabled flag and a counter above 1. A counter of 0 or 1
            // falls to the else branch, which copies each slot value unchanged.
            if (m_averageState.Value && (m_averageCounter.Value > 1))
            {
                // in averaging or maximum mode
                int averageDepth = m_averageCounter.Value;
                // Each Scalar call passes the slot value, the previous averaged value and the
                // counter as depth, and the result replaces the stored average.
                m_RhoResultAvg.Value = Averaging.DoAverage(m_RhoAvgSlot, m_RhoResultAvg.Value, averageDepth, Averaging.AverageType.Scalar);
                m_RmsEvmAvg.Value = Averaging.DoAverage(m_RmsEvmAvgSlot, m_RmsEvmAvg.Value, averageDepth, Averaging.AverageType.Scalar);
                m_PeakEvmAvg.Value = Averaging.DoAverage(m_PeakEvmAvgSlot, m_PeakEvmAvg.Value, averageDepth, Averaging.AverageType.Scalar);
                m_PeakCdeAvg.Value = Averaging.DoAverage(m_PeakCdeAvgSlot, m_PeakCdeAvg.Value, averageDepth, Averaging.AverageType.Scalar);
                m_MagErrorAvg.Value = Averaging.DoAverage(m_MagErrorAvgSlot, m_MagErrorAvg.Value, averageDepth, Averaging.AverageType.Scalar);
                m_PhaseErrorAvg.Value = Averaging.DoAverage(m_PhaseErrorAvgSlot, m_PhaseErrorAvg.Value, averageDepth, Averaging.AverageType.Scalar);
                m_FreqErrorAvg.Value = Averaging.DoAverage(m_FreqErrorAvgSlot, m_FreqErrorAvg.Value, averageDepth, Averaging.AverageType.Scalar);
                m_IqOffsetAvg.Value = Averaging.DoAverage(m_IqOffsetAvgSlot, m_IqOffsetAvg.Value, averageDepth, Averaging.AverageType.Scalar);
                m_TimeOffsetAvg.Value = Averaging.DoAverage(m_TimeOffsetAvgSlot, m_TimeOffsetAvg.Value, averageDepth, Averaging.AverageType.Scalar);
                // The averaged active channel count is cast to int, which truncates any fractional
                // part of the average.
                m_NumOfActiveChannelsAvg.Value = (int)Averaging.DoAverage(m_NumOfActiveChannelsAvgSlot, m_NumOfActiveChannelsAvg.Value, averageDepth, Averaging.AverageType.Scalar);

                // Maximum-type calls keep a running peak for rho, EVM, peak CDE, I/Q offset and
                // channel count.
                m_RhoResultMax.Value = Averaging.DoAverage(m_RhoMaxSlot, m_RhoResultMax.Value, averageDepth, Averaging.AverageType.Maximum);
                m_RmsEvmMax.Value = Averaging.DoAverage(m_RmsEvmMaxSlot, m_RmsEvmMax.Value, averageDepth, Averaging.AverageType.Maximum);
                m_PeakEvmMax.Value = Averaging.DoAverage(m_PeakEvmMaxSlot, m_PeakEvmMax.Value, averageDepth, Averaging.AverageType.Maximum);
                m_PeakCdeMax.Value = Averaging.DoAverage(m_PeakCdeMaxSlot, m_PeakCdeMax.Value, averageDepth, Averaging.AverageType.Maximum);
                // The peak CDE code details are replaced only when the new maximum equals this
                // slot's value, so they keep describing the capture that produced the peak. A tie
                // with an earlier maximum also counts as a match.
                if (m_PeakCdeMax.Value == m_PeakCdeMaxSlot)
                {
                    m_PeakCdeCodeLevel.Value = m_PeakCdeCodeLevelValue;
                    m_PeakCdeChNum.Value = m_PeakCdeCodeIndexValue;
                    m_PeakCdeCodeIq.Value = m_PeakCdeCodeIqValue;
                }
                // The AbsMax calls use DoAbsAverage and apply to the signed errors (magnitude,
                // phase, frequency, time offset).
                m_MagErrorMax.Value = Averaging.DoAbsAverage(m_MagErrorMaxSlot, m_MagErrorMax.Value, averageDepth, Averaging.AverageType.AbsMax);
                m_PhaseErrorMax.Value = Averaging.DoAbsAverage(m_PhaseErrorMaxSlot, m_PhaseErrorMax.Value, averageDepth, Averaging.AverageType.AbsMax);
                m_FreqErrorMax.Value = Averaging.DoAbsAverage(m_FreqErrorMaxSlot, m_FreqErrorMax.Value, averageDepth, Averaging.AverageType.AbsMax);
                // The I/Q offset maximum uses the plain Maximum type, not AbsMax.
                m_IqOffsetMax.Value = Averaging.DoAverage(m_IqOffsetMaxSlot, m_IqOffsetMax.Value, averageDepth, Averaging.AverageType.Maximum);
                m_TimeOffsetMax.Value = Averaging.DoAbsAverage(m_TimeOffsetMaxSlot, m_TimeOffsetMax.Value, averageDepth, Averaging.AverageType.AbsMax);
                m_NumOfActiveChannelsMax.Value = (int)Averaging.DoAverage(m_NumOfActiveChannelsMaxSlot, m_NumOfActiveChannelsMax.Value, averageDepth, Averaging.AverageType.Maximum);
            }
            else
            {
                // Average count<=1
                m_RhoResultAvg.Value = m_RhoAvgSlot;
                // Without averaging, every Avg and Max parameter simply shows the latest capture.
                m_RmsEvmAvg.Value = m_RmsEvmAvgSlot;
                m_PeakEvmAvg.Value = m_PeakEvmAvgSlot;
                m_PeakCdeAvg.Value = m_PeakCdeAvgSlot;
                m_MagErrorAvg.Value = m_MagErrorAvgSlot;
                m_PhaseErrorAvg.Value = m_PhaseErrorAvgSlot;
                m_FreqErrorAvg.Value = m_FreqErrorAvgSlot;
                m_IqOffsetAvg.Value = m_IqOffsetAvgSlot;
                m_TimeOffsetAvg.Value = m_TimeOffsetAvgSlot;
                m_NumOfActiveChannelsAvg.Value = m_NumOfActiveChannelsAvgSlot;

                // Without averaging, the peak CDE code details are always taken from this capture.
                m_RhoResultMax.Value = m_RhoMaxSlot;
                m_RmsEvmMax.Value = m_RmsEvmMaxSlot;
                m_PeakEvmMax.Value = m_PeakEvmMaxSlot;
                m_PeakCdeMax.Value = m_PeakCdeMaxSlot;
                // These code detail fields are only refreshed for base or CDMA2000 in
                // CalcCaptureTimeSummaryTrace, so otherwise they repeat older values.
                m_PeakCdeCodeLevel.Value = m_PeakCdeCodeLevelValue;
                m_PeakCdeChNum.Value = m_PeakCdeCodeIndexValue;
                m_PeakCdeCodeIq.Value = m_PeakCdeCodeIqValue;
                m_MagErrorMax.Value = m_MagErrorMaxSlot;
                m_PhaseErrorMax.Value = m_PhaseErrorMaxSlot;
                m_FreqErrorMax.Value = m_FreqErrorMaxSlot;
                m_IqOffsetMax.Value = m_IqOffsetMaxSlot;
                m_TimeOffsetMax.Value = m_TimeOffsetMaxSlot;
                m_NumOfActiveChannelsMax.Value = m_NumOfActiveChannelsMaxSlot;
            }
        }

        // Fill the Scalar Results Vector
        private void CalcScalarResults()
        {
            // The floats are packed in the fixed order that display and remote consumers index.
            // Integer entries (channel number, active count) are stored as floats.
            m_ScalarResults1.Value = new SAListValue<float>(new float[] 
                {(float)m_RmsEvmAvg.Value,
                (float)m_PeakEvmMax.Value,
                (float)m_MagErrorAvg.Value,
                (float)m_PhaseErrorAvg.Value,
                (float)m_IqOffsetAvg.Value,
                (float)m_FreqErrorAvg.Value,
                (float)m_RhoResultAvg.Value,
                (float)m_PeakCdeMax.Value,
                m_PeakCdeChNum.Value,
                m_NumOfActiveChannelsAvg.Value,
                (float)m_TimeOffsetAvg.Value } );
        }

        /// <summary>
        /// Builds one six-float row per active channel, ordered from the highest spreading level
        /// down to the lowest. Timing and phase are made relative to a pilot channel, and channels
        /// outside the limits are counted.
        /// </summary>
        private void CalcPowerTimingPhase(bool isBase)
        {
            // notes on scalar results for adapter:
            // at Use All Channels, in expected result table it is noted that code level to be taken is from 0 ... 128
            // Results format: [level, index, iqPart, Tau, Theta, Level]
            float[] activeChanArray = m_MacMeas.ActiveChannelListV;
            // ActiveChannelListV is a flat list of (level, index, iqPart) triplets, so Length / 3
            // channels each get six output floats. For example, 12 entries describe 4 channels and
            // give 24 outputs.
            float[] results = new float[(activeChanArray.Length / 3) * 6];
            // Both statuses start as passing, so an empty channel list reports 0 failures and an
            // empty table.
            bool timingStatus = true;
            bool phaseStatus = true;
            int failCntTau = 0;
            int failCntTheta = 0;

            // The tau and theta arrays are indexed by the same channel number i as the triplets.
            if (m_MacMeas.ActiveChannelListV.Length != 0)
            {
                // Per-channel timing is in ns and phase in degrees, before the pilot offset is
                // removed.
                float[] tauArray = m_MacMeas.ActiveChannelTauV;   // in ns
                float[] thetaArray = m_MacMeas.ActiveChannelThetaV;   // in deg

                // offsets:
                int iSlot = 0;
                int roffset;
                float tauOffset = 0f;
                float thetaOffset = 0f;

                // used for get symbol rate
                int level;
                int index;
                double curPower;
                float curTau;
                float curTheta;
                double curCde;
                int iqPart;

                // loop index:
                int idxLevel;
                int lo, up;
                // Base searches levels 7 down to 2 and uses as reference the channel with (level
                // 6, index 0) or (level 7, index 16). Adapter searches levels 5 down to 1 and uses
                // (level 5, index 0).
                if (isBase)
                {
                    // Find which one should be used as Offset, in base search [6,0] for pilot channel
                    up = 7;   // 2^n - highest level of spreading code search
                    lo = 2;   // 2^n - lowest level of spreading code search
                    // If several channels match, the last one in the list sets the offsets. If
                    // none matches, both offsets stay 0 and the raw values are reported.
                    for (int i = 0; i < (activeChanArray.Length / 3); i++)
                    {
                        level = (int)activeChanArray[3 * i + 0];
                        index = (int)activeChanArray[3 * i + 1];
                        if ((level == 6 && index == 0) || (level == 7 && index == 16))
                        {
                            tauOffset = tauArray[i];
                            thetaOffset = thetaArray[i];
                        }
                    }
                }
                else
                {
                    // Find which one should be used as Offset, in adapter [5,0] for pilot channel
                    up = 5;   // 2^n - highest level of spreading code search
                    lo = 1;   // 2^n - lowest level of spreading code search
                    for (int i = 0; i < (activeChanArray.Length / 3); i++)
                    {
                        level = (int)activeChanArray[3 * i + 0];
                        index = (int)activeChanArray[3 * i + 1];
                        // Adapter reference: only level 5, index 0 counts.
                        if ((level == 5 && index == 0))
                        {
                            tauOffset = tauArray[i];
                            thetaOffset = thetaArray[i];
                        }
                    }
                }

                // Loop through all active channels, power, timing and phase output from MAC, output a big vector
                roffset = 0;
                // Outer loop over levels from up down to lo, so rows come out grouped by level
                // with the longest codes first. Channels whose level is outside [lo, up] are never
                // written, and their rows stay zero at the end of the table.
                for (idxLevel = up; idxLevel >= lo; idxLevel--)
                {
                    for (int j = 0; j < (activeChanArray.Length / 3); j++)
                    {
                        level = (int)activeChanArray[3 * j + 0];
                        // Exact match on the integer level reported by the MAC.
                        if (level == idxLevel)   // Idx towards 3GPP2
                        {
                            index = (int)activeChanArray[3 * j + 1];
                            iqPart = (int)activeChanArray[3 * j + 2];
                            curTau = tauArray[j];   // UI shows ns
                            curTheta = thetaArray[j];   // UI shows deg

                            // Subtracting the reference makes the pilot row 0 for both timing and
                            // phase.
                            curTau = curTau - tauOffset;
                            curTheta = curTheta - thetaOffset;
                            // The relative timing is scaled by this fixed factor, which the
                            // existing comment labels as a conversion to Q chips. The limit check
                            // below compares this scaled value.
                            curTau *= 813.80206f; // to Qchips
                            // Power and CDE are looked up by level exponent and code index. They
                            // come back in dB, or -999 if the MAC vector is too short.
                            curPower = GetSlotCdp(isBase, iSlot, level, index, iqPart);   // in dB
                            curCde = GetSlotCde(isBase, iSlot, level, index, iqPart);   // in dB

                            // The level exponent is replaced by the code length for output. For
                            // example, level 6 is stored as 64.
                            level = (int)System.Math.Pow(2, (double)level);
                            results[roffset + 0] = level;
                            results[roffset + 1] = index;
                            results[roffset + 2] = (float)curPower;   // (dB)
                            results[roffset + 3] = (float)curTau;     // Units in Q chips, in scpi, we set the unit as ns
                            results[roffset + 4] = (float)curTheta;   // Units in deg
                            results[roffset + 5] = (float)curCde;    // in dB
                            // roffset advances one row per matched channel, so rows stay
                            // contiguous in output order.
                            roffset += 6;

                            // The timing limit value is multiplied by 1e9 before comparison with
                            // the absolute scaled timing. Any channel above it counts as one
                            // failure.
                            if ((m_TimingErrorLimit.Value * 1e9 < Math.Abs(curTau)))
                            {
                                failCntTau++;
                            }
                            // The phase limit (degrees) is compared with the absolute relative
                            // phase, and any channel above it counts as one failure.
                            if ((m_PhaseErrorLimit.Value < Math.Abs(curTheta)))
                            {
                                failCntTheta++;
                            }
                        }
                    }
                }

                // A single failing channel is enough to set that status to failed. The counters
                // are only used for this test.
                if (failCntTau > 0)
                {
                    timingStatus = false;
                    failCntTau = 0;
                }
                else
                {
                    timingStatus = true;
                }

                if (failCntTheta > 0)
                {
                    phaseStatus = false;
                    failCntTheta = 0;
                }
                else
                {
                    phaseStatus = true;
                }
            }

            // Written as 1 when at least one channel exceeded the limit and 0 otherwise, and read
            // by CheckLimit right after.
            m_TimingErrorPassFail.Value = Convert.ToInt32(!timingStatus);
            m_PhaseErrorPassFail.Value = Convert.ToInt32(!phaseStatus);
            // The table always has (Length / 3) * 6 entries, including any zero rows for channels
            // that were not written.
            m_PowerTimingPhaseVector.Value = new SAListValue<float>(results);
        }

        /// <summary>
        /// Each flag below compares a limit with an Avg or Max result. The flags are stored as 0/1
        /// ints and floats, and an OR of six of them becomes the overall Pass/Fail value.
        /// </summary>
        private void CheckLimit(bool isBase)
        {
            var rConfig = m_Rc1Rc2;

            // This first group uses the averaged values (rho avg, RMS EVM avg) and the peak EVM
            // max. It feeds the averaged pass/fail list and the overall flag.
            bool rmsEvmPass = m_RhoLimit.Value > m_RhoResultAvg.Value;
            bool peakEvmPass = m_RmsEvmLimit.Value < m_RmsEvmAvg.Value;
            bool rhoPass = m_PeakEvmLimit.Value < m_PeakEvmMax.Value;
            bool peakCdeFail;
            bool timingErrorPass;
            bool phaseErrorPass;
            // For a non-base IS95 measurement, the peak CDE, timing and phase flags are forced to
            // false whatever the stored results are.
            if (!isBase && (RadioConfig)rConfig.Value == RadioConfig.IS95)
            {
                peakCdeFail = false;
                timingErrorPass = false;
                phaseErrorPass = false;
            }
            else
            {
                // The timing and phase flags are true when CalcPowerTimingPhase counted at least
                // one out-of-limit channel.
                peakCdeFail = m_PeakCdeLimit.Value < m_PeakCdeMax.Value;
                timingErrorPass = m_TimingErrorPassFail.Value == 1;
                phaseErrorPass = m_PhaseErrorPassFail.Value == 1;
            }

            // This second group uses the Max parameters and feeds the per-result integer flags and
            // m_PassFailList.
            bool rmsEvmFail = m_RhoLimit.Value > m_RhoResultMax.Value;
            bool peakEvmFail = m_RmsEvmLimit.Value < m_RmsEvmMax.Value;
            bool rhoFail = m_PeakEvmLimit.Value < m_PeakEvmMax.Value;
            bool peakCdeFailMax;
            // Same IS95 non-base exemption for the peak CDE flag of the max group.
            if (!isBase && (RadioConfig)rConfig.Value == RadioConfig.IS95)
            {
                peakCdeFailMax = false;
            }
            else
            {
                peakCdeFailMax = m_PeakCdeLimit.Value < m_PeakCdeMax.Value;
            }
            // Each integer flag receives the bool from the matching limit comparison on the max
            // group, as 0 or 1.
            m_RmsEvmPassFail.Value = Convert.ToInt32(peakEvmFail);
            m_PeakEvmPassFail.Value = Convert.ToInt32(rhoFail);
            bool pass_fail_Evm = rmsEvmPass || rmsEvmFail;
            m_RhoPassFail.Value = Convert.ToInt32(pass_fail_Evm);
            m_PeakCdePassFail.Value = Convert.ToInt32(peakCdeFailMax);

            // Packs the six integer flags in the fixed order, with the timing and phase flags
            // taken straight from CalcPowerTimingPhase.
            m_PassFailList.Value = new SAListValue<float>(new float[] { m_RmsEvmPassFail.Value, m_PeakEvmPassFail.Value, m_RhoPassFail.Value, m_PeakCdePassFail.Value, m_TimingErrorPassFail.Value, m_PhaseErrorPassFail.Value });
            // The averaged list uses the first comparison group. Its timing and phase entries are
            // the same per-capture flags as in the max list.
            m_PassFailListAverage.Value = new SAListValue<float>(new float[] { Convert.ToSingle(peakEvmPass), Convert.ToSingle(rhoPass), Convert.ToSingle(rmsEvmPass), Convert.ToSingle(peakCdeFail), m_TimingErrorPassFail.Value, m_PhaseErrorPassFail.Value });
            // A single true flag among the six makes the overall value true. For example, only the
            // timing flag being true still sets Pass/Fail to true.
            m_PassFail.Value = rmsEvmPass | peakEvmPass | rhoPass | peakCdeFail | timingErrorPass | phaseErrorPass;

            // The optional Calculate Climits Fail parameter mirrors the overall flag when it
            // exists in the dictionary. The as-cast yields null otherwise, and the copy is
            // skipped.
            var dataObject = m_data["Calculate Climits Fail"] as IBooleanParameter;
            if (dataObject != null)
                dataObject.Value = m_PassFail.Value;
        }

        // Set metrics for invalid data
        private void CalcMetricsInvalid()
        {
            // -999 marks invalid numeric values and an empty string marks the I/Q type. The active
            // channel count is reset to 0 instead.
            double invalidData = -999.0;
            int invalidDataInt = -999;
            string invalidDataStr = "";

            // Only the Avg parameters plus the peak EVM and peak CDE maxima are overwritten. The
            // other Max parameters keep their values from Average.
            m_RhoResultAvg.Value = invalidData;
            m_RmsEvmAvg.Value = invalidData;
            m_PeakEvmMax.Value = invalidData;
            m_FreqErrorAvg.Value = invalidData;
            m_MagErrorAvg.Value = invalidData;
            m_PhaseErrorAvg.Value = invalidData;
            m_IqOffsetAvg.Value = invalidData;
            m_TimeOffsetAvg.Value = invalidData;
            m_PeakCdeMax.Value = invalidData;
            m_PeakCdeCodeLevel.Value = invalidDataInt;
            m_PeakCdeChNum.Value = invalidDataInt;
            m_PeakCdeCodeIq.Value = invalidDataStr;
            // Set to 0 rather than -999.
            m_NumOfActiveChannelsAvg.Value = 0;
        }

        // Get max value for auto scale
        private void GetMaxValueForAutoScale()
        {
            // Each trace buffer still holds the data copied in CalcCaptureTimeSummaryTrace, even
            // when GenInvalidTraces later replaces the displayed lists.
            m_MaxAbsValueOnMagErrorVr.Value = GetMaxAbsValueOnTrace(m_MagErrorTraceFloat);
            m_MaxAbsValueOnPhaseErrorVr.Value = GetMaxAbsValueOnTrace(m_PhaseErrorTraceFloat);
            m_MaxAbsValueOnEvmVr.Value = GetMaxAbsValueOnTrace(m_EvmTraceFloat);
        }

        /// <summary>
        /// To calculate for max value on trace for auto scale
        /// </summary>
        /// <param name="trace">Trace data-ArraySegmentEx<float></param>
        /// <returns>Max value</returns>
        private double GetMaxAbsValueOnTrace(ArraySegmentEx<float> trace)
        {
            // The larger magnitude of the minimum and the maximum is returned. For example, with
            // min -3.5 and max 2.0 the result is 3.5.
            double minTraceValue = Cdma2kCommonUtil.GetMinimumOnArraySegment(trace);
            double maxTraceValue = Cdma2kCommonUtil.GetMaximumOnArraySegment(trace);
            // On a tie the maximum's magnitude is used, which gives the same number.
            if (Math.Abs(minTraceValue) > Math.Abs(maxTraceValue))
            {
                maxTraceValue = Math.Abs(minTraceValue);
            }
            else
            {
                maxTraceValue = Math.Abs(maxTraceValue);
            }
            return maxTraceValue;
        }

        /// <summary>
        /// Iphase gives "I", Qphase gives "Q", IQCombined gives an empty string, and any other
        /// value gives null.
        /// </summary>
        private string ConvertIqPartMACEnumToString(DemodIQPartType iqPart)
        {
            switch (iqPart)
            {
                case DemodIQPartType.Iphase:
                    return "I";
                case DemodIQPartType.Qphase:
                    return "Q";
                case DemodIQPartType.IQCombined:
                    return "";
                default:
                    return null;
            }

        }

        /// <summary>
        /// Unlike the string mapping, any unknown value falls through to IQ_COMBINED rather than
        /// null.
        /// </summary>
        private BriroDor.Measurements.CodeDomainCdma2k.DemodIqBranchType ConvertIqPartMACEnumToMeasEnum(DemodIQPartType iqPart)
        {
            switch (iqPart)
            {
                case DemodIQPartType.Iphase:
                    return DemodIqBranchType.I_PHASE;
                case DemodIQPartType.Qphase:
                    return DemodIqBranchType.Q_PHASE;
                case DemodIQPartType.IQCombined:
                default:
                    return DemodIqBranchType.IQ_COMBINED;
            }
        }

        /// <summary>
        /// Keeps every second source sample (indices 0, 2, 4 ...) and stores the result in the list
        /// parameter. For example, 5 source samples give 3 outputs, from source indices 0, 2 and 4.
        /// </summary>
        private void PutFloatResultToListArrayManagerWithDecimation(IListParameter list, ArraySegmentEx<float> floatArray, ArraySegmentEx<float> floatSrcArray)
        {
            // Count is the number of source samples considered.
            int Count = floatSrcArray.Length;

            // decimation in case length of captured result is bigger that maximum one:
            if (Count > floatArray.MaxLength * 2)
            {
                // Caps the considered samples at twice the destination's MaxLength, so the halved
                // output fits. For example, 7000 samples with MaxLength 3072 are capped to 6144
                // and give 3072 outputs.
                Count = floatArray.MaxLength * 2;
            }

            // Rounding up keeps the last even-indexed sample when Count is odd.
            int newLength = (int)Math.Ceiling(((double)Count) / 2);

            // The destination is resized to the output length, and the list value built from it
            // below has that length.
            floatArray.Resize(newLength);

            for (int i = 0; i < newLength; i++)
            {
                // Index i * 2 is at most Count - 1, so reads stay inside the capped range.
                floatArray[i] = floatSrcArray[i * 2];
            }

            // The list value is obtained from the destination buffer after it is filled.
            list.Value = (ListValue)(floatArray.GetSAListValue());
        }


        /// <summary>
        /// To update iq trace for iq polar
        /// </summary>
        /// <param name="iqTrace">The iq trace data</param>
        private void UpdateTraceForIQPolar(ArraySegmentEx<float> iqTrace)
        {

            // Windows the interleaved trace by chip offset and chip count, then applies the
            // optional 45-degree rotation before normalizing.
            CalculateTrace(iqTrace, m_iqTraceComplex);
            BriroDor.Measurements.DemodMeasUtil.Cdma2kCommonUtil.NormalizeIqTrace(m_iqTraceComplex, m_iTrace, m_qTrace);
            m_IPolarVector.Value = m_iTrace.CopyAndGetSAListValue(m_iTrace_Copy);
            m_QPolarVector.Value = m_qTrace.CopyAndGetSAListValue(m_qTrace_Copy);

            // The full-vector polar traces are built only when FullVector is on. Otherwise
            // single-zero placeholders are stored, so the parameters never show stale data.
            if (m_FullVector.Value == true)
            {
                CalculateFullVecTrace(iqTrace, m_iqFullTraceComplex);
                BriroDor.Measurements.DemodMeasUtil.Cdma2kCommonUtil.NormalizeIqTrace(m_iqFullTraceComplex, m_iFullTrace, m_qFullTrace);
                m_IFullPolarVector.Value = m_iFullTrace.CopyAndGetSAListValue(m_iFullTrace_Copy);
                m_QFullPolarVector.Value = m_qFullTrace.CopyAndGetSAListValue(m_qFullTrace_Copy);
            }
            else
            {
                // A one-element zero array marks the full polar traces as unused.
                m_IFullPolarVector.Value = new SAListValue<float>(new float[1]);
                m_QFullPolarVector.Value = new SAListValue<float>(new float[1]);
            }
        }

        /// <summary>
        /// To split the trace for I Q part
        /// </summary>
        /// <param name="iqTrace">Input the iq trace</param>
        /// <param name="iqTraceComplex">Input the iq trace complex</param>
        private void CalculateTrace(ArraySegmentEx<float> iqTrace, ArraySegmentEx<float> m_iqTraceComplex)
        {
            // The input holds interleaved I/Q, so totalLength counts complex pairs. For example,
            // 200 floats make 100 pairs.
            int totalLength = iqTrace.Length / 2;
            int iqChipOffset;
            int iqChips;
            // For IS95 reverse, the configured chip offset and chip count are doubled before
            // windowing, so the window covers twice as many pairs.
            bool IsIs95Reverse = RhoCommon.IsIs95Reverse(m_data);
            // The doubling is applied before the clamp, so a doubled offset can still be limited
            // to the last pair.
            if (IsIs95Reverse)
            {
                iqChipOffset = 2 * m_ChipOffset.Value;
                iqChips = 2 * m_IqChips.Value;
            }
            else
            {
                iqChipOffset = m_ChipOffset.Value;
                iqChips = m_IqChips.Value;
            }

            // If the trace is empty, the offset is held at 0 and the window is empty.
            iqChipOffset = Math.Max(0, Math.Min(iqChipOffset, totalLength - 1));
            // After the offset is clamped into [0, totalLength - 1], the window is cut to fit. For
            // example, with 100 pairs, offset 90 and 20 requested chips, only 10 pairs are kept.
            iqChips = Math.Min(iqChips, totalLength - iqChipOffset);

            // The destination holds two floats per kept pair.
            m_iqTraceComplex.Resize(2 * iqChips);
            // Copies pair i of the source to pair i - iqChipOffset of the destination, so the
            // window starts at index 0.
            for (int i = iqChipOffset; i < iqChipOffset + iqChips; ++i)
            {
                m_iqTraceComplex[2 * (i - iqChipOffset)] = iqTrace[2 * i];
                m_iqTraceComplex[2 * (i - iqChipOffset) + 1] = iqTrace[2 * i + 1];
            }

            // The rotation applies in place to the windowed buffer only when the 45DegRot flag
            // requests it, which is the flag passed as the first argument.
            QpskEvmMeasurement.RotateConstellation(m_FortyfiveDegRot.Value, m_iqTraceComplex);
        }

        /// <summary>
        /// To fill the iq full trace complex with input iq trace
        /// </summary>
        /// <param name="iqTrace">The input iq full trace</param>
        /// <param name="m_iqFullTraceComplex">The true iq full trace complex</param>
        private void CalculateFullVecTrace(ArraySegmentEx<float> iqTrace, ArraySegmentEx<float> m_iqFullTraceComplex)
        {
            // Uses every pair in the input; no offset or chip-count window applies here.
            int totalLength = iqTrace.Length / 2;
            int iqChips;
            int maxLengh = totalLength;

            // iqChips is simply the total pair count.
            iqChips = maxLengh;

            // Resized to the full interleaved length before the copy, so the destination matches
            // the source size.
            m_iqFullTraceComplex.Resize(2 * iqChips);
            // Copies all interleaved floats unchanged into the destination buffer.
            iqTrace.CopyTo(m_iqFullTraceComplex);

            // The same optional 45-degree rotation is applied as for the windowed trace.
            QpskEvmMeasurement.RotateConstellation(m_FortyfiveDegRot.Value, m_iqFullTraceComplex);
        }

        /// <summary>
        /// To check if the measurement is for base
        /// </summary>
        /// <returns>If the measurement is for base, return true, else return false</returns>
        private bool IsBase()
        {

            // Reads the Radio Device parameter on each call, so a change to it is seen at the next
            // capture.
            RadioDevice radioDev = m_radioDevice.Value;
            return radioDev == RadioDevice.BaseStation;
        }

        /// <summary>
        /// To get the cdp
        /// </summary>
        /// <param name="isBase">If the measurement is done on base, true for base, false for adapter</param>
        /// <param name="slotIndex">The slot index</param>
        /// <param name="level">The level</param>
        /// <param name="index">The index</param>
        /// <param name="iqPart">The I Q part</param>
        /// <returns>The cdp</returns>
        private double GetSlotCdp(bool isBase, int slotIndex, int level, int index, int iqPart)
        {
            // Reads the normalized code domain power vector from the MAC.
            float[] cdpVector = m_MacMeas.NormalizedCDPV;
            int levelOffset = GetLevelOffset(isBase, level);
            double cdpValue = -999.0;
            // A vector with one element or none is treated as having no data, and -999 is
            // returned.
            if (cdpVector.Length > 1)
            {
                cdpValue = GetValueFromCdVector(isBase, cdpVector, levelOffset, index, iqPart);
            }
            return cdpValue;
        }

        /// <summary>
        /// To get the cde
        /// </summary>
        /// <param name="isBase">If the measurement is done on base, true for base, false for adapter</param>
        /// <param name="slotIndex">The slot index</param>
        /// <param name="level">The level</param>
        /// <param name="index">The index</param>
        /// <param name="iqPart">The I Q part</param>
        /// <returns>The cde</returns>
        private double GetSlotCde(bool isBase, int slotIndex, int level, int index, int iqPart)
        {
            // Same lookup as GetSlotCdp but on the normalized CDE vector. The slotIndex argument
            // is not used by either method.
            float[] cdpVector = m_MacMeas.NormalizedCDEV;
            int levelOffset = GetLevelOffset(isBase, level);
            double cdpValue = -999.0;
            // A vector with one element or none gives -999.
            if (cdpVector.Length > 1)
            {
                cdpValue = GetValueFromCdVector(isBase, cdpVector, levelOffset, index, iqPart);
            }
            return cdpValue;
        }

        /// <summary>
        /// To get the level offset
        /// </summary>
        /// <param name="isBase">If the measurement is done on base, true for base, false for adapter</param>
        /// <param name="level">The level value</param>
        /// <returns>The level offset</returns>
        private int GetLevelOffset(bool isBase, int level)
        {
            // The vectors store levels one after another starting at the minimum level, so the
            // start of a level is the sum of 2^i for every lower level. Base starts at level 2 and
            // adapter at level 1.
            int minLevel = MinSpreadingCodeLevel(isBase);
            int levelOffset = 0;
            int tempLevel = 0;
            // The minimum level starts at offset 0. Levels below the minimum also give 0, because
            // the loop below does not run.
            if (level == minLevel)
            {
                levelOffset = 0;
            }
            else
            {
                // For example, base level 4 gives 2^2 + 2^3 = 12, and adapter level 3 gives 2^1 +
                // 2^2 = 6.
                for (int i = minLevel; i < level; ++i)
                {
                    tempLevel = (int)System.Math.Pow(2, i);
                    levelOffset = levelOffset + tempLevel;
                }
            }
            return levelOffset;
        }

        /// <summary>
        /// To get the value from the cd vector
        /// </summary>
        /// <param name="isBase">If the measurement is done on base, true for base, false for adapter</param>
        /// <param name="CdVector">The cd vector</param>
        /// <param name="levelOffset">The level offset</param>
        /// <param name="index">The index</param>
        /// <param name="iqPart">The I Q part</param>
        /// <returns>The value obtained from the cd vector</returns>
        private double GetValueFromCdVector(bool isBase, float[] CdVector, int levelOffset, int index, int iqPart)
        {
            // The lookup returns the entry in dB, floored at -120 dB.
            double temp;
            if (isBase)
            {
                temp = CdVector[levelOffset + index];
            }
            else
            {
                temp = CdVector[(levelOffset * 2) + (index * 2) + iqPart];
            }

            // Values below 1e-120, including 0 and negatives, are reported as -120 dB so Log10 is
            // never given zero or a negative number. For example, 0.01 gives -20 dB.
            if (temp >= 1.0e-120)
            {
                temp = 10 * System.Math.Log10(temp);
            }
            else
            {
                temp = -120.0;
            }
            return temp;
        }

        /// <summary>
        /// Get the minimum spreading code level for measurement
        /// </summary>
        /// <param name="isBase">It is a base or adapter measurement</param>
        /// <returns>The minimum spreading code level</returns>
        public int MinSpreadingCodeLevel(bool isBase)
        {
            // Returns 2 for base and 1 for adapter. GetLevelOffset counts level offsets from this
            // level, and it matches the lowest level searched in CalcPowerTimingPhase.
            int tempMin;
            if (isBase)
            {
                tempMin = 2;
            }
            else
            {
                tempMin = 1;
            }
            return tempMin;
        }

    }
}
