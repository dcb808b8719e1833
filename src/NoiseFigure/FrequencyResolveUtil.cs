/*
 * Turns one frequency into another using a rule chosen by DUT type, and resets the min and max
 * limits of the RF, LO and IF frequency parameters. Resolve fetches a fresh rule from GetFreqRule
 * and passes it the input and fixed frequencies, along with the LO mode, context and DUT sideband
 * read from the dictionary. All Resolve calls share one static lock, so they run one at a time.
 * The limit methods set symmetric bounds of ±3.25e11 and keep start and stop apart by
 * MIN_SPAN_LIMIT.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Class that provides frequency resolution of inputs
    /// </summary>
    public static class FrequencyResolveUtil
    {
        /// <summary>
        /// Start bounds have their max lowered, and stop bounds their min raised, by this amount:
        /// start max is 3.25e11 - 10 and stop min is -3.25e11 + 10, in the same units as the
        /// parameter values.
        /// </summary>
        private static readonly double MIN_SPAN_LIMIT = 10;
        /// <summary>
        /// Static, so the lock holds across all callers and dictionaries, not per dictionary.
        /// </summary>
        private static object resolveLockObject = new object();

        /// <summary>
        /// Resolve input frequency
        /// </summary>
        public static double Resolve(IDataDictionary dd, IFrequencyParameter xzFreq, IFrequencyParameter yFreq)
        {
            return Resolve(dd, xzFreq.Value, yFreq.Value);
        }

        /// <summary>
        /// Resolve input frequency
        /// </summary>
        public static double Resolve(IDataDictionary dd, double inputFreq, double fixedFreq)
        {
            lock (resolveLockObject)
            {
                double retVal;

                // Precondition: DUT must be AMPLIFIER, DOWNCONVERTOR or UPCONVERTOR, because
                // GetFreqRule returns null for any other type and the rule is then used without a
                // check.
                var rule = GetFreqRule(dd);
                // The sideband is passed as null when GetDUTSideband returns no parameter;
                // otherwise its value is passed.
                retVal = rule.Resolve(inputFreq, fixedFreq, dd.SafeGet<IEnumParameter>("LOFreqMode").Value,
                    dd.SafeGet<IEnumParameter>("Context").Value,
                    NoiseFigureFunctions.GetDUTSideband(dd) == null ? null : NoiseFigureFunctions.GetDUTSideband(dd).Value);

                return retVal;
            }
        }

        /// <summary>
        /// Get the rule based on DUT
        /// </summary>
        public static IFreqResolveRule GetFreqRule(IDataDictionary dd)
        {
            IFreqResolveRule rule;

            // A new rule object is created on each call. Any DUT type not listed here, ABSOLUTEGO
            // included, yields null.
            DUTTypes dutType = (DUTTypes)dd.SafeGet<IEnumParameter>("DUT").Value;
            switch (dutType)
            {
                case DUTTypes.AMPLIFIER:
                    rule = new AmplifierFreqResolveRule();
                    break;
                case DUTTypes.DOWNCONVERTOR:
                    rule = new DownConvertorFreqResolveRule();
                    break;
                case DUTTypes.UPCONVERTOR:
                    rule = new UpConvertorFreqResolveRule();
                    break;
                default:
                    rule = null;
                    break;
            }
            return rule;
        }

        #region Resolve the freq limits

        /// <summary>
        /// Limits are constants and do not depend on current settings, so calling this again has
        /// the same effect each time.
        /// </summary>
        public static void ResetAllFrequencyMinMax(IDataDictionary dd)
        {
            IFrequencyParameter[] param1 = new FrequencyParameter[3];
            IFrequencyParameter[] param2 = new FrequencyParameter[3];

            var rfFreq = dd.SafeGet<IFrequencyParameter>("RFFixedFreq");
            var rfFreqStart = dd.SafeGet<IFrequencyParameter>("RFFreqStart");
            var rfFreqStop = dd.SafeGet<IFrequencyParameter>("RFFreqStop");
            var loFixedFreqUpConv = dd.SafeGet<IFrequencyParameter>("LOFixedFreqUpConv");
            var loFixedFreqDownConv = dd.SafeGet<IFrequencyParameter>("LOFixedFreqDownConv");
            var loFixedFreqDownConv1 = dd.SafeGet<IFrequencyParameter>("LOFixedFreqSystDownConv");
            var loFreqFixedMultiStage = dd.SafeGet<IFrequencyParameter>(BriroDor.Names.NoiseFigureLOFixedFreqMultiStage);
            var loFreqStart = dd.SafeGet<IFrequencyParameter>("LOFreqStart");
            var loFreqStop = dd.SafeGet<IFrequencyParameter>("LOFreqStop");
            var ifFixedFreqAmplifier = dd.SafeGet<IFrequencyParameter>("IFFixedFreqAmplifier");
            var ifFixedFreqMultiStage = dd.SafeGet<IFrequencyParameter>(BriroDor.Names.NoiseFigureIFFixedFreqMultiStage);
            var ifFixedFreqUpConv = dd.SafeGet<IFrequencyParameter>("IFFixedFreqUpConv");
            var ifFixedFreqDownConv = dd.SafeGet<IFrequencyParameter>("IFFixedFreqDownConv");
            var ifFixedFreqDownConv1 = dd.SafeGet<IFrequencyParameter>("IFFixedFreqSystDownConv");
            var ifFreqStart = dd.SafeGet<IFrequencyParameter>("IFFreqStart");
            var ifFreqStop = dd.SafeGet<IFrequencyParameter>("IFFreqStop");

            // Fixed frequencies get the full symmetric range with no span margin.
            SetMinMaxLimits(rfFreq, -3.25e+11, 3.25e+11);
            // Start and stop pairs are offset by MIN_SPAN_LIMIT so that a start can still sit
            // below the highest stop, and a stop above the lowest start.
            SetMinMaxLimits(rfFreqStart, -3.25e+11, 3.25e+11 - MIN_SPAN_LIMIT);

            SetMinMaxLimits(rfFreqStop, -3.25e+11 + MIN_SPAN_LIMIT, 3.25e+11);

            SetMinMaxLimits(loFixedFreqUpConv, -3.25e+11, 3.25e+11);

            SetMinMaxLimits(loFixedFreqDownConv, -3.25e+11, 3.25e+11);

            SetMinMaxLimits(loFixedFreqDownConv1, -3.25e+11, 3.25e+11);

            SetMinMaxLimits(loFreqFixedMultiStage, -3.25e+11, 3.25e+11);

            SetMinMaxLimits(loFreqStart, -3.25e+11, 3.25e+11 - MIN_SPAN_LIMIT);

            SetMinMaxLimits(loFreqStop, -3.25e+11 + MIN_SPAN_LIMIT, 3.25e+11);

            SetMinMaxLimits(ifFixedFreqAmplifier, -3.25e+11, 3.25e+11);
            
            SetMinMaxLimits(ifFixedFreqMultiStage, -3.25e+11, 3.25e+11);
            
            SetMinMaxLimits(ifFixedFreqUpConv, -3.25e+11, 3.25e+11);
            
            SetMinMaxLimits(ifFixedFreqDownConv, -3.25e+11, 3.25e+11);

            SetMinMaxLimits(ifFixedFreqDownConv1, -3.25e+11, 3.25e+11);

            SetMinMaxLimits(ifFreqStart, -3.25e+11, 3.25e+11 - MIN_SPAN_LIMIT);

            SetMinMaxLimits(ifFreqStop, -3.25e+11 + MIN_SPAN_LIMIT, 3.25e+11);

            // Span parameters get only a new maximum; their minimum is left as it was.
            param1[0] = dd.SafeGet<IFrequencyParameter>(NameStrings.RFSpan);
            param1[1] = dd.SafeGet<IFrequencyParameter>(NameStrings.LOSpan);
            param1[2] = dd.SafeGet<IFrequencyParameter>(NameStrings.IFSpan);

            foreach (IFrequencyParameter param in param1)
            {
                param.MaxValue = 3.25e+11;
            }

            // Center frequencies get the full range, the same as fixed frequencies.
            param2[0] = dd.SafeGet<IFrequencyParameter>("RFCenterFreq");
            param2[1] = dd.SafeGet<IFrequencyParameter>("LOCenterFreq");
            param2[2] = dd.SafeGet<IFrequencyParameter>("IFCenterFreq");

            foreach (IFrequencyParameter param in param2)
            {
                param.MinValue = -3.25e+11;
                param.MaxValue = 3.25e+11;
            }
        }
        /// <summary>
        /// Sets both bounds in this order, min first then max.
        /// </summary>
        private static void SetMinMaxLimits(IFrequencyParameter fp, double min, double max)
        {
            fp.MinValue = min;
            fp.MaxValue = max;
        }

        /// <summary>
        /// This method resets all the frequency min and max values in the IDataDictionary.
        /// </summary>
        public static void ResolveFrequencyLimits(IDataDictionary dd)
        {
            // Only delegates, so it has exactly the same effect as ResetAllFrequencyMinMax.
            ResetAllFrequencyMinMax(dd);
        }

        #endregion
    }

}
