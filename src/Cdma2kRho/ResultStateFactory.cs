/*
 * Creates and names the parameters that hold the rho measurement's results, taking every key from
 * the NameStringResults constants. An eight-element list array keyed for MEAS/READ/FETC supplies
 * the scalar-results list and the EVM, magnitude-error, phase-error, I/Q trace, pass/fail and
 * power-timing-phase vectors, each given its own key. The other scalars, the pass/fail flags and
 * the polar vectors are created as separate parameters, with display formats and unit suffixes
 * attached to the averaged and maximum values. All setup happens in the constructor, so every
 * parameter has its key as soon as the factory exists.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdma2kRho
{
    [DesignerCategory("")]
    public class ResultStateFactory : StateFactoryBase
    {
        #region Data
        /// <summary>
        /// Eight list parameters; elements 1 to 7 are also taken into the named list fields below,
        /// and element 0 only receives the one-value starting list.
        /// </summary>
        private SAListParameterArray<float> m_ResultVectors;
        private SAListParameter<float> m_ScalarResults1;
        private SAListParameter<float> m_EvmVector;
        private SAListParameter<float> m_MagErrorVector;
        private SAListParameter<float> m_PhaseErrorVector;
        private SAListParameter<float> m_IqTraceVector;
        private SAListParameter<float> m_PassFailList;
        /// <summary>
        /// Per-test pass/fail outcomes held as integers, unlike the overall m_PassFail flag, which
        /// is a boolean.
        /// </summary>
        private IIntParameter m_RmsEvmPassFail;
        private IIntParameter m_PeakEvmPassFail;
        private IIntParameter m_RhoPassFail;
        private IIntParameter m_PeakCdePassFail;
        private IIntParameter m_TimingErrorPassFail;
        private IIntParameter m_PhaseErrorPassFail;
        private SAListParameter<float> m_PowerTimingPhaseResultsVector;
        /// <summary>
        /// Averaged results; the Max fields below use the same types and formats for the values
        /// they share, so a display change has to be made in both groups.
        /// </summary>
        private IDoubleParameter m_RmsEvmAvg;
        private IDoubleParameter m_PeakEvmAvg;
        private IDoubleParameter m_MagErrorAvg;
        private IDoubleParameter m_PhaseErrorAvg;
        private IRelativeAmplitudeParameter m_IqOffsetAvg;
        private IFrequencyParameter m_FreqErrorAvg;
        private IDoubleParameter m_RhoResultAvg;
        private IRelativeAmplitudeParameter m_PeakCdeAvg;
        private IIntParameter m_PeakCdeChNum;
        private IIntParameter m_NumOfActiveChannelsAvg;
        private IDoubleParameter m_TimeOffsetAvg;
        private IDoubleParameter m_RmsEvmMax;
        private IDoubleParameter m_PeakEvmMax;
        private IDoubleParameter m_MagErrorMax;
        private IDoubleParameter m_PhaseErrorMax;
        private IRelativeAmplitudeParameter m_IqOffsetMax;
        private IFrequencyParameter m_FreqErrorMax;
        private IDoubleParameter m_RhoResultMax;
        private IRelativeAmplitudeParameter m_PeakCdeMax;
        private IDoubleParameter m_TimeOffsetMax;
        private IIntParameter m_PeakCdeCodeLevel;
        private IStringParameter m_PeakCdeCodeIq;
        private IIntParameter m_NumOfActiveChannelsMax;
        /// <summary>
        /// Polar vectors sit outside the MEAS/READ/FETC array and are given no starting value in
        /// the constructor.
        /// </summary>
        private SAListParameter<float> m_IPolarVector;
        private SAListParameter<float> m_QPolarVector;
        private SAListParameter<float> m_IFullPolarVector;
        private SAListParameter<float> m_QFullPolarVector;
        /// <summary>
        /// Overall verdict, true (pass) from construction onward until a result is written.
        /// </summary>
        private IBooleanParameter m_PassFail;
        private SAListParameter<float> m_PassFailListAverage;
        private IDoubleParameter m_MaxAbsValueOnMagErrorVr;
        private IDoubleParameter m_MaxAbsValueOnPhaseErrorVr;
        private IDoubleParameter m_MaxAbsValueOnEvmVr;
        #endregion

        /// <summary>
        /// Passes its own name to the base, then sets the array size before any element is read
        /// from it, since indexes 1 to 7 below rely on that size.
        /// </summary>
        public ResultStateFactory(System.Collections.Hashtable platform)
            : base("ResultStateFactory")
        {
            #region Construction

            m_ResultVectors = new SAListParameterArray<float>();
            m_ResultVectors.Key = NameStringResults.MeasReadFetchResults;

            // Eight slots, index 0 plus seven named results at indexes 1 to 7; an index of 8 or
            // above would fall outside this size.
            m_ResultVectors.Size = 8;
            for (int i = 0; i < m_ResultVectors.Size; i++)
            {
                // Each slot gets a one-element float array, so before any measurement each list
                // holds a single 0.0 rather than being empty.
                m_ResultVectors[i].Value = new SAListValue<float>(new float[1]);
            }
            // The array keeps the MEAS/READ/FETC key while each element from index 1 on takes its
            // own result name as its key.
            m_ScalarResults1 = m_ResultVectors[1];
            m_ScalarResults1.Key = NameStringResults.ScalarResults1;

            m_EvmVector = m_ResultVectors[2];
            m_EvmVector.Key = NameStringResults.EvmVector;

            m_MagErrorVector = m_ResultVectors[3];
            m_MagErrorVector.Key = NameStringResults.MagErrorVector;

            m_PhaseErrorVector = m_ResultVectors[4];
            m_PhaseErrorVector.Key = NameStringResults.PhaseErrorVector;

            m_IqTraceVector = m_ResultVectors[5];
            m_IqTraceVector.Key = NameStringResults.IqTraceVector;

            m_PassFailList = m_ResultVectors[6];
            m_PassFailList.Key = NameStringResults.PassFailList;

            // The six per-test pass/fail results get a key only, with no format string or default
            // set here.
            m_RmsEvmPassFail = new IntParameter();
            m_RmsEvmPassFail.Key = NameStringResults.RmsEvmPassFail;

            m_PeakEvmPassFail = new IntParameter();
            m_PeakEvmPassFail.Key = NameStringResults.PeakEvmPassFail;

            m_RhoPassFail = new IntParameter();
            m_RhoPassFail.Key = NameStringResults.RhoPassFail;

            m_PeakCdePassFail = new IntParameter();
            m_PeakCdePassFail.Key = NameStringResults.PeakCdePassFail;

            m_TimingErrorPassFail = new IntParameter();
            m_TimingErrorPassFail.Key = NameStringResults.TimingErrorPassFail;

            m_PhaseErrorPassFail = new IntParameter();
            m_PhaseErrorPassFail.Key = NameStringResults.PhaseErrorPassFail;

            // Element 7 is keyed after the pass/fail integers, but its index, not the order of
            // these statements, decides its slot in the array.
            m_PowerTimingPhaseResultsVector = m_ResultVectors[7];
            m_PowerTimingPhaseResultsVector.Key = NameStringResults.PowerTimingPhaseResultsVector;

            m_RmsEvmAvg = new DoubleParameter();
            m_RmsEvmAvg.Key = NameStringResults.RmsEvmAvg;
            // F2 rounds to two decimals and the suffix supplies the unit, so 3.14159 becomes 3.14
            // followed by the % suffix.
            m_RmsEvmAvg.FormatString = "{0:F2}";
            m_RmsEvmAvg.FormattedValueSuffix = "%";

            m_PeakEvmAvg = new DoubleParameter();
            m_PeakEvmAvg.Key = NameStringResults.PeakEvmAvg;
            m_PeakEvmAvg.FormatString = "{0:F2}";
            m_PeakEvmAvg.FormattedValueSuffix = "%";

            m_MagErrorAvg = new DoubleParameter();
            m_MagErrorAvg.Key = NameStringResults.MagErrorAvg;
            m_MagErrorAvg.FormatString = "{0:F2}";
            m_MagErrorAvg.FormattedValueSuffix = "%";

            m_PhaseErrorAvg = new DoubleParameter();
            m_PhaseErrorAvg.Key = NameStringResults.PhaseErrorAvg;
            m_PhaseErrorAvg.FormatString = "{0:F2}";
            // Phase error takes a degree suffix in place of percent.
            m_PhaseErrorAvg.FormattedValueSuffix = "°";

            m_IqOffsetAvg = new RelativeAmplitudeParameter();
            m_IqOffsetAvg.Key = NameStringResults.IqOffsetAvg;
            // Here the unit is written inside the format string and no suffix is set, so -45.678
            // formats as -45.68dB.
            m_IqOffsetAvg.FormatString = "{0:F2}dB";

            m_FreqErrorAvg = new FrequencyParameter();
            m_FreqErrorAvg.Key = NameStringResults.FreqErrorAvg;
            // Frequency error formats the same way with Hz, so 12.3 becomes 12.30Hz.
            m_FreqErrorAvg.FormatString = "{0:F2}Hz";

            m_RhoResultAvg = new DoubleParameter();
            m_RhoResultAvg.Key = NameStringResults.RhoResultAvg;
            // Rho keeps five decimals, so 0.999876 becomes 0.99988, where F2 would show 1.00.
            m_RhoResultAvg.FormatString = "{0:F5}";

            m_PeakCdeAvg = new RelativeAmplitudeParameter();
            m_PeakCdeAvg.Key = NameStringResults.PeakCdeAvg;
            m_PeakCdeAvg.FormatString = "{0:F2}dB";
    
            // Channel number and the averaged active-channel count are integers with no format
            // string.
            m_PeakCdeChNum = new IntParameter();
            m_PeakCdeChNum.Key = NameStringResults.PeakCdeChNum;

            m_NumOfActiveChannelsAvg = new IntParameter();
            m_NumOfActiveChannelsAvg.Key = NameStringResults.NumOfActiveChannelsAvg;

            m_TimeOffsetAvg = new DoubleParameter();
            m_TimeOffsetAvg.Key = NameStringResults.TimeOffsetAvg;
            m_TimeOffsetAvg.FormatString = "{0:F2}";
            // Time offset is shown to two decimals with a chips suffix.
            m_TimeOffsetAvg.FormattedValueSuffix = "chips";

            // The Max group repeats the Avg group's types, format strings and suffixes for each of
            // the nine values the two groups share.
            m_RmsEvmMax = new DoubleParameter();
            m_RmsEvmMax.Key = NameStringResults.RmsEvmMax;
            m_RmsEvmMax.FormatString = "{0:F2}";
            m_RmsEvmMax.FormattedValueSuffix = "%";

            m_PeakEvmMax = new DoubleParameter();
            m_PeakEvmMax.Key = NameStringResults.PeakEvmMax;
            m_PeakEvmMax.FormatString = "{0:F2}";
            m_PeakEvmMax.FormattedValueSuffix = "%";

            m_MagErrorMax = new DoubleParameter();
            m_MagErrorMax.Key = NameStringResults.MagErrorMax;
            m_MagErrorMax.FormatString = "{0:F2}";
            m_MagErrorMax.FormattedValueSuffix = "%";

            m_PhaseErrorMax = new DoubleParameter();
            m_PhaseErrorMax.Key = NameStringResults.PhaseErrorMax;
            m_PhaseErrorMax.FormatString = "{0:F2}";
            m_PhaseErrorMax.FormattedValueSuffix = "°";

            m_IqOffsetMax = new RelativeAmplitudeParameter();
            m_IqOffsetMax.Key = NameStringResults.IqOffsetMax;
            m_IqOffsetMax.FormatString = "{0:F2}dB";

            m_FreqErrorMax = new FrequencyParameter();
            m_FreqErrorMax.Key = NameStringResults.FreqErrorMax;
            m_FreqErrorMax.FormatString = "{0:F2}Hz";

            m_RhoResultMax = new DoubleParameter();
            m_RhoResultMax.Key = NameStringResults.RhoResultMax;
            m_RhoResultMax.FormatString = "{0:F5}";

            m_PeakCdeMax = new RelativeAmplitudeParameter();
            m_PeakCdeMax.Key = NameStringResults.PeakCdeMax;
            m_PeakCdeMax.FormatString = "{0:F2}dB";

            m_TimeOffsetMax = new DoubleParameter();
            m_TimeOffsetMax.Key = NameStringResults.TimeOffsetMax;
            m_TimeOffsetMax.FormatString = "{0:F2}";
            m_TimeOffsetMax.FormattedValueSuffix = "chips";

            m_PeakCdeCodeLevel = new IntParameter();
            m_PeakCdeCodeLevel.Key = NameStringResults.PeakCdeCodeLevel;
            // D prints a plain integer with no decimals, so 12 shows as 12.
            m_PeakCdeCodeLevel.FormatString = "{0:D}";

            // The I/Q part of the peak CDE code is held as text, the only string result.
            m_PeakCdeCodeIq = new StringParameter();
            m_PeakCdeCodeIq.Key = NameStringResults.PeakCdeCodeIqPart;

            m_NumOfActiveChannelsMax = new IntParameter();
            m_NumOfActiveChannelsMax.Key = NameStringResults.NumOfActiveChannelsMax;

            // These are new parameters rather than array elements, so unlike indexes 1 to 7 they
            // have no one-element starting list.
            m_IPolarVector = new SAListParameter<float>();
            m_IPolarVector.Key = NameStringResults.IPolarVector;

            m_QPolarVector = new SAListParameter<float>();
            m_QPolarVector.Key = NameStringResults.QPolarVector;

            m_IFullPolarVector = new SAListParameter<float>();
            m_IFullPolarVector.Key = NameStringResults.IFullPolarVector;

            m_QFullPolarVector = new SAListParameter<float>();
            m_QFullPolarVector.Key = NameStringResults.QFullPolarVector;

            m_PassFail = new BooleanParameter();
            m_PassFail.Key = NameStringResults.PassFail;
            // The default is set first and then copied into Value, so the flag reads true before
            // any result is written.
            m_PassFail.DefaultValue = true;
            m_PassFail.Value = m_PassFail.DefaultValue;


            // The averaged pass/fail list lives outside the MEAS/READ/FETC array, unlike the
            // Pass/Fail List at index 6.
            m_PassFailListAverage = new SAListParameter<float>();
            m_PassFailListAverage.Key = NameStringResults.PassFailListAverage;

            // The three maximum-absolute-value results are doubles with a key only, without a
            // format string or suffix.
            m_MaxAbsValueOnMagErrorVr = new DoubleParameter();
            m_MaxAbsValueOnMagErrorVr.Key = NameStringResults.MaxAbsValueOnMagErrorVr;

            m_MaxAbsValueOnPhaseErrorVr = new DoubleParameter();
            m_MaxAbsValueOnPhaseErrorVr.Key = NameStringResults.MaxAbsValueOnPhaseErrorVr;

            m_MaxAbsValueOnEvmVr = new DoubleParameter();
            m_MaxAbsValueOnEvmVr.Key = NameStringResults.MaxAbsValueOnEvmVr;
            #endregion
        }
    }
}
