/*
 * Sets up the parameter objects that hold one set of EDGE EVM results: a double list trace, a
 * string modulation scheme name, a boolean pass/fail flag and double parameters for the scalar
 * results. The constructor first allocates every field in CreateDataObjects and then gives each
 * one a Key, default and retention setting in InitializeDataObjects. The second step dereferences
 * every field, so it must run after the first. Every result parameter except pass/fail is marked
 * NeverRetain, and every double one accepts NaN with 0.0 as its default.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Measurements;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>Factory for creating and initializing EDGE EVM state data.</summary>
    [System.ComponentModel.DesignerCategory("")]
    public class EdgeEvmResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// This is the result trace as a list of doubles; its key is set to "TraceArray" and its
        /// length is fixed at 26 during initialization.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;

        /// <summary>
        /// Scalar results are keyed by the field name without the m_ prefix and with an upper-case
        /// first letter, so m_sresEvmRms becomes "SresEvmRms".
        /// </summary>
        private IDoubleParameter m_sresEvm95th;

        private IDoubleParameter m_sresEvmRms;

        /// <summary>
        /// Plain and Max-suffixed pairs, such as this one and m_sresEvmRms, are separate parameters
        /// with separate keys, and nothing here links their values.
        /// </summary>
        private IDoubleParameter m_sresEvmRmsMax;

        private IDoubleParameter m_sresEvmPeak;

        private IDoubleParameter m_sresEvmPeakMax;

        /// <summary>
        /// Sym-suffixed parameters are ordinary double parameters, set up exactly like the value
        /// they accompany.
        /// </summary>
        private IDoubleParameter m_sresEvmPeakSym;

        private IDoubleParameter m_sresMagErr;

        private IDoubleParameter m_sresMagErrMax;

        private IDoubleParameter m_sresPhaseErrRms;

        private IDoubleParameter m_sresPhaseErrRmsMax;

        private IDoubleParameter m_sresFreqErr;

        private IDoubleParameter m_sresFreqErrMax;

        private IDoubleParameter m_sresIqOffset;

        private IDoubleParameter m_sresIqOffsetMax;

        private IDoubleParameter m_sresAmpDroop;

        private IDoubleParameter m_sresT0Offset;

        private IDoubleParameter m_sresAMPMOffset;

        private IDoubleParameter m_sresTsc;

        /// <summary>
        /// This is the numeric form of the modulation scheme, held beside the string
        /// m_sresModScheme; the two are set up independently.
        /// </summary>
        private IDoubleParameter m_sresModSchemeNum;

        private IDoubleParameter m_sresPhaseErrPeak;

        private IDoubleParameter m_sresPhaseErrPeakMax;

        private IDoubleParameter m_sresPhaseErrPeakSym;

        private IDoubleParameter m_sresT0OffsetSym;

        private IDoubleParameter m_sresAMPMOffsetSym;

        private IDoubleParameter m_sresMidambleOffset;

        private IDoubleParameter m_sresMidambleLength;

        /// <summary>
        /// This is the only string result; its default is the literal "8PSK" rather than a number.
        /// </summary>
        private IStringParameter m_sresModScheme;

        /// <summary>
        /// The two AQPSK TSC values are separate double parameters, and each defaults to 0.0.
        /// </summary>
        private IDoubleParameter m_sresAqpskTsc0;

        private IDoubleParameter m_sresAqpskTsc1;

        /// <summary>
        /// This is the pass/fail verdict and the only parameter whose Value is assigned during
        /// initialization.
        /// </summary>
        private IBooleanParameter m_passFail;

        /// <summary>
        /// Initializes a new instance of the <see cref="EdgeEvmResultStateFactory" /> class.
        /// </summary>
        public EdgeEvmResultStateFactory()
        {
            // create and initialize the element and collection objects
            CreateDataObjects();
            // This must follow CreateDataObjects, because initialization writes Key and defaults
            // on every field and would throw NullReferenceException on any field not yet created.
            InitializeDataObjects();
        }

        /// <summary>
        /// Creates one concrete object per field: interface-typed fields receive DoubleParameter,
        /// StringParameter or BooleanParameter instances, and the trace receives a
        /// SAListParameterArray&lt;double&gt;.
        /// </summary>
        private void CreateDataObjects()
        {
            m_traceArray = new SAListParameterArray<double>();
            m_sresEvm95th = new DoubleParameter();
            m_sresEvmRms = new DoubleParameter();
            m_sresEvmRmsMax = new DoubleParameter();
            m_sresEvmPeak = new DoubleParameter();
            m_sresEvmPeakMax = new DoubleParameter();
            m_sresEvmPeakSym = new DoubleParameter();
            m_sresMagErr = new DoubleParameter();
            m_sresMagErrMax = new DoubleParameter();
            m_sresPhaseErrRms = new DoubleParameter();
            m_sresPhaseErrRmsMax = new DoubleParameter();
            m_sresPhaseErrPeak = new DoubleParameter();
            m_sresPhaseErrPeakMax = new DoubleParameter();
            m_sresPhaseErrPeakSym = new DoubleParameter();
            m_sresFreqErr = new DoubleParameter();
            m_sresFreqErrMax = new DoubleParameter();
            m_sresIqOffset = new DoubleParameter();
            m_sresIqOffsetMax = new DoubleParameter();
            m_sresTsc = new DoubleParameter();
            m_sresAmpDroop = new DoubleParameter();
            m_sresT0Offset = new DoubleParameter();
            m_sresAMPMOffset = new DoubleParameter();
            m_sresT0OffsetSym = new DoubleParameter();
            m_sresAMPMOffsetSym = new DoubleParameter();
            m_sresMidambleOffset = new DoubleParameter();
            m_sresMidambleLength = new DoubleParameter();
            m_sresModScheme = new StringParameter();
            m_sresModSchemeNum = new DoubleParameter();
            m_sresAqpskTsc0 = new DoubleParameter();
            m_sresAqpskTsc1 = new DoubleParameter();
            m_passFail = new BooleanParameter();
        }

        /// <summary>
        /// Keys here are string literals, so renaming a field leaves its key unchanged, and
        /// changing a key changes the name the parameter is stored under.
        /// </summary>
        private void InitializeDataObjects()
        {
            // EDGE EVM result Trace
            m_traceArray.Key = "TraceArray";
            // Fixes the trace length at 26 elements.
            m_traceArray.Size = 26;
            // NeverRetain keeps the trace out of saved state, and the same setting is applied to
            // each result below.
            m_traceArray.SaveRecallType = StateRetention.NeverRetain;

            m_sresEvm95th.Key = "SresEvm95th";
            // NaN results are accepted rather than rejected, and DefaultValue 0.0 is the value
            // before any other is written.
            m_sresEvm95th.NanAllowed = true;
            m_sresEvm95th.DefaultValue = 0.0;
            m_sresEvm95th.SaveRecallType = StateRetention.NeverRetain;

            m_sresEvmRms.Key = "SresEvmRms";
            m_sresEvmRms.NanAllowed = true;
            m_sresEvmRms.DefaultValue = 0.0;
            m_sresEvmRms.SaveRecallType = StateRetention.NeverRetain;

            m_sresEvmRmsMax.Key = "SresEvmRmsMax";
            m_sresEvmRmsMax.NanAllowed = true;
            m_sresEvmRmsMax.DefaultValue = 0.0;
            m_sresEvmRmsMax.SaveRecallType = StateRetention.NeverRetain;

            m_sresEvmPeak.Key = "SresEvmPeak";
            m_sresEvmPeak.NanAllowed = true;
            m_sresEvmPeak.DefaultValue = 0.0;
            m_sresEvmPeak.SaveRecallType = StateRetention.NeverRetain;

            m_sresEvmPeakMax.Key = "SresEvmPeakMax";
            m_sresEvmPeakMax.NanAllowed = true;
            m_sresEvmPeakMax.DefaultValue = 0.0;
            m_sresEvmPeakMax.SaveRecallType = StateRetention.NeverRetain;

            m_sresEvmPeakSym.Key = "SresEvmPeakSym";
            m_sresEvmPeakSym.NanAllowed = true;
            m_sresEvmPeakSym.DefaultValue = 0.0;
            m_sresEvmPeakSym.SaveRecallType = StateRetention.NeverRetain;

            m_sresMagErr.Key = "SresMagErr";
            m_sresMagErr.NanAllowed = true;
            m_sresMagErr.DefaultValue = 0.0;
            m_sresMagErr.SaveRecallType = StateRetention.NeverRetain;

            m_sresMagErrMax.Key = "SresMagErrMax";
            m_sresMagErrMax.NanAllowed = true;
            m_sresMagErrMax.DefaultValue = 0.0;
            m_sresMagErrMax.SaveRecallType = StateRetention.NeverRetain;

            m_sresPhaseErrRms.Key = "SresPhaseErrRms";
            m_sresPhaseErrRms.NanAllowed = true;
            m_sresPhaseErrRms.DefaultValue = 0.0;
            m_sresPhaseErrRms.SaveRecallType = StateRetention.NeverRetain;

            m_sresPhaseErrRmsMax.Key = "SresPhaseErrRmsMax";
            m_sresPhaseErrRmsMax.NanAllowed = true;
            m_sresPhaseErrRmsMax.DefaultValue = 0.0;
            m_sresPhaseErrRmsMax.SaveRecallType = StateRetention.NeverRetain;

            m_sresPhaseErrPeak.Key = "SresPhaseErrPeak";
            m_sresPhaseErrPeak.NanAllowed = true;
            m_sresPhaseErrPeak.DefaultValue = 0.0;
            m_sresPhaseErrPeak.SaveRecallType = StateRetention.NeverRetain;

            m_sresPhaseErrPeakMax.Key = "SresPhaseErrPeakMax";
            m_sresPhaseErrPeakMax.NanAllowed = true;
            m_sresPhaseErrPeakMax.DefaultValue = 0.0;
            m_sresPhaseErrPeakMax.SaveRecallType = StateRetention.NeverRetain;

            m_sresPhaseErrPeakSym.Key = "SresPhaseErrPeakSym";
            m_sresPhaseErrPeakSym.NanAllowed = true;
            m_sresPhaseErrPeakSym.DefaultValue = 0.0;
            m_sresPhaseErrPeakSym.SaveRecallType = StateRetention.NeverRetain;

            m_sresFreqErr.Key = "SresFreqErr";
            m_sresFreqErr.NanAllowed = true;
            m_sresFreqErr.DefaultValue = 0.0;
            m_sresFreqErr.SaveRecallType = StateRetention.NeverRetain;

            m_sresFreqErrMax.Key = "SresFreqErrMax";
            m_sresFreqErrMax.NanAllowed = true;
            m_sresFreqErrMax.DefaultValue = 0.0;
            m_sresFreqErrMax.SaveRecallType = StateRetention.NeverRetain;

            m_sresIqOffset.Key = "SresIqOffset";
            m_sresIqOffset.NanAllowed = true;
            m_sresIqOffset.DefaultValue = 0.0;
            m_sresIqOffset.SaveRecallType = StateRetention.NeverRetain;

            m_sresIqOffsetMax.Key = "SresIqOffsetMax";
            m_sresIqOffsetMax.NanAllowed = true;
            m_sresIqOffsetMax.DefaultValue = 0.0;
            m_sresIqOffsetMax.SaveRecallType = StateRetention.NeverRetain;

            m_sresAmpDroop.Key = "SresAmpDroop";
            m_sresAmpDroop.NanAllowed = true;
            m_sresAmpDroop.DefaultValue = 0.0;
            m_sresAmpDroop.SaveRecallType = StateRetention.NeverRetain;

            m_sresT0Offset.Key = "SresT0Offset";
            m_sresT0Offset.NanAllowed = true;
            m_sresT0Offset.DefaultValue = 0.0;
            m_sresT0Offset.SaveRecallType = StateRetention.NeverRetain;

            m_sresAMPMOffset.Key = "SresAMPMOffset";
            m_sresAMPMOffset.NanAllowed = true;
            m_sresAMPMOffset.DefaultValue = 0.0;
            m_sresAMPMOffset.SaveRecallType = StateRetention.NeverRetain;

            m_sresTsc.Key = "SresTsc";
            m_sresTsc.NanAllowed = true;
            m_sresTsc.DefaultValue = 0.0;
            m_sresTsc.SaveRecallType = StateRetention.NeverRetain;

            m_sresT0OffsetSym.Key = "SresT0OffsetSym";
            m_sresT0OffsetSym.NanAllowed = true;
            m_sresT0OffsetSym.DefaultValue = 0.0;
            m_sresT0OffsetSym.SaveRecallType = StateRetention.NeverRetain;

            m_sresAMPMOffsetSym.Key = "SresAMPMOffsetSym";
            m_sresAMPMOffsetSym.NanAllowed = true;
            m_sresAMPMOffsetSym.DefaultValue = 0.0;
            m_sresAMPMOffsetSym.SaveRecallType = StateRetention.NeverRetain;

            m_sresMidambleOffset.Key = "SresMidambleOffset";
            m_sresMidambleOffset.NanAllowed = true;
            m_sresMidambleOffset.DefaultValue = 0.0;
            m_sresMidambleOffset.SaveRecallType = StateRetention.NeverRetain;

            m_sresMidambleLength.Key = "SresMidambleLength";
            m_sresMidambleLength.NanAllowed = true;
            m_sresMidambleLength.DefaultValue = 0.0;
            m_sresMidambleLength.SaveRecallType = StateRetention.NeverRetain;

            m_sresModScheme.Key = "SresModScheme";
            // StringParameter gets no NanAllowed setting, only a key, a default and a retention.
            m_sresModScheme.DefaultValue = "8PSK";
            m_sresModScheme.SaveRecallType = StateRetention.NeverRetain;

            m_sresModSchemeNum.Key = "SresModSchemeNum";
            // This uses the same NaN, 0.0 and NeverRetain setup as the other doubles, so its
            // default 0.0 is unrelated to the string default "8PSK".
            m_sresModSchemeNum.NanAllowed = true;
            m_sresModSchemeNum.DefaultValue = 0.0;
            m_sresModSchemeNum.SaveRecallType = StateRetention.NeverRetain;

            m_sresAqpskTsc0.Key = "SresAqpskTsc0";
            m_sresAqpskTsc0.NanAllowed = true;
            m_sresAqpskTsc0.DefaultValue = 0.0;
            m_sresAqpskTsc0.SaveRecallType = StateRetention.NeverRetain;

            m_sresAqpskTsc1.Key = "SresAqpskTsc1";
            m_sresAqpskTsc1.NanAllowed = true;
            m_sresAqpskTsc1.DefaultValue = 0.0;
            m_sresAqpskTsc1.SaveRecallType = StateRetention.NeverRetain;

            // Unlike the other parameters, pass/fail gets no SaveRecallType or NanAllowed setting
            // here, and its Value is set directly to the default so it starts true.
            m_passFail.Key = "PassFail";
            m_passFail.DefaultValue = true;
            m_passFail.Value = m_passFail.DefaultValue;
        }
    }
}
