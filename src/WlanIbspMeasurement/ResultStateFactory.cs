/*
 * Builds the fixed set of result parameters for this measurement: sample traces, power lists,
 * scalar powers, limit-test verdicts and acquisition descriptors. All the work happens in the
 * constructor, which gives each parameter a string key, a default and a starting value. Apart from
 * the four limit-test enums, each is marked for save/recall as a result. The only outside input is
 * the platform database in the data dictionary, which supplies the lower bound of the start
 * frequency. Several parameters start from the same local arrays, so the lengths of those arrays
 * set the starting list lengths.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.MacUtilities;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
	/// <summary>
	/// A state factory that only holds result parameters in private fields; the constructor fills
	/// them and the shown class defines no other member.
	/// </summary>
	[DesignerCategory("")]
	internal class ResultStateFactory : StateFactoryBase
	{
		/// <summary>
		/// Container sized to Constants.TRACE_NUM; it gets no element values here.
		/// </summary>
		private SAListParameterArray<float> m_traceArray;
		// Parameters
		private SAListParameter<float> m_SpectrumTrace;
		/// <summary>
		/// The three sample traces plus the max-hold spectrum further down all start from one
		/// shared 1000-point array filled with -1000.
		/// </summary>
		private SAListParameter<float> m_RfEnvelopeTrace;
		private SAListParameter<float> m_IqRawDataTrace;

		/// <summary>
		/// List lengths are 42 for band powers, 43 for channel powers and 7 for adjacent powers,
		/// each matched by MaxLength in the constructor.
		/// </summary>
		private SAListParameter<double> m_BandPowers;
		private SAListParameter<double> m_DTTChanPowers;
		private SAListParameter<double> m_AdjacentPowers;

        /// <summary>
        /// Absolute powers shown in dBm; both allow NaN and default to it.
        /// </summary>
        private IAmplitudeParameter m_TxRefPower;
		private IAmplitudeParameter m_TxTotalPower;

        /// <summary>
        /// Powers shown in dB with NaN as default, keyed Pos1, Neg1, Pos2 and Neg2.
        /// </summary>
        private IRelativeAmplitudeParameter m_Pos1TxPower;
        private IRelativeAmplitudeParameter m_Neg1TxPower;
        private IRelativeAmplitudeParameter m_Pos2TxPower;
        private IRelativeAmplitudeParameter m_Neg2TxPower;

        /// <summary>
        /// Integer results: an index defaulting to 21 and a count defaulting to -1.
        /// </summary>
        private IIntParameter m_TxRefIndex;
        private IIntParameter m_NumOfExceptions;

        /// <summary>
        /// Max-hold counterparts of the trace, powers and count above, with the same keys prefixed
        /// by Max.
        /// </summary>
        private SAListParameter<float> m_MaxSpectrumTrace;
        private IAmplitudeParameter m_MaxTxRefPower;
        private IRelativeAmplitudeParameter m_MaxPos1TxPower;
        private IRelativeAmplitudeParameter m_MaxNeg1TxPower;
        private IRelativeAmplitudeParameter m_MaxPos2TxPower;
        private IRelativeAmplitudeParameter m_MaxNeg2TxPower;
        private IIntParameter m_MaxNumOfExceptions;

        /// <summary>
        /// Per-band limit list of 42 entries, each starting at -30.
        /// </summary>
        private SAListParameter<float> m_LimitBandPowers;

        /// <summary>
        /// Verdicts of type LimitTestResult that start at NoTest; these four are the only
        /// parameters that get no SaveRecallType.
        /// </summary>
        private IEnumParameter m_Pos1LimitTest;
        private IEnumParameter m_Neg1LimitTest;
        private IEnumParameter m_Pos2LimitTest;
        private IEnumParameter m_Neg2LimitTest;
        /// <summary>
        /// Float list of 42 entries, each starting at 2.
        /// </summary>
        private SAListParameter<float> m_BandPowerLimitTest;

        /// <summary>
        /// Acquisition descriptors stored alongside the results: measurement time, sample rate,
        /// frequency start and step, and point counts.
        /// </summary>
        private ITimeParameter m_MeasTime;
        private IDoubleParameter m_SampleRate;
        private IDoubleParameter m_StartFreq;
        private IDoubleParameter m_DeltaFreq;
        private IIntParameter m_FftPoints;
        private IIntParameter m_DemodPoints;
        private IAmplitudeParameter m_MaxRFEnvPower;

		/// <summary>
		/// The data dictionary is read only for its "PlatformDatabase" entry. The name passed to
		/// the base class is a fixed string.
		/// </summary>
		public ResultStateFactory(IDataDictionary data) : base("IbspResultStateFactory")
		{
            // The entry must be a Hashtable whose "FreqMin" value is a boxed double. If the entry
            // is missing or has another type, the as cast yields null and the later lookup throws.
            // A missing key or a non-double value makes the unboxing cast throw.
            System.Collections.Hashtable freqConfiguration = data["PlatformDatabase"] as System.Collections.Hashtable;
            float invalid = -1000f;
            // Fills all 1000 points with -1000; this array seeds both Value and DefaultValue of
            // every float trace below.
            float[] trace = new float[1000];
            for (int i = 0; i < trace.Length; i++)
            {
                trace[i] = invalid;
            }

            #region SA Type parameters

            // Key "ResultTraceArray"; only the key, size and save/recall type are set.
            m_traceArray = new SAListParameterArray<float>();
            m_traceArray.SaveRecallType = SaveRecallType.Result;
            m_traceArray.Key = "ResultTraceArray";
            m_traceArray.Size = Constants.TRACE_NUM;
            m_traceArray.SaveRecallType = SaveRecallType.Result;

            // The three trace blocks differ only in key; each is hidden from the customer and
            // enabled, and its Value and DefaultValue are built from the same trace array.
            m_SpectrumTrace = new SAListParameter<float>();
            m_SpectrumTrace.CustomerVisible = false;
            m_SpectrumTrace.DefaultValue = new SAListValue<float>(trace);
            m_SpectrumTrace.DisabledErrorMessage = "";
            m_SpectrumTrace.Enabled = true;
            m_SpectrumTrace.Key = "SpectrumTrace";
            m_SpectrumTrace.SaveRecallType = SaveRecallType.Result;
            m_SpectrumTrace.Value = new SAListValue<float>(trace);

            m_RfEnvelopeTrace = new SAListParameter<float>();
            m_RfEnvelopeTrace.CustomerVisible = false;
            m_RfEnvelopeTrace.DefaultValue = new SAListValue<float>(trace);
            m_RfEnvelopeTrace.DisabledErrorMessage = "";
            m_RfEnvelopeTrace.Enabled = true;
            m_RfEnvelopeTrace.Key = "RfEnvelopeTrace";
            m_RfEnvelopeTrace.SaveRecallType = SaveRecallType.Result;
            m_RfEnvelopeTrace.Value = new SAListValue<float>(trace);

            m_IqRawDataTrace = new SAListParameter<float>();
            m_IqRawDataTrace.CustomerVisible = false;
            m_IqRawDataTrace.DefaultValue = new SAListValue<float>(trace);
            m_IqRawDataTrace.DisabledErrorMessage = "";
            m_IqRawDataTrace.Enabled = true;
            m_IqRawDataTrace.Key = "IqRawDataTrace";
            m_IqRawDataTrace.SaveRecallType = SaveRecallType.Result;
            m_IqRawDataTrace.Value = new SAListValue<float>(trace);

            // 42 entries, each set to 2, used as both value and default of the per-band list
            // below.
            float[] defVal = new float[42];
            for (int i = 0; i < defVal.Length; i++)
            {
                defVal[i] = 2f;
            }

            m_BandPowerLimitTest = new SAListParameter<float>();
            // MaxLength here and on the other lists equals the length of its seed array, so the
            // starting content fills the list exactly.
            m_BandPowerLimitTest.MaxLength = 42;
            m_BandPowerLimitTest.Key = "BandPowersLimitTest";
            m_BandPowerLimitTest.Value = new SAListValue<float>(defVal);
            m_BandPowerLimitTest.DefaultValue = new SAListValue<float>(defVal);
            m_BandPowerLimitTest.SaveRecallType = SaveRecallType.Result;

            // 42 entries of -999 seed the band power list as both value and default.
            double[] invalidBp = new double[42];
            for (int i = 0; i < invalidBp.Length; i++)
            {
                invalidBp[i] = -999d;
            }
            m_BandPowers = new SAListParameter<double>();
            m_BandPowers.CustomerVisible = true;
            m_BandPowers.DisabledErrorMessage = "";
            m_BandPowers.Enabled = true;
            m_BandPowers.Value = new SAListValue<double>(invalidBp);
            m_BandPowers.DefaultValue = new SAListValue<double>(invalidBp);
            m_BandPowers.Key = "BandPowers";
            m_BandPowers.SaveRecallType = SaveRecallType.Result;
            m_BandPowers.MaxLength = 42;

            // Channel powers use 43 entries, one more than the band lists, again each -999.
            double[] invalidDTT = new double[43];
            for (int i = 0; i < invalidDTT.Length; i++)
            {
                invalidDTT[i] = -999d;
            }

            m_DTTChanPowers = new SAListParameter<double>();
            m_DTTChanPowers.CustomerVisible = true;
            m_DTTChanPowers.DisabledErrorMessage = "";
            m_DTTChanPowers.Enabled = true;
            m_DTTChanPowers.Value = new SAListValue<double>(invalidDTT);
            m_DTTChanPowers.DefaultValue = new SAListValue<double>(invalidDTT);
            m_DTTChanPowers.Key = "DTTChanPowers";
            m_DTTChanPowers.SaveRecallType = SaveRecallType.Result;
            // 43 matches invalidDTT; changing one without the other makes the default longer or
            // shorter than the allowed maximum.
            m_DTTChanPowers.MaxLength = 43;

            // Seven entries of -999 seed the adjacent power list.
            double[] invalidAdj = new double[7];
            for (int i = 0; i < invalidAdj.Length; i++)
            {
                invalidAdj[i] = -999d;
            }

            m_AdjacentPowers = new SAListParameter<double>();
            m_AdjacentPowers.CustomerVisible = true;
            m_AdjacentPowers.DisabledErrorMessage = "";
            m_AdjacentPowers.Enabled = true;
            m_AdjacentPowers.Value = new SAListValue<double>(invalidAdj);
            m_AdjacentPowers.DefaultValue = new SAListValue<double>(invalidAdj);
            m_AdjacentPowers.Key = "AdjacentPowers";
            m_AdjacentPowers.SaveRecallType = SaveRecallType.Result;
            m_AdjacentPowers.MaxLength = 7;

            // 42 entries of -30 seed the band limit list; it is customer visible like the three
            // power lists above.
            float[] defVal2 = new float[42];
            for (int i = 0; i < defVal2.Length; i++)
            {
                defVal2[i] = -30;
            }

            m_LimitBandPowers = new SAListParameter<float>();
            m_LimitBandPowers.CustomerVisible = true;
            m_LimitBandPowers.DisabledErrorMessage = "";
            m_LimitBandPowers.Enabled = true;
            m_LimitBandPowers.Key = "LimitBandPowers";
            m_LimitBandPowers.SaveRecallType = SaveRecallType.Result;
            m_LimitBandPowers.MaxLength = 42;
            m_LimitBandPowers.Value = new SAListValue<float>(defVal2);
            m_LimitBandPowers.DefaultValue = new SAListValue<float>(defVal2);


            // NanAllowed is set before DefaultValue receives NaN, and no Value is assigned, so the
            // parameter starts from whatever the base type holds.
            m_TxRefPower = new AmplitudeParameter();
            m_TxRefPower.CustomerVisible = false;
            m_TxRefPower.DisabledErrorMessage = "";
            m_TxRefPower.NanAllowed = true;
            m_TxRefPower.DefaultValue = double.NaN;
            m_TxRefPower.Enabled = true;
            m_TxRefPower.Key = "TxRefPower";
            // F2 prints two decimals before the unit, so 5.5 shows as "5.50dBm".
            m_TxRefPower.FormatString = "{0:F2}dBm";
            m_TxRefPower.SaveRecallType = SaveRecallType.Result;

            m_TxTotalPower = new AmplitudeParameter();
            m_TxTotalPower.CustomerVisible = false;
            m_TxTotalPower.DisabledErrorMessage = "";
            m_TxTotalPower.NanAllowed = true;
            m_TxTotalPower.DefaultValue = double.NaN;
            m_TxTotalPower.Enabled = true;
            m_TxTotalPower.Key = "TotalPower";
            m_TxTotalPower.FormatString = "{0:F2}dBm";
            m_TxTotalPower.SaveRecallType = SaveRecallType.Result;

            // Same pattern as the absolute powers, but with a dB suffix: -3 shows as "-3.00dB".
            // DefaultValue is assigned twice with the same NaN.
            m_Pos1TxPower = new RelativeAmplitudeParameter();
            m_Pos1TxPower.CustomerVisible = false;
            m_Pos1TxPower.DisabledErrorMessage = "";
            m_Pos1TxPower.NanAllowed = true;
            m_Pos1TxPower.DefaultValue = double.NaN;
            m_Pos1TxPower.Enabled = true;
            m_Pos1TxPower.Key = "Pos1TxPower";
            m_Pos1TxPower.DefaultValue = double.NaN;
            m_Pos1TxPower.FormatString = "{0:F2}dB";
            m_Pos1TxPower.SaveRecallType = SaveRecallType.Result;

            m_Neg1TxPower = new RelativeAmplitudeParameter();
            m_Neg1TxPower.CustomerVisible = false;
            m_Neg1TxPower.DisabledErrorMessage = "";
            m_Neg1TxPower.NanAllowed = true;
            m_Neg1TxPower.DefaultValue = double.NaN;
            m_Neg1TxPower.Enabled = true;
            m_Neg1TxPower.Key = "Neg1TxPower";
            m_Neg1TxPower.DefaultValue = double.NaN;
            m_Neg1TxPower.FormatString = "{0:F2}dB";
            m_Neg1TxPower.SaveRecallType = SaveRecallType.Result;

            m_Pos2TxPower = new RelativeAmplitudeParameter();
            m_Pos2TxPower.CustomerVisible = false;
            m_Pos2TxPower.DisabledErrorMessage = "";
            m_Pos2TxPower.NanAllowed = true;
            m_Pos2TxPower.DefaultValue = double.NaN;
            m_Pos2TxPower.Enabled = true;
            m_Pos2TxPower.Key = "Pos2TxPower";
            m_Pos2TxPower.DefaultValue = double.NaN;
            m_Pos2TxPower.FormatString = "{0:F2}dB";
            m_Pos2TxPower.SaveRecallType = SaveRecallType.Result;

            m_Neg2TxPower = new RelativeAmplitudeParameter();
            m_Neg2TxPower.CustomerVisible = false;
            m_Neg2TxPower.DisabledErrorMessage = "";
            m_Neg2TxPower.NanAllowed = true;
            m_Neg2TxPower.DefaultValue = double.NaN;
            m_Neg2TxPower.Enabled = true;
            m_Neg2TxPower.Key = "Neg2TxPower";
            m_Neg2TxPower.DefaultValue = double.NaN;
            m_Neg2TxPower.FormatString = "{0:F2}dB";
            m_Neg2TxPower.SaveRecallType = SaveRecallType.Result;

            // Range is -999 to 999; the default of 21 lies inside it.
            m_TxRefIndex = new IntParameter();
            m_TxRefIndex.CustomerVisible = false;
            m_TxRefIndex.DefaultValue = 21;
            m_TxRefIndex.DisplayName = "Tx Channel";
            m_TxRefIndex.Enabled = true;
            m_TxRefIndex.Key = "TxRefIndex";
            m_TxRefIndex.SaveRecallType = SaveRecallType.Result;
            // Value is copied from DefaultValue after the default is set, so both start at 21;
            // moving this above the default line would copy the base type's default instead.
            m_TxRefIndex.Value = m_TxRefIndex.DefaultValue;
            m_TxRefIndex.MinValue = -999;
            m_TxRefIndex.MaxValue = 999;


            // Count starts at -1 for both default and value, below any real count of zero or more.
            m_NumOfExceptions = new IntParameter();
            m_NumOfExceptions.CustomerVisible = false;
            m_NumOfExceptions.DefaultValue = -1;
            m_NumOfExceptions.DisplayName = "Number of Exception";
            m_NumOfExceptions.Enabled = true;
            m_NumOfExceptions.Key = "NumOfExceptions";
            m_NumOfExceptions.SaveRecallType = SaveRecallType.Result;
            m_NumOfExceptions.Value = -1;

            // Starts from the same -1000 trace as the live spectrum.
            m_MaxSpectrumTrace = new SAListParameter<float>();
            m_MaxSpectrumTrace.CustomerVisible = false;
            m_MaxSpectrumTrace.DefaultValue = new SAListValue<float>(trace);
            m_MaxSpectrumTrace.DisabledErrorMessage = "";
            m_MaxSpectrumTrace.Enabled = true;
            m_MaxSpectrumTrace.Key = "MaxSpectrumTrace";
            m_MaxSpectrumTrace.SaveRecallType = SaveRecallType.Result;
            m_MaxSpectrumTrace.Value = new SAListValue<float>(trace);

            // Unlike TxRefPower, no NanAllowed or DefaultValue is set here, so its default comes
            // from the base type.
            m_MaxTxRefPower = new AmplitudeParameter();
            m_MaxTxRefPower.CustomerVisible = false;
            m_MaxTxRefPower.DisabledErrorMessage = "";
            m_MaxTxRefPower.Enabled = true;
            m_MaxTxRefPower.Key = "MaxTxRefPower";
            m_MaxTxRefPower.FormatString = "{0:F2}dBm";
            m_MaxTxRefPower.SaveRecallType = SaveRecallType.Result;

            // The four max relative powers default to NaN without setting NanAllowed, unlike their
            // live counterparts.
            m_MaxPos1TxPower = new RelativeAmplitudeParameter();
            m_MaxPos1TxPower.CustomerVisible = false;
            m_MaxPos1TxPower.DisabledErrorMessage = "";
            m_MaxPos1TxPower.Enabled = true;
            m_MaxPos1TxPower.Key = "MaxPos1TxPower";
            m_MaxPos1TxPower.DefaultValue = double.NaN;
            m_MaxPos1TxPower.FormatString = "{0:F2}dB";
            m_MaxPos1TxPower.SaveRecallType = SaveRecallType.Result;

            m_MaxNeg1TxPower = new RelativeAmplitudeParameter();
            m_MaxNeg1TxPower.CustomerVisible = false;
            m_MaxNeg1TxPower.DisabledErrorMessage = "";
            m_MaxNeg1TxPower.Enabled = true;
            m_MaxNeg1TxPower.Key = "MaxNeg1TxPower";
            m_MaxNeg1TxPower.DefaultValue = double.NaN;
            m_MaxNeg1TxPower.FormatString = "{0:F2}dB";
            m_MaxNeg1TxPower.SaveRecallType = SaveRecallType.Result;

            m_MaxPos2TxPower = new RelativeAmplitudeParameter();
            m_MaxPos2TxPower.CustomerVisible = false;
            m_MaxPos2TxPower.DisabledErrorMessage = "";
            m_MaxPos2TxPower.Enabled = true;
            m_MaxPos2TxPower.Key = "MaxPos2TxPower";
            m_MaxPos2TxPower.DefaultValue = double.NaN;
            m_MaxPos2TxPower.FormatString = "{0:F2}dB";
            m_MaxPos2TxPower.SaveRecallType = SaveRecallType.Result;

            m_MaxNeg2TxPower = new RelativeAmplitudeParameter();
            m_MaxNeg2TxPower.CustomerVisible = false;
            m_MaxNeg2TxPower.DisabledErrorMessage = "";
            m_MaxNeg2TxPower.Enabled = true;
            m_MaxNeg2TxPower.Key = "MaxNeg2TxPower";
            m_MaxNeg2TxPower.DefaultValue = double.NaN;
            m_MaxNeg2TxPower.FormatString = "{0:F2}dB";
            m_MaxNeg2TxPower.SaveRecallType = SaveRecallType.Result;

            // Mirrors NumOfExceptions: default and value both -1.
            m_MaxNumOfExceptions = new IntParameter();
            m_MaxNumOfExceptions.CustomerVisible = false;
            m_MaxNumOfExceptions.DefaultValue = -1;
            m_MaxNumOfExceptions.DisplayName = "Bumber of Exceptiond";
            m_MaxNumOfExceptions.Enabled = true;
            m_MaxNumOfExceptions.Key = "MaxNumOfExceptions";
            m_MaxNumOfExceptions.SaveRecallType = SaveRecallType.Result;
            m_MaxNumOfExceptions.Value = -1;

            // The same constructor argument is used for all four verdicts; each starts and
            // defaults to NoTest.
            m_Pos1LimitTest = new EnumParameter<LimitTestResult>(true);
            m_Pos1LimitTest.Key = "Pos1LimitTest";
            m_Pos1LimitTest.DefaultValue = LimitTestResult.NoTest;
            m_Pos1LimitTest.Value = LimitTestResult.NoTest;

            m_Neg1LimitTest = new EnumParameter<LimitTestResult>(true);
            m_Neg1LimitTest.Key = "Neg1LimitTest";
            m_Neg1LimitTest.DefaultValue = LimitTestResult.NoTest;
            m_Neg1LimitTest.Value = LimitTestResult.NoTest;

            m_Pos2LimitTest = new EnumParameter<LimitTestResult>(true);
            m_Pos2LimitTest.Key = "Pos2LimitTest";
            m_Pos2LimitTest.DefaultValue = LimitTestResult.NoTest;
            m_Pos2LimitTest.Value = LimitTestResult.NoTest;

            m_Neg2LimitTest = new EnumParameter<LimitTestResult>(true);
            m_Neg2LimitTest.Key = "Neg2LimitTest";
            m_Neg2LimitTest.DefaultValue = LimitTestResult.NoTest;
            m_Neg2LimitTest.Value = LimitTestResult.NoTest;

            // Sample rate must be non-negative and starts at 1e6 through the same
            // copy-from-default step as TxRefIndex.
            m_SampleRate = new DoubleParameter();
            m_SampleRate.CustomerVisible = false;
            m_SampleRate.Key = "SampleRate";
            m_SampleRate.MinValue = 0;
            m_SampleRate.DefaultValue = 1e6;
            m_SampleRate.Value = m_SampleRate.DefaultValue;
            m_SampleRate.SaveRecallType = SaveRecallType.Result;

            // Start frequency defaults to 2.4015e9 with the A5 format; FormattedValue is set
            // before Value is assigned.
            m_StartFreq = new DoubleParameter();
            m_StartFreq.Key = "Start Freq";
            m_StartFreq.FormatString = "{0:A5}";
            m_StartFreq.FormattedValue = "1.0000";
            // The lower bound comes from the platform database rather than a constant, so it
            // changes with the platform configuration.
            m_StartFreq.MinValue = (double)freqConfiguration["FreqMin"];
            m_StartFreq.DefaultValue = 2.4015e9;
            m_StartFreq.Value = 2.4015e9;
            m_StartFreq.SaveRecallType = SaveRecallType.Result;

            // Frequency step is non-negative and starts at 100000, with the same format and
            // formatted text as the start frequency.
            m_DeltaFreq = new DoubleParameter();
            m_DeltaFreq.Key = "Delta Freq";
            m_DeltaFreq.FormatString = "{0:A5}";
            m_DeltaFreq.FormattedValue = "1.0000";
            m_DeltaFreq.MinValue = 0;
            m_DeltaFreq.DefaultValue = 100000d;
            m_DeltaFreq.Value = 100000d;
            m_DeltaFreq.SaveRecallType = SaveRecallType.Result;

            // Point count starts at 791 for both default and value.
            m_FftPoints = new IntParameter();
            m_FftPoints.CustomerVisible = false;
            m_FftPoints.DefaultValue = 791;
            m_FftPoints.DisplayName = "FFT Points";
            m_FftPoints.Enabled = true;
            m_FftPoints.Key = "FftPoints";
            m_FftPoints.SaveRecallType = SaveRecallType.Result;
            m_FftPoints.Value = 791;

            m_DemodPoints = new IntParameter();
            m_DemodPoints.CustomerVisible = false;
            m_DemodPoints.DefaultValue = 10000;
            m_DemodPoints.DisplayName = "Demod Points";
            m_DemodPoints.Enabled = true;
            m_DemodPoints.Key = "DemodPoints";
            m_DemodPoints.SaveRecallType = SaveRecallType.Result;
            // Value starts at 1 while DefaultValue is 10000, so the two differ until something
            // assigns the value again.
            m_DemodPoints.Value = 1;

            // Time range is -1000 to 50 and starts at -1 through copy-from-default.
            m_MeasTime = new TimeParameter();
            m_MeasTime.CustomerVisible = false;
            m_MeasTime.DisabledErrorMessage = "";
            m_MeasTime.Enabled = true;
            m_MeasTime.Key = "MeasTime";
            m_MeasTime.MinValue = -1000;
            m_MeasTime.MaxValue = 50;
            m_MeasTime.DefaultValue = -1d;
            m_MeasTime.Value = m_MeasTime.DefaultValue;
            // Accuracy, formatted text "0.1 us" and the A4 format with an "s" suffix are set after
            // Value.
            m_MeasTime.Accuracy = AccuracyFactory.Fixed(7);
            m_MeasTime.FormattedValue = "0.1 us";
            m_MeasTime.FormatString = "{0:A4}s";
            m_MeasTime.SaveRecallType = SaveRecallType.Result;

            // Amplitude that defaults to and starts at -10, set directly rather than copied from
            // the default.
            m_MaxRFEnvPower = new AmplitudeParameter();
            m_MaxRFEnvPower.CustomerVisible = false;
            m_MaxRFEnvPower.DefaultValue = -10d;
            m_MaxRFEnvPower.DisplayName = "Max RFEnv Power";
            m_MaxRFEnvPower.Enabled = true;
            m_MaxRFEnvPower.Key = "MaxRFEnvPower";
            m_MaxRFEnvPower.SaveRecallType = SaveRecallType.Result;
            m_MaxRFEnvPower.Value = -10d;
            #endregion
		}
		

	}
}
