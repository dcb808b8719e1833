/*
 * Builds and initializes the full set of result, limit-test and timing parameters for the IBSP
 * measurement in one constructor, so each has a Key, visibility, default and current value before
 * any result is written. The parameters group into raw traces, per-band powers with their limits,
 * cumulative and max-hold summary values, guard and FFT timing, and the frequency grid and span
 * used to lay out the spectrum. The only outside input is the "PlatformDatabase" table, used for
 * the lower bound of the start frequency. Every parameter except the guard start time, the FFT
 * stop time and the two 500 kHz limit-test enums is marked SaveRecallType.Nothing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;

using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.BluetoothEnums;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SAPhysics.Interfaces30;

namespace BriroDor.Measurements.IbspMeasurement
{
    /// <summary>
    /// Derives from StateFactoryBase and registers under the name "IbspResultStateFactory"; all
    /// work happens in the constructor, and no parameter here is ever reassigned after
    /// construction.
    /// </summary>
    [DesignerCategory("")]
    class ResultStateFactory : StateFactoryBase
    {
        // Trace arrays
        SAListParameterArray<float> m_traceArray;
        /// <summary>
        /// The three float traces and the EDR sync flag list share one setup pattern: hidden from
        /// the customer, enabled, and seeded with a tiny placeholder list so they never hold an
        /// empty value.
        /// </summary>
        SAListParameter<float>   m_SpectrumTrace;
        SAListParameter<float> m_RfEnvelopeTrace;
        SAListParameter<float> m_IqRawDataTrace;
        SAListParameter<float>  m_EDRSyncFound;

        //Per guard calculation start
        SAListParameter<double> m_BandPowers;
        //Per guard calculation end

        //Cumulative measurement start 
        IAmplitudeParameter m_TxRefPower;
        /// <summary>
        /// The positive and negative 500 kHz powers default to NaN and are formatted in dB rather
        /// than dBm, so an unwritten value shows as NaN instead of a plausible number.
        /// </summary>
        IRelativeAmplitudeParameter m_Pos500kHzTxPower;
        IRelativeAmplitudeParameter m_Neg500kHzTxPower;
        /// <summary>
        /// Sized like the band powers list, at most 79 entries, and seeded with a single NaN.
        /// </summary>
        SAListParameter<float>      m_LimitBandPowers;        //result limit results
        /// <summary>
        /// Both enum results start at LimitTestResult.NoTest, so a pass or fail is only shown once
        /// something sets it.
        /// </summary>
        IEnumParameter m_Pos500kHzLimitTest;
        IEnumParameter m_Neg500kHzLimitTest;
        /// <summary>
        /// Holds one limit-test value per band, up to 79, and starts with every entry at 2.0.
        /// </summary>
        SAListParameter<float> m_BandPowerLimitTest;

        IFrequencyParameter m_BandPowersStartFreq;        // 2402000000
        IFrequencyParameter m_BandPowersStopFreq;         // 2480000000

        /// <summary>
        /// Defaults to 3 and accepts any whole number from -999 to 999.
        /// </summary>
        IIntParameter m_TxRefIndex;
        IIntParameter m_NumOfExceptions;                  // default -1     
        //Cumulative measurement end

        // Max hold measurement start
        // test limit results
        IAmplitudeParameter m_MaxTxRefPower;
        /// <summary>
        /// The max-hold counterparts mirror the cumulative results above in type, format and NaN or
        /// -1 defaults, under keys prefixed with "Max".
        /// </summary>
        IRelativeAmplitudeParameter m_MaxPos500kHzTxPower;
        IRelativeAmplitudeParameter m_MaxNeg500kHzTxPower;
        /// <summary>
        /// Starts at -1, the same sentinel as the cumulative exception count.
        /// </summary>
        IIntParameter m_MaxNumOfExceptions;
        // Max hold measurement end

        ITimeParameter m_GuardStartTime;
        /// <summary>
        /// Like the guard start time, this defaults to 5e-6 s and takes limits of double.MinValue
        /// to double.MaxValue, so in effect any finite time is accepted.
        /// </summary>
        ITimeParameter m_FftStopTime;
        
        /// <summary>
        /// Guard position, time offset and measurement time share one setup: range -1000 to 50 s,
        /// default -1 s, and the same accuracy and format settings.
        /// </summary>
        ITimeParameter m_GuardPosition;
        ITimeParameter m_TimeOffset;
        ITimeParameter m_MeasTime;
        /// <summary>
        /// Limited to 0 to 79 MHz and starting at that maximum, which equals the width of the FFT
        /// frequency grid described below.
        /// </summary>
        IFrequencyParameter m_DisplaySpan;

        /// <summary>
        /// The burst counter starts at 0.
        /// </summary>
        IIntParameter m_CurrentBurst;
        /// <summary>
        /// The sample rate starts at 1 MHz and cannot go below 0.
        /// </summary>
        IDoubleParameter m_SampleRate;

        /// <summary>
        /// The start frequency and the step together place FFT bin k at StartFreq + k × DeltaFreq.
        /// </summary>
        IDoubleParameter m_StartFreq;
        IDoubleParameter m_DeltaFreq;

        /// <summary>
        /// With 791 points at 100 kHz from 2.4015 GHz, the last bin sits at 2.4015e9 + 790 × 1e5 =
        /// 2.4805 GHz, so the grid spans exactly the 79 MHz display span.
        /// </summary>
        IIntParameter m_FftPoints;
        IIntParameter m_DemodPoints;                // demodulation points in a frame

        /// <summary>
        /// Stored as an amplitude, and both its default and its current value are set to -10.
        /// </summary>
        IAmplitudeParameter m_MaxRFEnvPower;        // default -10


        /// <summary>
        /// Reads the "PlatformDatabase" Hashtable from the data dictionary first, because the start
        /// frequency's minimum comes from it. If that entry is missing or is not a Hashtable, p is
        /// null and the FreqMin lookup throws a NullReferenceException. If "FreqMin" does not hold
        /// a boxed double, the unboxing cast throws an InvalidCastException.
        /// </summary>
        public ResultStateFactory(IDataDictionary data)
            : base("IbspResultStateFactory")
        {
            // The 'as' cast yields null rather than throwing when the entry has some other type;
            // the failure then surfaces only where p is used.
            Hashtable p = data["PlatformDatabase"] as Hashtable;

            // The trace array holds Constants.TRACE_NUM entries.
            m_traceArray = new SAListParameterArray<float>();
            m_traceArray.SaveRecallType = SaveRecallType.Nothing;
            m_traceArray.Key = "ResultTraceArray";
            m_traceArray.Size = Constants.TRACE_NUM;
            m_traceArray.SaveRecallType = SaveRecallType.Nothing;

            // A one-element zero list serves as both default and current value until a spectrum is
            // written.
            m_SpectrumTrace = new SAListParameter<float>();
            m_SpectrumTrace.CustomerVisible = false;
            m_SpectrumTrace.DefaultValue = new SAListValue<float>(new float[] { 0f });
            m_SpectrumTrace.DisabledErrorMessage = "";
            m_SpectrumTrace.Enabled = true;
            m_SpectrumTrace.Key = "SpectrumTrace";
            m_SpectrumTrace.SaveRecallType = SaveRecallType.Nothing;
            m_SpectrumTrace.Value = m_SpectrumTrace.DefaultValue;

            // Seeded the same way as the spectrum trace: a single zero entry.
            m_RfEnvelopeTrace = new SAListParameter<float>();
            m_RfEnvelopeTrace.CustomerVisible = false;
            m_RfEnvelopeTrace.DefaultValue = new SAListValue<float>(new float[] { 0f });
            m_RfEnvelopeTrace.DisabledErrorMessage = "";
            m_RfEnvelopeTrace.Enabled = true;
            m_RfEnvelopeTrace.Key = "RfEnvelopeTrace";
            m_RfEnvelopeTrace.SaveRecallType = SaveRecallType.Nothing;
            m_RfEnvelopeTrace.Value = m_RfEnvelopeTrace.DefaultValue;

            // Seeded with two -999 values instead of a single zero.
            m_IqRawDataTrace = new SAListParameter<float>();
            m_IqRawDataTrace.CustomerVisible = false;
            m_IqRawDataTrace.DefaultValue = new SAListValue<float>(new float[] { -999.0f, -999.0f });
            m_IqRawDataTrace.DisabledErrorMessage = "";
            m_IqRawDataTrace.Enabled = true;
            m_IqRawDataTrace.Key = "IqRawDataTrace";
            m_IqRawDataTrace.SaveRecallType = SaveRecallType.Nothing;
            m_IqRawDataTrace.Value = m_IqRawDataTrace.DefaultValue;

            //
            // Limit test results and limits
            //
            float[] defaultArray = new float[79];
            // Fills all 79 entries with 2.0. The count matches the MaxLength of 79 used by every
            // per-band list in this constructor.
            for (int i = 0; i < defaultArray.Length; i++ )
            {
                defaultArray[i] = 2.0f;
            }

            // The same defaultArray object is passed to both the current and the default value
            // below, so either one starts with the 79 entries of 2.0.
            m_BandPowerLimitTest = new SAListParameter<float>();
            m_BandPowerLimitTest.MaxLength = 79;
            m_BandPowerLimitTest.Key = "BandPowersLimitTest";
            m_BandPowerLimitTest.Value = new SAListValue<float>(defaultArray);
            m_BandPowerLimitTest.DefaultValue = new SAListValue<float>(defaultArray);
            m_BandPowerLimitTest.SaveRecallType = SaveRecallType.Nothing;

            //
            //  Parameters for Cumulative results
            //

            m_BandPowers = new SAListParameter<double>();
            // Band powers are the only double-precision list here and are customer-visible. They
            // start as a single NaN entry and may grow to 79.
            m_BandPowers.CustomerVisible = true;
            m_BandPowers.DisabledErrorMessage = "";
            m_BandPowers.Enabled = true;
            // A single NaN entry, not an empty list, so any reader gets a defined length of one
            // before real band powers arrive.
            m_BandPowers.Value = new SAListValue<double>(new double[] { double.NaN });
            m_BandPowers.DefaultValue = new SAListValue<double>(new double[] { double.NaN });
            m_BandPowers.Key = "BandPowers";
            m_BandPowers.SaveRecallType = SaveRecallType.Nothing;
            m_BandPowers.MaxLength = 79;

            // Customer-visible like the band powers, with the same 79-entry maximum and single-NaN
            // start.
            m_LimitBandPowers = new SAListParameter<float>();
            m_LimitBandPowers.CustomerVisible = true;
            m_LimitBandPowers.DisabledErrorMessage = "";
            m_LimitBandPowers.Enabled = true;
            m_LimitBandPowers.Key = "LimitBandPowers";
            m_LimitBandPowers.SaveRecallType = SaveRecallType.Nothing;
            m_LimitBandPowers.MaxLength = 79;
            m_LimitBandPowers.Value = new SAListValue<float>(new float[] { float.NaN });
            m_LimitBandPowers.DefaultValue = new SAListValue<float>(new float[] { float.NaN });

            // Seeded with a single zero, like the other hidden traces.
            m_EDRSyncFound = new SAListParameter<float>();
            m_EDRSyncFound.CustomerVisible = false;
            m_EDRSyncFound.DefaultValue = new SAListValue<float>(new float[] { 0f });
            m_EDRSyncFound.DisabledErrorMessage = "";
            m_EDRSyncFound.Enabled = true;
            m_EDRSyncFound.Key = "EDRSyncFound";
            m_EDRSyncFound.SaveRecallType = SaveRecallType.Nothing;
            m_EDRSyncFound.Value = m_EDRSyncFound.DefaultValue;


            // The dBm format string is set through the IDataObject interface. The relative
            // parameters below set theirs directly.
            m_TxRefPower = new AmplitudeParameter();
            m_TxRefPower.CustomerVisible = false;
            ((IDataObject)m_TxRefPower).FormatString = "{0:F2}dBm";
            m_TxRefPower.DisabledErrorMessage = "";
            m_TxRefPower.Enabled = true;
            m_TxRefPower.Key = "TxRefPower";
            m_TxRefPower.SaveRecallType = SaveRecallType.Nothing;

            // The default is NaN, but the current value is not set here.
            m_Pos500kHzTxPower = new RelativeAmplitudeParameter();
            m_Pos500kHzTxPower.CustomerVisible = false;
            m_Pos500kHzTxPower.DefaultValue = double.NaN;
            m_Pos500kHzTxPower.FormatString = "{0:F2}dB";
            m_Pos500kHzTxPower.DisabledErrorMessage = "";
            m_Pos500kHzTxPower.Enabled = true;
            m_Pos500kHzTxPower.Key = "Pos500kHzTxPower";
            m_Pos500kHzTxPower.SaveRecallType = SaveRecallType.Nothing;

            m_Neg500kHzTxPower = new RelativeAmplitudeParameter();
            m_Neg500kHzTxPower.CustomerVisible = false;
            m_Neg500kHzTxPower.DefaultValue = double.NaN;
            m_Neg500kHzTxPower.FormatString = "{0:F2}dB";
            m_Neg500kHzTxPower.DisabledErrorMessage = "";
            m_Neg500kHzTxPower.Enabled = true;
            m_Neg500kHzTxPower.Key = "Neg500kHzTxPower";
            m_Neg500kHzTxPower.SaveRecallType = SaveRecallType.Nothing;

            // The 2.402 GHz start and 2.48 GHz stop are 78 MHz apart, which gives 79 entries at 1
            // MHz spacing when both ends are counted, matching the 79-entry band lists.
            m_BandPowersStartFreq = new FrequencyParameter();
            m_BandPowersStartFreq.CustomerVisible = false;
            m_BandPowersStartFreq.DisabledErrorMessage = "";
            m_BandPowersStartFreq.Enabled = true;
            m_BandPowersStartFreq.Value = 2.402e+9;
            m_BandPowersStartFreq.Key = "BandPowersStartFreq";
            m_BandPowersStartFreq.SaveRecallType = SaveRecallType.Nothing;


            m_BandPowersStopFreq = new FrequencyParameter();
            m_BandPowersStopFreq.CustomerVisible = false;
            m_BandPowersStopFreq.DisabledErrorMessage = "";
            m_BandPowersStopFreq.Enabled = true;
            m_BandPowersStopFreq.Value = 2.48e+9;
            m_BandPowersStopFreq.Key = "BandPowersStopFreq";
            m_BandPowersStopFreq.SaveRecallType = SaveRecallType.Nothing;

            // The Tx Channel index starts at 3, and the value is copied from the default so the
            // two agree from the start.
            m_TxRefIndex = new IntParameter();
            m_TxRefIndex.CustomerVisible = false;
            m_TxRefIndex.DefaultValue = 3 ;
            m_TxRefIndex.DisplayName = "Tx Channel";
            m_TxRefIndex.Enabled = true;
            m_TxRefIndex.Key = "TxRefIndex";
            m_TxRefIndex.SaveRecallType = SaveRecallType.Nothing;
            m_TxRefIndex.Value = m_TxRefIndex.DefaultValue;
            m_TxRefIndex.MinValue = -999;
            m_TxRefIndex.MaxValue = 999;


            // Current value is copied from the -1 default.
            m_NumOfExceptions = new IntParameter();
            m_NumOfExceptions.CustomerVisible = false;
            m_NumOfExceptions.DefaultValue = -1;
            m_NumOfExceptions.DisplayName = "Bumber of Exception";
            m_NumOfExceptions.Enabled = true;
            m_NumOfExceptions.Key = "NumOfExceptions";
            m_NumOfExceptions.SaveRecallType = SaveRecallType.Nothing;
            m_NumOfExceptions.Value = m_NumOfExceptions.DefaultValue;



            //
            // Parameter for Max hold tolerance result
            //
            m_MaxTxRefPower = new AmplitudeParameter();
            m_MaxTxRefPower.CustomerVisible = false;
            ((IDataObject)m_MaxTxRefPower).FormatString = "{0:F2}dBm";
            m_MaxTxRefPower.DisabledErrorMessage = "";
            m_MaxTxRefPower.Enabled = true;
            m_MaxTxRefPower.Key = "MaxTxRefPower";
            m_MaxTxRefPower.SaveRecallType = SaveRecallType.Nothing;

            // Defaults to NaN and is formatted in dB, like its cumulative counterpart.
            m_MaxPos500kHzTxPower = new RelativeAmplitudeParameter();
            m_MaxPos500kHzTxPower.CustomerVisible = false;
            m_MaxPos500kHzTxPower.DefaultValue = double.NaN;
            m_MaxPos500kHzTxPower.FormatString = "{0:F2}dB";
            m_MaxPos500kHzTxPower.DisabledErrorMessage = "";
            m_MaxPos500kHzTxPower.Enabled = true;
            m_MaxPos500kHzTxPower.Key = "MaxPos500kHzTxPower";
            m_MaxPos500kHzTxPower.SaveRecallType = SaveRecallType.Nothing;

            m_MaxNeg500kHzTxPower = new RelativeAmplitudeParameter();
            m_MaxNeg500kHzTxPower.CustomerVisible = false;
            m_MaxNeg500kHzTxPower.DefaultValue = double.NaN;
            m_MaxNeg500kHzTxPower.FormatString = "{0:F2}dB";
            m_MaxNeg500kHzTxPower.DisabledErrorMessage = "";
            m_MaxNeg500kHzTxPower.Enabled = true;
            m_MaxNeg500kHzTxPower.Key = "MaxNeg500kHzTxPower";
            m_MaxNeg500kHzTxPower.SaveRecallType = SaveRecallType.Nothing;

            // Starts at -1, taken from the default.
            m_MaxNumOfExceptions = new IntParameter();
            m_MaxNumOfExceptions.CustomerVisible = false;
            m_MaxNumOfExceptions.DefaultValue = -1;
            m_MaxNumOfExceptions.DisplayName = "Bumber of Exceptiond";
            m_MaxNumOfExceptions.Enabled = true;
            m_MaxNumOfExceptions.Key = "MaxNumOfExceptions";
            m_MaxNumOfExceptions.SaveRecallType = SaveRecallType.Nothing;
            m_MaxNumOfExceptions.Value = m_MaxNumOfExceptions.DefaultValue;

            //
            // Guard parameters
            //
            m_GuardStartTime = new TimeParameter();
            // Customer-visible with a 5 µs default. Its formatted text is set to match that
            // default, and no save/recall type is assigned.
            m_GuardStartTime.CustomerVisible = true;
            m_GuardStartTime.DefaultValue = 5e-6;
            m_GuardStartTime.DisabledErrorMessage = "";
            m_GuardStartTime.DisplayName = "Guard Start Time";
            m_GuardStartTime.Enabled = true;
            m_GuardStartTime.FormatString = "{0:A3}s";
            m_GuardStartTime.MaxValue = double.MaxValue;
            m_GuardStartTime.MinValue = double.MinValue;
            m_GuardStartTime.FormattedValue = "5.0 us";
            m_GuardStartTime.Key = "GuardStartTime";
            m_FftStopTime = new TimeParameter();
            // The FFT stop time shares the guard start time's 5 µs default, format, display text
            // and open range.
            m_FftStopTime.CustomerVisible = true;
            m_FftStopTime.DefaultValue = 5e-6;
            m_FftStopTime.DisabledErrorMessage = "";
            m_FftStopTime.DisplayName = "Fft stop Time";
            m_FftStopTime.Enabled = true;
            m_FftStopTime.FormatString = "{0:A3}s";
            m_FftStopTime.MaxValue = double.MaxValue;
            m_FftStopTime.MinValue = double.MinValue;
            m_FftStopTime.FormattedValue = "5.0 us";
            m_FftStopTime.Key = "FftStopTime";

            // Each enum parameter is built with the arguments (true, null). Key, default and
            // current value are then set, with the last two both NoTest.
            m_Pos500kHzLimitTest = new EnumParameter<LimitTestResult>(true, null);
            m_Pos500kHzLimitTest.Key = "Pos500kHzLimitTest";
            m_Pos500kHzLimitTest.DefaultValue = LimitTestResult.NoTest;
            m_Pos500kHzLimitTest.Value = LimitTestResult.NoTest;

            m_Neg500kHzLimitTest = new EnumParameter<LimitTestResult>(true, null);
            m_Neg500kHzLimitTest.Key = "Neg500kHzLimitTest";
            m_Neg500kHzLimitTest.DefaultValue = LimitTestResult.NoTest;
            m_Neg500kHzLimitTest.Value = LimitTestResult.NoTest;


            //
            // Burst, sample rate and frequency parameters
            // 

            m_CurrentBurst = new IntParameter();
            // Starts at 0, with the current value taken from the default.
            m_CurrentBurst.CustomerVisible = false;
            m_CurrentBurst.DefaultValue = 0;
            m_CurrentBurst.Key = "CurrentBurst";
            m_CurrentBurst.SaveRecallType = SaveRecallType.Nothing;
            m_CurrentBurst.Value = m_CurrentBurst.DefaultValue;

            // MinValue is set before the default and the value, so the 1 MHz start is checked
            // against a floor of 0.
            m_SampleRate = new DoubleParameter();
            m_SampleRate.CustomerVisible = false;
            m_SampleRate.Key = "SampleRate";
            m_SampleRate.MinValue = 0;
            m_SampleRate.DefaultValue = 1e+6;
            m_SampleRate.Value = m_SampleRate.DefaultValue;
            m_SampleRate.SaveRecallType = SaveRecallType.Nothing;

            // The lower bound comes from the platform database entry read at the start of the
            // constructor. The 2.4015 GHz start sits half of a 1 MHz band below 2.402 GHz.
            m_StartFreq = new DoubleParameter();
            m_StartFreq.Key = "Start Freq";
            m_StartFreq.FormatString = "{0:A5}";
            m_StartFreq.FormattedValue = "1.0000";
            m_StartFreq.MinValue = (double)p["FreqMin"];
            m_StartFreq.DefaultValue = 2.4015e+9;
            m_StartFreq.Value = 2.4015e+9;
            m_StartFreq.SaveRecallType = SaveRecallType.Nothing;

            // A 100 kHz step, at least 0, which is 10 FFT bins for every 1 MHz band between 2.4015
            // and 2.4805 GHz.
            m_DeltaFreq = new DoubleParameter();
            m_DeltaFreq.Key = "Delta Freq";
            m_DeltaFreq.FormatString = "{0:A5}";
            m_DeltaFreq.FormattedValue = "1.0000";
            m_DeltaFreq.MinValue = 0;
            m_DeltaFreq.DefaultValue = 1e5;
            m_DeltaFreq.Value = 1e5;
            m_DeltaFreq.SaveRecallType = SaveRecallType.Nothing;

            // 791 = 79 MHz / 100 kHz + 1, counting both end bins of the span.
            m_FftPoints = new IntParameter();
            m_FftPoints.CustomerVisible = false;
            m_FftPoints.DefaultValue = 791;
            m_FftPoints.DisplayName = "FFT Points";
            m_FftPoints.Enabled = true;
            m_FftPoints.Key = "FftPoints";
            m_FftPoints.SaveRecallType = SaveRecallType.Nothing;
            m_FftPoints.Value = m_FftPoints.DefaultValue;

            // The default is 10000, while the current value is set to 1 on its own rather than
            // copied from the default.
            m_DemodPoints = new IntParameter();
            m_DemodPoints.CustomerVisible = false;
            m_DemodPoints.DefaultValue = 10000;
            m_DemodPoints.DisplayName = "Demod Points";
            m_DemodPoints.Enabled = true;
            m_DemodPoints.Key = "DemodPoints";
            m_DemodPoints.SaveRecallType = SaveRecallType.Nothing;
            m_DemodPoints.Value = 1;

            // The range of -1000 to 50 s is wide enough to hold the -1 default used as the
            // starting value.
            m_GuardPosition = new TimeParameter();
            m_GuardPosition.CustomerVisible = false;
            m_GuardPosition.DisabledErrorMessage = "";
            m_GuardPosition.Enabled = true;
            m_GuardPosition.Key = "GuardPosition";
            m_GuardPosition.MinValue = -1000.0;
            m_GuardPosition.MaxValue = 50.0;
            m_GuardPosition.DefaultValue = -1;
            m_GuardPosition.Value = m_GuardPosition.DefaultValue;
            m_GuardPosition.Accuracy = AccuracyFactory.Fixed(7);
            m_GuardPosition.FormattedValue = "0.1 us";
            m_GuardPosition.FormatString = "{0:A4}s";
            m_GuardPosition.SaveRecallType = SaveRecallType.Nothing;

            // Configured the same way as the guard position, with a -1 default inside the -1000 to
            // 50 s range.
            m_TimeOffset = new TimeParameter();
            m_TimeOffset.CustomerVisible = false;
            m_TimeOffset.DisabledErrorMessage = "";
            m_TimeOffset.Enabled = true;
            m_TimeOffset.Key = "TimeOffset";
            m_TimeOffset.MinValue = -1000.0;
            m_TimeOffset.MaxValue = 50.0;
            m_TimeOffset.DefaultValue = -1;
            m_TimeOffset.Value = m_TimeOffset.DefaultValue;
            m_TimeOffset.Accuracy = AccuracyFactory.Fixed(7);
            m_TimeOffset.FormattedValue = "0.1 us";
            m_TimeOffset.FormatString = "{0:A4}s";
            m_TimeOffset.SaveRecallType = SaveRecallType.Nothing;

            // Configured the same way as the guard position and time offset.
            m_MeasTime = new TimeParameter();
            m_MeasTime.CustomerVisible = false;
            m_MeasTime.DisabledErrorMessage = "";
            m_MeasTime.Enabled = true;
            m_MeasTime.Key = "MeasTime";
            m_MeasTime.MinValue = -1000.0;
            m_MeasTime.MaxValue = 50.0;
            m_MeasTime.DefaultValue = -1;
            m_MeasTime.Value = m_MeasTime.DefaultValue;
            m_MeasTime.Accuracy = AccuracyFactory.Fixed(7);
            m_MeasTime.FormattedValue = "0.1 us";
            m_MeasTime.FormatString = "{0:A4}s";
            m_MeasTime.SaveRecallType = SaveRecallType.Nothing;

            // Default and current value are both -10, set as separate literals rather than copied
            // from one another.
            m_MaxRFEnvPower = new AmplitudeParameter();
            m_MaxRFEnvPower.CustomerVisible = false;
            m_MaxRFEnvPower.DefaultValue = -10; 
            m_MaxRFEnvPower.DisplayName = "Max RFEnv Power";
            m_MaxRFEnvPower.Enabled = true;
            m_MaxRFEnvPower.Key = "MaxRFEnvPower";
            m_MaxRFEnvPower.SaveRecallType = SaveRecallType.Nothing;
            m_MaxRFEnvPower.Value = -10; 


            // Both default and value are set to the 79 MHz maximum, and the knob step is 48 ticks
            // per revolution.
            m_DisplaySpan = new FrequencyParameter();
            m_DisplaySpan.FormatString = "{0:A4}Hz";
            m_DisplaySpan.Key = "DisplaySpan";
            m_DisplaySpan.DisplayName = "DisplaySpan";
            m_DisplaySpan.FormattedValue = "1.000 MHz";
            m_DisplaySpan.MaxValue = 7.9e+7;
            m_DisplaySpan.MinValue = 0;
            m_DisplaySpan.RpgTicksPerRevolution = 48;
            m_DisplaySpan.DefaultValue = 7.9e+7; 
            m_DisplaySpan.Value = 7.9e+7;
            m_DisplaySpan.SaveRecallType = SaveRecallType.Nothing;
        }
    }
}
