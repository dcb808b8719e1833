/*
 * Builds the result parameters of a measurement: trace lists, band-power lists, power readings,
 * frequency bounds, counters and sampling settings. Each one is created in the constructor and
 * given a key, a visibility flag, an enabled flag, optional formatting, and a starting or default
 * value, and none of them is saved or recalled. The only outside input is the data dictionary,
 * which supplies a configuration table for the lowest allowed start frequency. Each parameter is
 * held in a private field, so the set exists from construction onward without any later setup
 * call.
 */
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement
{
    /// <summary>
    /// An empty designer category stops Visual Studio from opening this class in the component
    /// designer.
    /// </summary>
    [DesignerCategory("")]
    class ResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Holds Constants.TRACE_NUM float trace lists under the key ResultTraceArray, sized in the
        /// constructor.
        /// </summary>
        private SAListParameterArray<float> m_traceArray;
        private SAListParameter<float> m_SpectrumTrace;
        private SAListParameter<float> m_RfEnvelopeTrace;
        /// <summary>
        /// Starts as a two-entry list, both entries -999.
        /// </summary>
        private SAListParameter<float> m_IqRawDataTrace;
        /// <summary>
        /// Double-precision band powers, capped at 79 entries and starting as a single NaN.
        /// </summary>
        private SAListParameter<double> m_BandPowers;
        private IAmplitudeParameter m_TxRefPower;
        /// <summary>
        /// Relative powers in dB, unlike the absolute dBm maximums further down; they start as NaN.
        /// </summary>
        private IRelativeAmplitudeParameter m_Pos1MHzTxPower;
        private IRelativeAmplitudeParameter m_Neg1MHzTxPower;
        private IFrequencyParameter m_BandPowersStartFreq;
        private IFrequencyParameter m_BandPowersStopFreq;
        /// <summary>
        /// Integer index limited to -999 through 999, starting at 3.
        /// </summary>
        private IIntParameter m_TxRefIndex;
        /// <summary>
        /// Counters that start at -1.
        /// </summary>
        private IIntParameter m_NumOfExceptions;
        private IAmplitudeParameter m_MaxTxRefPower;
        private IAmplitudeParameter m_MaxPos1MHzTxPower;
        private IAmplitudeParameter m_MaxNeg1MHzTxPower;
        private IIntParameter m_MaxNumOfExceptions;

        private SAListParameter<float> m_LimitBandPowers;
        private SAListParameter<float> m_BandPowerLimitTest;
        private IIntParameter m_CurrentBurst;
        private IDoubleParameter m_SampleRate;
        private IDoubleParameter m_StartFreq;
        private IDoubleParameter m_DeltaFreq;
        private IIntParameter m_FftPoints;
        private IIntParameter m_DemodPoints;
        /// <summary>
        /// An array of integer parameters, one element in size, each element read through an
        /// indexer.
        /// </summary>
        private IIntParameterArray m_PacketLength;
        
        /// <summary>
        /// Double power value that starts at -10 for both its value and its default.
        /// </summary>
        private IDoubleParameter m_MaxRFEnvPower;
        

        /// <summary>
        /// Requires data["PlatformDatabase"] to be a Hashtable whose "FreqMin" entry holds a boxed
        /// double, because the StartFreq minimum is read from it further down; the base class
        /// receives the name "AcpResultStateFactory".
        /// </summary>
        public ResultStateFactory(IDataDictionary data)
            : base("AcpResultStateFactory")
        {
            // The as-cast gives null instead of throwing when the entry is not a Hashtable; the
            // failure then shows up as a NullReferenceException when FreqMin is read. A missing
            // FreqMin also throws there, because unboxing null fails, and a FreqMin boxed as an
            // int throws InvalidCastException.
            Hashtable config = data["PlatformDatabase"] as Hashtable;
            m_traceArray = new SAListParameterArray<float>();
            m_traceArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_traceArray.Key = "ResultTraceArray";
            // Size is taken from Constants.TRACE_NUM, the same bound the loop below uses.
            m_traceArray.Size = Constants.TRACE_NUM;
            m_traceArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            for(int i = 0; i < Constants.TRACE_NUM; i++)
            {
            }         

            // The spectrum, RF-envelope and IQ traces follow one pattern: hidden from the
            // customer, enabled, and with Value set to the DefaultValue built just before it.
            m_SpectrumTrace = new SAListParameter<float>();
            m_SpectrumTrace.CustomerVisible = false;
            // A one-element float array, so the default trace is a single 0 sample.
            m_SpectrumTrace.DefaultValue = new SAListValue<float>(new float[1]);
            m_SpectrumTrace.DisabledErrorMessage = "";
            m_SpectrumTrace.Enabled = true;
            m_SpectrumTrace.Key = "SpectrumTrace";
            m_SpectrumTrace.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_SpectrumTrace.Value = m_SpectrumTrace.DefaultValue;

            m_RfEnvelopeTrace = new SAListParameter<float>();
            m_RfEnvelopeTrace.CustomerVisible = false;
            m_RfEnvelopeTrace.DefaultValue = new SAListValue<float>(new float[1]);
            m_RfEnvelopeTrace.DisabledErrorMessage = "";
            m_RfEnvelopeTrace.Enabled = true;
            m_RfEnvelopeTrace.Key = "RfEnvelopeTrace";
            m_RfEnvelopeTrace.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_RfEnvelopeTrace.Value = m_RfEnvelopeTrace.DefaultValue;

            m_IqRawDataTrace = new SAListParameter<float>();
            m_IqRawDataTrace.CustomerVisible = false;
            // Unlike the other two traces, this default has two entries rather than one zero
            // sample.
            m_IqRawDataTrace.DefaultValue = new SAListValue<float>(new float[] { -999f, -999f });
            m_IqRawDataTrace.DisabledErrorMessage = "";
            m_IqRawDataTrace.Enabled = true;
            m_IqRawDataTrace.Key = "IqRawDataTrace";
            m_IqRawDataTrace.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_IqRawDataTrace.Value = m_IqRawDataTrace.DefaultValue;

            m_BandPowerLimitTest = new SAListParameter<float>();
            // The cap works out to 3*26 + 1 = 79 entries, the same cap placed on BandPowers and
            // LimitBandPowers. All three lists can therefore hold the same count, and each starts
            // as a one-element NaN list.
            m_BandPowerLimitTest.MaxLength = 3*26 + 1;
            m_BandPowerLimitTest.Key = "BandPowersLimitTest";
            // Value and DefaultValue are given separate NaN lists, each built by its own array
            // initializer.
            m_BandPowerLimitTest.Value = new SAListValue<float>(new []{float.NaN});
            m_BandPowerLimitTest.DefaultValue = new SAListValue<float>(new []{float.NaN});
            m_BandPowerLimitTest.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_BandPowers = new SAListParameter<double>();
            m_BandPowers.CustomerVisible = true;
            m_BandPowers.DisabledErrorMessage = "";
            m_BandPowers.Enabled = true;
            // Stored as double, while the limit list and limit-test list use float.
            m_BandPowers.Value = new SAListValue<double>(new []{double.NaN});
            m_BandPowers.DefaultValue = new SAListValue<double>(new[] { double.NaN });
            m_BandPowers.Key = "BandPowers";
            m_BandPowers.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_BandPowers.MaxLength = 3*26 + 1;

            m_LimitBandPowers = new SAListParameter<float>();
            m_LimitBandPowers.CustomerVisible = true;
            m_LimitBandPowers.DisabledErrorMessage = "";
            m_LimitBandPowers.Enabled = true;
            m_LimitBandPowers.Key = "LimitBandPowers";
            m_LimitBandPowers.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_LimitBandPowers.MaxLength = 3*26 + 1;
            m_LimitBandPowers.Value = new SAListValue<float>(new[] {float.NaN});
            m_LimitBandPowers.DefaultValue = new SAListValue<float>(new[] { float.NaN });

            // No default or value is set for TxRefPower here. The format adds two decimals and a
            // dBm suffix, so -3.456 shows as "-3.46dBm".
            m_TxRefPower = new AmplitudeParameter();
            m_TxRefPower.CustomerVisible = false;
            m_TxRefPower.DisabledErrorMessage = "";
            m_TxRefPower.Enabled = true;
            m_TxRefPower.Key = "TxRefPower";
            m_TxRefPower.FormatString = "{0:F2}dBm";
            m_TxRefPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            // Relative powers use "{0:F2}dB", so a reading of 1.5 shows as "1.50dB".
            m_Pos1MHzTxPower = new RelativeAmplitudeParameter();
            m_Pos1MHzTxPower.CustomerVisible = false;
            m_Pos1MHzTxPower.DisabledErrorMessage = "";
            m_Pos1MHzTxPower.Enabled = true;
            m_Pos1MHzTxPower.Key = "Pos1MHzTxPower";
            m_Pos1MHzTxPower.DefaultValue = double.NaN;
            m_Pos1MHzTxPower.FormatString = "{0:F2}dB";
            m_Pos1MHzTxPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_Neg1MHzTxPower = new RelativeAmplitudeParameter();
            m_Neg1MHzTxPower.CustomerVisible = false;
            m_Neg1MHzTxPower.DisabledErrorMessage = "";
            m_Neg1MHzTxPower.Enabled = true;
            m_Neg1MHzTxPower.Key = "Neg1MHzTxPower";
            m_Neg1MHzTxPower.DefaultValue = double.NaN;
            m_Neg1MHzTxPower.FormatString = "{0:F2}dB";
            m_Neg1MHzTxPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_BandPowersStartFreq = new FrequencyParameter();
            m_BandPowersStartFreq.CustomerVisible = false;
            m_BandPowersStartFreq.DisabledErrorMessage = "";
            m_BandPowersStartFreq.Enabled = true;
            // Start and stop are 2402000000 and 2480000000, so the band-power span is 78000000
            // wide. Both values are written directly, with no default.
            m_BandPowersStartFreq.Value = 2402000000;
            m_BandPowersStartFreq.Key = "BandPowersStartFreq";
            m_BandPowersStartFreq.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_BandPowersStopFreq = new FrequencyParameter();
            m_BandPowersStopFreq.CustomerVisible = false;
            m_BandPowersStopFreq.DisabledErrorMessage = "";
            m_BandPowersStopFreq.Enabled = true;
            m_BandPowersStopFreq.Value = 2480000000;
            m_BandPowersStopFreq.Key = "BandPowersStopFreq";
            m_BandPowersStopFreq.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            // Value is copied from DefaultValue, so it starts at 3.
            m_TxRefIndex = new IntParameter();
            m_TxRefIndex.CustomerVisible = false;
            m_TxRefIndex.DefaultValue = 3;
            m_TxRefIndex.DisplayName = "Tx Channel";
            m_TxRefIndex.Enabled = true;
            m_TxRefIndex.Key = "TxRefIndex";
            m_TxRefIndex.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_TxRefIndex.Value = m_TxRefIndex.DefaultValue;
            m_TxRefIndex.MinValue = -999;
            m_TxRefIndex.MaxValue = 999;

            m_NumOfExceptions = new IntParameter();
            m_NumOfExceptions.CustomerVisible = false;
            m_NumOfExceptions.DefaultValue = -1;
            m_NumOfExceptions.DisplayName = "Bumber of Exception";
            m_NumOfExceptions.Enabled = true;
            m_NumOfExceptions.Key = "NumOfExceptions";
            m_NumOfExceptions.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            // Value and DefaultValue are both -1 and are set as separate literals.
            m_NumOfExceptions.Value = -1;


            m_PacketLength = new IntParameterArray();
            // Size must be set before the loop below, because the loop bound reads it; with Size 1
            // only element 0 gets the "bit" suffix and the value -1.
            m_PacketLength.Size = 1;
            m_PacketLength.CustomerVisible = false;
            m_PacketLength.DefaultValue = -1;
            m_PacketLength.DisabledErrorMessage = "";
            m_PacketLength.Enabled = true;
            m_PacketLength.Key = "PacketLength";
            m_PacketLength.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            for (int i = 0; i < m_PacketLength.Size; i++)
            {
                m_PacketLength[i].FormattedValueSuffix = "bit";
                m_PacketLength[i].Value = -1;
            }

            // The three maximums are absolute AmplitudeParameters formatted in dBm, not relative
            // ones. Only the two 1 MHz maximums get a NaN default.
            m_MaxTxRefPower = new AmplitudeParameter();
            m_MaxTxRefPower.CustomerVisible = false;
            m_MaxTxRefPower.DisabledErrorMessage = "";
            m_MaxTxRefPower.Enabled = true;
            m_MaxTxRefPower.Key = "MaxTxRefPower";
            m_MaxTxRefPower.FormatString = "{0:F2}dBm";
            m_MaxTxRefPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_MaxPos1MHzTxPower = new AmplitudeParameter();
            m_MaxPos1MHzTxPower.CustomerVisible = false;
            m_MaxPos1MHzTxPower.DisabledErrorMessage = "";
            m_MaxPos1MHzTxPower.Enabled = true;
            m_MaxPos1MHzTxPower.Key = "MaxPos1MHzTxPower";
            m_MaxPos1MHzTxPower.DefaultValue = double.NaN;
            m_MaxPos1MHzTxPower.FormatString = "{0:F2}dBm";
            m_MaxPos1MHzTxPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_MaxNeg1MHzTxPower = new AmplitudeParameter();
            m_MaxNeg1MHzTxPower.CustomerVisible = false;
            m_MaxNeg1MHzTxPower.DisabledErrorMessage = "";
            m_MaxNeg1MHzTxPower.Enabled = true;
            m_MaxNeg1MHzTxPower.Key = "MaxNeg1MHzTxPower";
            m_MaxNeg1MHzTxPower.DefaultValue = double.NaN;
            m_MaxNeg1MHzTxPower.FormatString = "{0:F2}dBm";
            m_MaxNeg1MHzTxPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_MaxNumOfExceptions = new IntParameter();
            m_MaxNumOfExceptions.CustomerVisible = false;
            m_MaxNumOfExceptions.DefaultValue = -1;
            m_MaxNumOfExceptions.DisplayName = "Bumber of Exceptiond";
            m_MaxNumOfExceptions.Enabled = true;
            m_MaxNumOfExceptions.Key = "MaxNumOfExceptions";
            m_MaxNumOfExceptions.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_MaxNumOfExceptions.Value = -1;

            // The burst counter starts at 0 for both default and value.
            m_CurrentBurst = new IntParameter();
            m_CurrentBurst.CustomerVisible = false;
            m_CurrentBurst.DefaultValue = 0;
            m_CurrentBurst.Key = "CurrentBurst";
            m_CurrentBurst.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_CurrentBurst.Value = 0;

            // The sample rate cannot go below 0 and starts at 1000000.
            m_SampleRate = new DoubleParameter();
            m_SampleRate.CustomerVisible = false;
            m_SampleRate.Key = "SampleRate";
            m_SampleRate.MinValue = 0;
            m_SampleRate.DefaultValue = 1000000;
            m_SampleRate.Value = m_SampleRate.DefaultValue;
            m_SampleRate.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            // Keys here contain a space, "Start Freq" and "Delta Freq", unlike the other keys.
            // They share the "{0:A5}" format string and a preset formatted text of "1.0000".
            m_StartFreq = new DoubleParameter();
            m_StartFreq.Key = "Start Freq";
            m_StartFreq.FormatString = "{0:A5}";
            m_StartFreq.FormattedValue = "1.0000";
            // This is the only setting taken from the configuration table; both the default and
            // the value are set to 0.
            m_StartFreq.MinValue = (double)config["FreqMin"];
            m_StartFreq.DefaultValue = 0;
            m_StartFreq.Value = 0;
            m_StartFreq.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_DeltaFreq = new DoubleParameter();
            m_DeltaFreq.Key = "Delta Freq";
            m_DeltaFreq.FormatString = "{0:A5}";
            m_DeltaFreq.FormattedValue = "1.0000";
            // The delta frequency has a fixed minimum of 0 instead of a configured one.
            m_DeltaFreq.MinValue = 0;
            m_DeltaFreq.DefaultValue = 0;
            m_DeltaFreq.Value = 0;
            m_DeltaFreq.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_FftPoints = new IntParameter();
            m_FftPoints.CustomerVisible = false;
            // The value starts at 1 rather than at the default of 10000; DemodPoints below does
            // the same.
            m_FftPoints.DefaultValue = 10000;
            m_FftPoints.DisplayName = "FFT Points";
            m_FftPoints.Enabled = true;
            m_FftPoints.Key = "FftPoints";
            m_FftPoints.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_FftPoints.Value = 1;

            m_DemodPoints = new IntParameter();
            m_DemodPoints.CustomerVisible = false;
            m_DemodPoints.DefaultValue = 10000;
            m_DemodPoints.DisplayName = "Demod Points";
            m_DemodPoints.Enabled = true;
            m_DemodPoints.Key = "DemodPoints";
            m_DemodPoints.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_DemodPoints.Value = 1;

            m_MaxRFEnvPower = new DoubleParameter();
            m_MaxRFEnvPower.CustomerVisible = false;
            // The default and the value are set to the same -10 as separate literals.
            m_MaxRFEnvPower.DefaultValue = -10;
            m_MaxRFEnvPower.DisplayName = "Max RFEnv Power";
            m_MaxRFEnvPower.Enabled = true;
            m_MaxRFEnvPower.Key = "MaxRFEnvPower";
            m_MaxRFEnvPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_MaxRFEnvPower.Value = -10;
        }
    }
}
