/*
 * Computes noise figure measurement uncertainty in dB for three calibration cases, at one
 * frequency and across a sweep of points. NFUncertCalculation keeps state between two calls:
 * CalculateBasicParams must run first to turn DUT, noise source, instrument and optional external
 * preamp inputs into linear noise factors, gains, reflection coefficients and mismatch factors,
 * and Calculate then combines mismatch, instrument and ENR terms into user-cal, internal-cal and
 * uncalibrated results. NFUncertCalculator listens for parameter and configuration changes, runs
 * that pair through DoCalculate, and copies scalar or per-point values into an IUncertCalcResults
 * object. Change events recalculate only between Start and Stop.
 */
using System;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Every call to CalculateBasicParams overwrites all of the inputs, so one instance is reused
    /// for each frequency point, as the sweep loop does.
    /// </summary>
    public class NFUncertCalculation : INFUncertCalculation
    {
        /// <summary>
        /// m_F1 and m_G1 hold the DUT noise figure and gain after conversion from dB to linear
        /// ratios in CalculateBasicParams.
        /// </summary>
        protected double m_F1;
        protected double m_G1;
        protected double m_S11;         // The "Source" match of DUT
        protected double m_S22;         // The "Load" match of DUT
        protected double m_NSMatch;     // Noise Source match
        protected double m_EnrUncert;        // Noise Source Enr. uncertainty
        protected double m_F2;          // Instrument NF
        protected double m_F12;         // Combined first 2 stages NF
        protected double m_InstNFUncert;     // Instrument NF Uncertainty
        protected double m_InstGainUncert;   // Instrument Gain Uncertainty
        protected double m_NfeImprv;         // NFE NF Improvement
        protected double m_SecondStageMatch;      // Instrument Input match or UsbPreamp match
                                                  // if it is used

        // These next 3 factors will convert their parameters to "Specification factor", standard
        // deviation, i.e. they convert the Value of the parameters to the equivalent standard
        // deviation values of each.  This first factor is for the mismatch between NS and DUT --
        //      from the NS's match spec, NS's match distribution, and DUT' mismatch spec, DUT's
        //      mismatch distribution.
        private double m_NSToDutMatchFactor;
        // Same as previous, except it is for the mismatch between NS and Instrument, the factor
        //      is from NS' match spec (style), and NS's distribution,
        //      combined with the Instrument's match Spec(style) and the distribution for that spec.
        private double m_NSToInstMatchFactor;
        // Same as previous except it is for the mismatch between the DUT and Instrument, the factor
        //      is from the DUT' match spec (style), and DUT's distribution,
        //      combined with the Instrument's match Spec(style) and the distribution for that spec.
        private double m_DutToInstMatchFactor;

        /// <summary>
        /// Results of the last Calculate or InvalidateResults call; NaN marks an invalid or
        /// unavailable value.
        /// </summary>
        private double m_UserCalUncertainty;
        private double m_IntCalUncertainty;
        private double m_UnCalUncertainty;

        private readonly double m_SglSidedK = 1.6901;    // Accounts for single-sided uncertainty
        private readonly int m_OrderOfCombination = 15;  // Uses N=15 order of combination
        private readonly double m_FormulaTerm = 1.9889;  // Uses 1.9889 for uncertainty term.

        private static readonly double Sqrt2 = Math.Sqrt(2d);

        public double UserCalUncertainty
        {
            get { return m_UserCalUncertainty; }
        }

        public double IntCalUncertainty
        {
            get { return m_IntCalUncertainty; }
        }

        public double UnCalUncertainty
        {
            get { return m_UnCalUncertainty; }
        }

        public void CalculateBasicParams(IUncertCalcDutParameterGroup dutParams,
            IUncertCalcNSParameterGroup nsParams, IUncertCalcInstParameterGroup instParams,
            IUncertCalcExtPreampParameterGroup extPreampParams, bool useUsbPreamp)
        {
            // Inputs arrive in dB: a 3 dB noise figure becomes a noise factor of about 1.995, and
            // a 20 dB gain becomes 100.
            m_F1 = DbToLinear(dutParams.NF.Value);
            m_G1 = DbToLinear(dutParams.Gain.Value);
            // GetRefCoefficient reduces each match value, whatever form it is given in, to a
            // reflection coefficient magnitude.
            m_S11 = GetRefCoefficient(dutParams.InputMatch.Value);
            m_S22 = GetRefCoefficient(dutParams.OutputMatch.Value);
            m_NSMatch = GetRefCoefficient(nsParams.Match.Value);
            // Uncertainties stay in dB here; Calculate scales them and converts them itself.
            m_EnrUncert = nsParams.EnrUncertainty.Value;
            m_InstNFUncert = instParams.InstNFUncertainty.Value;
            m_InstGainUncert = instParams.InstGainUncertainty.Value;

            // With an external preamp the second stage is the preamp cascaded with the instrument;
            // preamp NF 5 dB (3.16), gain 20 dB (100) and instrument NF 10 dB (10) give F2 = 3.16
            // + 9/100 = 3.25.
            if(useUsbPreamp)
            {
                // F2 = Fe + (F - 1) / Ge
                double umNf = DbToLinear(extPreampParams.NF.Value);
                double instNf = DbToLinear(instParams.InstNF.Value);
                double umGain = DbToLinear(extPreampParams.Gain.Value);
                m_F2 = umNf + (instNf - 1d) / umGain;
            }
            else
            {
                m_F2 = DbToLinear(instParams.InstNF.Value);
            }

            // F12 = F1 + (F2 - 1) / G1, NF of Stage 1 and Stage 2
            m_F12 = m_F1 + (m_F2 - 1) / m_G1;

            // The cascade just above gives F12 = 2 + 9/100 = 2.09 for F1 = 2, G1 = 100 and F2 =
            // 10. The NFE improvement and the second-stage match come from the preamp when one is
            // used, otherwise from the instrument, matching the choice made for F2.
            m_NfeImprv = useUsbPreamp ? extPreampParams.NfeImprv.Value : instParams.InstNfeImprv.Value;
            m_SecondStageMatch = useUsbPreamp ? GetRefCoefficient(extPreampParams.InputMatch.Value) : GetRefCoefficient(instParams.InstMatch.Value);

            // Sets the three mismatch factors that Calculate multiplies into its Eq. 16 to 18
            // terms, so Calculate must not run before this method.
            ConvertSpecStyleAndDistToFactor(dutParams, nsParams, instParams, extPreampParams, useUsbPreamp);
        }

        public void Calculate(bool useUsbPreamp, bool isConverter, bool intCalAvailable)
        {
            // Weights for the terms: with F1 = 2, G1 = 100 and F2 = 10 they are F12/F1 = 1.045,
            // F2/(F1·G1) = 0.05 and (F2 − 1)/(F1·G1) = 0.045.
            double nf1Nf12Ratio = m_F12 / m_F1; // NF1 / NF12  --  NF1 is a ratio not in db
            double ge1ge2Ratio = m_F2 / (m_F1 * m_G1); // Ge1*Ge2 / Ge1  -- G1 is a ratio not in dB.
            double preToPreGainPlusOne = (m_F2 - 1d) / (m_F1 * m_G1);
            // This difference reduces to 1 − 1/(F1·G1), 0.995 in that example. The Eq. 16 to 18
            // lines that follow turn a pair of reflection coefficients into a mismatch in dB: 0.1
            // and 0.2 with factor 1 give 1 − 0.028 = 0.972, about 0.125 dB.
            double numExtensionSlopeManipulation = (m_F12 / m_F1) - (m_F2 / (m_F1 * m_G1));
            //Eq. 16:
            double delta1 = -1d * LinearToDb(1d - m_NSMatch * m_S11 * Sqrt2 * m_NSToDutMatchFactor);
            // Eq. 17:
            double delta2 = -1d * LinearToDb(1d - m_NSMatch * m_SecondStageMatch * Sqrt2 * m_NSToInstMatchFactor);
            // Eq. 18:
            double delta3 = -1d * LinearToDb(1d - m_S22 * m_SecondStageMatch * Sqrt2 * m_DutToInstMatchFactor);
            // notConverter is 0 for a converter DUT and 1 for any other type, so the terms built
            // with (1 − notConverter) count only for converters and extraEnrUncert1 counts only
            // for the other types.
            int notConverter = isConverter ? 0 : 1;
            // Each dB term becomes a linear excess, 10^(dB/10) − 1; the excesses are combined
            // root-sum-square and the sum plus one is converted back to dB. Instrument NF
            // uncertainty enters divided by 3 and ENR uncertainty divided by 2.
            double intermDelta1 = DbToLinear(delta1) - 1;
            double instrUncert = DbToLinear(m_InstNFUncert / 3.0) - 1;
            double extraEnrUncert = (1 - notConverter) * (DbToLinear(m_EnrUncert / 2.0) - 1);
            double eq45Delta1 = LinearToDb(Math.Sqrt((intermDelta1 * intermDelta1) + (instrUncert * instrUncert) + (extraEnrUncert * extraEnrUncert)) + 1);
            double intermDelta2 = DbToLinear(delta2) - 1;
            double eq45Delta2 = LinearToDb(Math.Sqrt((intermDelta2 * intermDelta2) + (instrUncert * instrUncert) + (extraEnrUncert * extraEnrUncert)) + 1);
            // Eq. 19:
            double intermDelta3 = DbToLinear(delta1) - 1;
            // Eq. 19 combines the Eq. 17 term, a second linear excess built from delta1, the Eq.
            // 18 term, the instrument gain uncertainty divided by 3 and, for converters, the ENR
            // term.
            double intermDelta4 = DbToLinear(delta3) - 1;
            double gainUncert = DbToLinear(m_InstGainUncert / 3.0) - 1;
            double extraGainEnrUncert = (1 - notConverter) * (DbToLinear(m_EnrUncert / 2.0) - 1);
            double eq46Delta3 = LinearToDb(Math.Sqrt((intermDelta2 * intermDelta2) + (intermDelta3 * intermDelta3) + (intermDelta4 * intermDelta4) + (gainUncert * gainUncert) + (extraGainEnrUncert * extraGainEnrUncert)) + 1);

            // For a non-converter DUT, half the ENR uncertainty enters directly in dB and is
            // weighted below by 1 − 1/(F1·G1).
            double extraEnrUncert1 = notConverter * m_EnrUncert / 2.0;

            // Each combined term is scaled by its weight. The four weighted dB terms feed the
            // three result formulas, and the internal-cal and uncalibrated formulas leave out the
            // Eq. 17 noise-source-to-second-stage term.
            double ratio12TimesDelta1 = nf1Nf12Ratio * eq45Delta1;
            double ratio2orUmTimesDelta2 = ge1ge2Ratio * eq45Delta2;

            double preampRatioTimesDelta3 = preToPreGainPlusOne * eq46Delta3;
            double ratioPreToGe1UmTimesextraSrcEnrUncert = (numExtensionSlopeManipulation) * extraEnrUncert1;

            m_UserCalUncertainty = CalcUserCalUncertainty(ratio12TimesDelta1, ratio2orUmTimesDelta2, preampRatioTimesDelta3, ratioPreToGe1UmTimesextraSrcEnrUncert);
            // Without a valid internal calibration this result is NaN, and the results object
            // publishes it as such.
            m_IntCalUncertainty = intCalAvailable ? CalcIntCalUncertainty(ratio12TimesDelta1, preampRatioTimesDelta3, ratioPreToGe1UmTimesextraSrcEnrUncert) : double.NaN;
            m_UnCalUncertainty = CalcUnCalUncertainty(ratio12TimesDelta1, preampRatioTimesDelta3, ratioPreToGe1UmTimesextraSrcEnrUncert);
        }

        public void InvalidateResults()
        {
            // Used when automation is invalid or when DoCalculate catches an exception; values
            // stay NaN until the next successful Calculate.
            m_UserCalUncertainty = double.NaN;
            m_IntCalUncertainty = double.NaN;
            m_UnCalUncertainty = double.NaN;
        }

        private void ConvertSpecStyleAndDistToFactor(IUncertCalcDutParameterGroup dutParams, IUncertCalcNSParameterGroup nsParams,
            IUncertCalcInstParameterGroup instParams, IUncertCalcExtPreampParameterGroup extPreampParams, bool useUsbPreamp)
        {
            // The raw parameter values are cast straight to the enums. The second stage takes the
            // preamp's style and distribution when a preamp is used, as CalculateBasicParams does
            // for the match value itself.
            NoiseFigureEnums.UncertCalcSpecStyle nsMatchSpecStyle = (NoiseFigureEnums.UncertCalcSpecStyle)nsParams.MatchSpecStyle.Value;
            NoiseFigureEnums.UncertCalcDistribution nsMatchDistribution = (NoiseFigureEnums.UncertCalcDistribution)nsParams.MatchDist.Value;

            NoiseFigureEnums.UncertCalcSpecStyle dutInputMatchSpecStyle = (NoiseFigureEnums.UncertCalcSpecStyle)dutParams.InputMatchSpecStyle.Value;
            NoiseFigureEnums.UncertCalcDistribution dutInputMatchDistribution = (NoiseFigureEnums.UncertCalcDistribution)dutParams.InputMatchDist.Value;

            NoiseFigureEnums.UncertCalcSpecStyle dutOutputMatchSpecStyle = (NoiseFigureEnums.UncertCalcSpecStyle)dutParams.OutputMatchSpecStyle.Value;
            NoiseFigureEnums.UncertCalcDistribution dutOutputMatchDistribution = (NoiseFigureEnums.UncertCalcDistribution)dutParams.OutputMatchDist.Value;

            NoiseFigureEnums.UncertCalcSpecStyle secondStageMatchSpecStyle = useUsbPreamp ? (NoiseFigureEnums.UncertCalcSpecStyle)extPreampParams.InputMatchSpecStyle.Value : (NoiseFigureEnums.UncertCalcSpecStyle)instParams.InstMatchSpecStyle.Value;
            NoiseFigureEnums.UncertCalcDistribution secondStageMatchDistribution = useUsbPreamp ? (NoiseFigureEnums.UncertCalcDistribution)extPreampParams.InputMatchDist.Value : (NoiseFigureEnums.UncertCalcDistribution)instParams.InstMatchDist.Value;

            // Noise source mismatch with DUT data
            double match1SpecFactor = NFUncertCalcSpecStyleFactorTable.GetSpecStyleFactor(nsMatchSpecStyle, nsMatchDistribution);
            double match1DistFactor = NFUncertCalcDistFactorTable.GetDistributionFactor(nsMatchSpecStyle, nsMatchDistribution);
            double match2SpecFactor = NFUncertCalcSpecStyleFactorTable.GetSpecStyleFactor(dutInputMatchSpecStyle, dutInputMatchDistribution);
            double match2DistFactor = NFUncertCalcDistFactorTable.GetDistributionFactor(dutInputMatchSpecStyle, dutInputMatchDistribution);

            // Each mismatch factor is the product of the spec-style factor and the distribution
            // factor for both ports of the pair.
            m_NSToDutMatchFactor = match1SpecFactor * match1DistFactor * match2SpecFactor * match2DistFactor;

            // Noise source mismatch with Instrument data
            double match3SpecFactor = NFUncertCalcSpecStyleFactorTable.GetSpecStyleFactor(nsMatchSpecStyle, nsMatchDistribution);
            // These lookups repeat the noise source lookups above with the same arguments, so the
            // match3 factors equal the match1 factors.
            double match3DistFactor = NFUncertCalcDistFactorTable.GetDistributionFactor(nsMatchSpecStyle, nsMatchDistribution);
            double match4SpecFactor = NFUncertCalcSpecStyleFactorTable.GetSpecStyleFactor(secondStageMatchSpecStyle, secondStageMatchDistribution);
            double match4DistFactor = NFUncertCalcDistFactorTable.GetDistributionFactor(secondStageMatchSpecStyle, secondStageMatchDistribution);

            m_NSToInstMatchFactor = match3SpecFactor * match3DistFactor * match4SpecFactor * match4DistFactor;

            // DUT spec data used here. - needed for converter test
            double match5SpecFactor = NFUncertCalcSpecStyleFactorTable.GetSpecStyleFactor(dutOutputMatchSpecStyle, dutOutputMatchDistribution);
            double match5DistFactor = NFUncertCalcDistFactorTable.GetDistributionFactor(dutOutputMatchSpecStyle, dutOutputMatchDistribution);

            // The DUT-to-second-stage factor pairs the DUT output-match factors with the match4
            // factors already looked up for the second stage.
            m_DutToInstMatchFactor = match5SpecFactor * match5DistFactor * match4SpecFactor * match4DistFactor;
        }

        // Gets the Uncertainty using the un calibrated/un-corrected equation. CalibratedTermNotUsed
        private double CalcUnCalUncertainty(double delta1, double delta3, double delta4)
        {
            // The three weighted dB terms are combined root-sum-square in linear excess form, as
            // in Calculate.
            double delta1TimesDelta2Other = DbToLinear(delta1) - 1;
            double delta3TimesDelta4Other = DbToLinear(delta3) - 1;
            double delta4TimesDelta5Other = DbToLinear(delta4) - 1;
            // This is the same F2/(F1·G1) weight as ge1ge2Ratio. Multiplied by 10·log10(2), about
            // 3.01 dB, it gives an extra term used only in the uncalibrated case, 0.05 × 3.01 ≈
            // 0.15 dB in the earlier example.
            double nf2NormInv = m_F2 / (m_F1 * m_G1);

            double kLog2PreampTerm = 10d * Math.Log10(2d);
            double appliedMath = nf2NormInv * kLog2PreampTerm;
            double delta3TimesDelta4TermPlus = LinearToDb(Math.Sqrt((delta1TimesDelta2Other * delta1TimesDelta2Other) + (delta3TimesDelta4Other * delta3TimesDelta4Other) + (delta4TimesDelta5Other * delta4TimesDelta5Other)) + 1);
            // Raising the two candidates to the 15th power, adding them and taking the 15th root
            // gives a value just above the larger of the two: 1.0 and 1.2 give about 1.205.
            double nonOrderNCombinationResult = Math.Pow(m_FormulaTerm * delta3TimesDelta4TermPlus, m_OrderOfCombination) + Math.Pow(m_SglSidedK * delta3TimesDelta4TermPlus + appliedMath, m_OrderOfCombination);
            double root2 = 1d / m_OrderOfCombination;
            double delta5TimesDelta6Term = Math.Pow(nonOrderNCombinationResult, root2);
            return delta5TimesDelta6Term;
        }

        // Gets the uncertainty using the Intermediate calibrated equation.
        private double CalcIntCalUncertainty(double delta1, double delta3, double delta4)
        {
            // Adds a fourth term beside the three weighted ones: 10·log10(1 +
            // 10^(−NfeImprv/10)/2), weighted by (F2 − 1)/(F1·G1). With NfeImprv = 0 this is 1.76
            // dB × 0.045 ≈ 0.08 dB in the earlier example.
            double delta1TimesDelta2Other = DbToLinear(delta1) - 1;
            double delta3TimesDelta4Other = DbToLinear(delta3) - 1;
            double delta4TimesDelta5Other = DbToLinear(delta4) - 1;
            double PreampToGainMinusOne = (m_F2 - 1d) / (m_F1 * m_G1);
            double nfeImprvNormPower = LinearToDb(1d + DbToLinear(-m_NfeImprv) / 2d);
            double preampToDutGainMinusOnePlusOne = PreampToGainMinusOne * nfeImprvNormPower;
            double delta2TimesDelta3OtherMinusOne = DbToLinear(preampToDutGainMinusOnePlusOne) - 1;
            double delta3TimesDelta4TermPlus = LinearToDb(Math.Sqrt((delta1TimesDelta2Other * delta1TimesDelta2Other) + (delta2TimesDelta3OtherMinusOne*delta2TimesDelta3OtherMinusOne) + (delta3TimesDelta4Other * delta3TimesDelta4Other) + (delta4TimesDelta5Other * delta4TimesDelta5Other)) + 1);
            // The root-sum-square value is doubled for the reported result, as in
            // CalcUserCalUncertainty.
            return 2 * delta3TimesDelta4TermPlus;
        }

        // Gets the uncertainty using the calibrated equation.
        private double CalcUserCalUncertainty(double delta1, double delta2, double delta3, double delta4)
        {
            // Uses all four weighted terms, including the Eq. 17 term that the other two formulas
            // leave out.
            double delta1TimesDelta2Other = DbToLinear(delta1) - 1;
            double delta2TimesDelta3Other = DbToLinear(delta2) - 1;
            double delta3TimesDelta4Other = DbToLinear(delta3) - 1;
            double delta4TimesDelta5Other = DbToLinear(delta4) - 1;
            double delta3TimesDelta4TermPlus = LinearToDb(Math.Sqrt(delta1TimesDelta2Other * delta1TimesDelta2Other + delta2TimesDelta3Other * delta2TimesDelta3Other + delta3TimesDelta4Other * delta3TimesDelta4Other + delta4TimesDelta5Other * delta4TimesDelta5Other) + 1);
            double delta3TimesDelta4Term = 2 * delta3TimesDelta4TermPlus;
            return delta3TimesDelta4Term;
        }

        #region Private Helper Methods
        /// <summary>
        /// Sorts the match value by range: above 1 it is a VSWR (1.5 gives 0.2), below 0 a
        /// reflection coefficient in dB (−20 gives 0.1), exactly 0 gives 1, exactly 1 gives 0, and
        /// any value between 0 and 1 is taken as the coefficient itself.
        /// </summary>
        private double GetRefCoefficient(double match)
        {
            double refCoefficient;
            if (match > 1)
            {
                refCoefficient = (match - 1) / (match + 1); //(MATCH-1)/(MATCH+1)
            }
            else if (match < 0)
            {
                refCoefficient = Math.Pow(10, match / 20); //10^(MATCH/20)
            }
            else if (match == 0)
            {
                refCoefficient = 1;
            }
            else if (match == 1)
            {
                refCoefficient = 0;
            }
            else
            {
                refCoefficient = match;
            }
            return refCoefficient;
        }

        /// <summary>
        /// 10^(value/10): 3 dB gives about 1.995 and 0 dB gives 1.
        /// </summary>
        private double DbToLinear(double value)
        {
            return Math.Pow(10, (value / 10.0));
        }

        /// <summary>
        /// Inverse of DbToLinear. Math.Log10 yields −infinity for 0 and NaN for negative input, so
        /// a mismatch product of 1 or more makes that term non-finite.
        /// </summary>
        private double LinearToDb(double value)
        {
            return 10 * Math.Log10(value);
        }

        #endregion
    }
    
    /// <summary>
    /// Holds no formulas of its own. It wires change events to the INFUncertCalculation and
    /// IUncertCalcResults instances passed in, and m_Started decides whether those events
    /// recalculate.
    /// </summary>
    public class NFUncertCalculator : INFUncertCalculator
    {
        private IUncertCalcConfig m_Configuration;
        private IUncertCalcParameters m_UncertCalcParameters;
        private INFUncertCalculation m_Calculation;
        private IUncertCalcResults m_Results;
        private IUncertCalcSweepParameters m_SweepParameters;
        private Keysight.SA.Data.IFrequencyParameter m_SelectedFreq;
        private Keysight.SA.Data.IFrequencyParameter m_CalcCenterFreq;
        private Keysight.SA.Data.IBooleanParameter m_AutomateSettings;
        private BriroDor.InstInterfaces.IDataDictionary m_Data;
        private Keysight.SA.Data.IEnumParameter m_FreqContext;
        private Keysight.SA.Data.IListParameter m_UserFreqList;
        private Keysight.SA.Data.IListParameter m_MeasFreqList;
        private Keysight.SA.Data.IEnumParameter m_FreqMode;
        /// <summary>
        /// Cached result of UpdateIntCalValid, passed to Calculate as intCalAvailable.
        /// </summary>
        private bool m_UncertCalcIntCalValid;
        private bool m_Started;
        private bool m_Initialized;

        private BriroDor.InstInterfaces.IMessageService m_MessageService;

        public IUncertCalcConfig Configuration
        {
            get { return m_Configuration; }
        }

        public IUncertCalcParameters Parameters
        {
            get { return m_UncertCalcParameters; }
        }

        public IUncertCalcResults Results
        {
            get { return m_Results; }
        }

        public IUncertCalcSweepParameters SweepParameters
        {
            get { return m_SweepParameters; }
        }

        public Keysight.SA.Data.IFrequencyParameter CenterFreq
        {
            get { return m_CalcCenterFreq; }
        }

        public Keysight.SA.Data.IBooleanParameter AutomateSettings
        {
            get { return m_AutomateSettings; }
        }

        public Keysight.SA.Data.IFrequencyParameter SelectedFreq
        {
            get { return m_SelectedFreq; }
        }

        /// <summary>
        /// Order matters: UpdateIntCalValid reads m_Data and m_Configuration and writes m_Results,
        /// so those are assigned first. The frequency context, list and mode parameters must be
        /// present in the dictionary, because ConnectEvents subscribes to them unconditionally.
        /// </summary>
        public NFUncertCalculator(BriroDor.InstInterfaces.IDataDictionary dic, IUncertCalcConfig config,
            IUncertCalcParameters uncertCalcParameters, IUncertCalcSweepParameters sweepParams,
            INFUncertCalculation nfUncertCalculation, IUncertCalcResults results)
        {
            m_Data = dic;
            m_Configuration = config;
            m_UncertCalcParameters = uncertCalcParameters;
            m_SweepParameters = sweepParams;
            m_Calculation = nfUncertCalculation;
            m_Results = results;

            m_SelectedFreq = dic.SafeGet<Keysight.SA.Data.IFrequencyParameter>(NameStrings.UncertaintyCalcSelectedFreq);
            m_CalcCenterFreq = dic.SafeGet<Keysight.SA.Data.IFrequencyParameter>(NameStrings.UncertaintyCalcCenterFreq);
            m_AutomateSettings = dic.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.UncertaintyCalcAutomateSettings);

            m_FreqContext = dic.SafeGet<Keysight.SA.Data.IEnumParameter>("Context");
            m_UserFreqList = dic.SafeGet<Keysight.SA.Data.IListParameter>(BriroDor.Measurements.NoiseFigure.NameStrings.UserFrequencyList);
            m_MeasFreqList = dic.SafeGet<Keysight.SA.Data.IListParameter>(BriroDor.Measurements.NoiseFigure.NameStrings.MeasFreqList);
            m_FreqMode = dic.SafeGet<Keysight.SA.Data.IEnumParameter>(BriroDor.Measurements.NoiseFigure.NameStrings.FrequencyMode);
                
            UpdateIntCalValid();
            m_MessageService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();

            ConnectEvents();
            UpdateCalcCF();
        }

        private void ConnectEvents()
        {
            // All four frequency-setting parameters share one handler, and that handler only
            // refreshes the centre frequency; it does not recalculate anything.
            EventHandler onCenterFreqParamsValueChanged = OnCenterFreqParamsValueChanged;
            m_FreqContext.AfterValueChanged += onCenterFreqParamsValueChanged;
            m_UserFreqList.AfterValueChanged += onCenterFreqParamsValueChanged;
            m_MeasFreqList.AfterValueChanged += onCenterFreqParamsValueChanged;
            m_FreqMode.AfterValueChanged += onCenterFreqParamsValueChanged;
            m_AutomateSettings.AfterValueChanged += AutomateSettingsOnValueChanged;

            if (m_Configuration != null)
            {
                // A DUT type change recalculates like any parameter change. An external preamp
                // change first re-evaluates int-cal validity, because that depends on the preamp
                // setting.
                m_Configuration.DUT.ValueChanged += OnParameterChanged;
                m_Configuration.ExtPreamp.ValueChanged += OnExtPreampChanged;
            }

            if (m_UncertCalcParameters != null)
            {
                m_UncertCalcParameters.ParameterChanged += OnParameterChanged;
            }

            if (m_SweepParameters != null)
            {
                m_SweepParameters.ParameterChanged += OnSweepParametersChanged;
            }
        }

        private void OnExtPreampChanged(object sender, EventArgs e)
        {
            UpdateIntCalValid();
            OnParameterChanged(sender, e);
        }

        private void OnSweepParametersChanged(object sender, EventArgs e)
        {
            // Sweep changes redo only the per-point traces, not the single-frequency result.
            if (!m_Started)
            {
                return;
            }
            CalculateSweepResults();
        }

        void OnParameterChanged(object sender, EventArgs e)
        {
            if (!m_Started)
            {
                return;
            }
            Calculate();
            CalculateSweepResults();
        }

        void AutomateSettingsOnValueChanged(object sender, EventArgs eventArgs)
        {
            // Turning automation on applies the centre frequency at once; turning it off does
            // nothing here.
            if (m_AutomateSettings.Value)
            {
                UpdateAtCenterFreq();
            }
        }

        void OnCenterFreqParamsValueChanged(object sender, EventArgs e)
        {
            UpdateCalcCF();
        }

        public void OnPresetted()
        {
            m_UncertCalcParameters.Initialize();
        }

        public void UpdateAtCenterFreq()
        {
            // When automation is off, a settings-conflict error is posted and nothing changes.
            if (!m_AutomateSettings.Value)
            {
                BriroDor.InstInterfaces.IMessageService messageService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                if (messageService != null)
                {
                   messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.ExecSettingsConflict_221,
                        "Command not available when \"Automate\" is turned off");
                }
                return;
            }

            // The centre frequency is refreshed first so that configuration and parameters are
            // updated to its current value.
            UpdateCalcCF();
            if (m_Configuration != null)
            {
                m_Configuration.Update(m_CalcCenterFreq.Value);
                // IMPORTANT: Must always return control to user after posting an error to the error queue!
                if (!m_Configuration.AutomationValid)
                {
                    if (m_MessageService != null)
                    {
                        PostConfigError();
                    }
                    // Automation is on at this point, so Calculate sees the invalid configuration
                    // and sets the results to NaN; returning here skips the parameter update and
                    // the sweep.
                    Calculate();
                    return;
                }
            }

            if (m_UncertCalcParameters != null)
            {
                m_UncertCalcParameters.Update(m_CalcCenterFreq.Value);
            }

            // Goes through OnParameterChanged, so nothing is recalculated unless Start has been
            // called.
            OnParameterChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Same sequence as UpdateAtCenterFreq, but at the user-selected frequency and without
        /// refreshing the centre frequency first.
        /// </summary>
        public void UpdateAtSelectedFreq()
        {
            if (!m_AutomateSettings.Value)
            {
                BriroDor.InstInterfaces.IMessageService messageService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                if (messageService != null)
                {
                    messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.ExecSettingsConflict_221,
                        "Command not available when \"Automate\" is turned off");
                }
                return;
            }

            if (m_Configuration != null)
            {
                m_Configuration.Update(m_SelectedFreq.Value);
                // IMPORTANT: Must always return control to user after posting an error to the error queue!
                if (!m_Configuration.AutomationValid)
                {
                    if (m_MessageService != null)
                    {
                        PostConfigError();
                    }
                    Calculate();
                    return;
                }
            }
            
            if (m_UncertCalcParameters != null)
            {
                m_UncertCalcParameters.Update(m_SelectedFreq.Value);
            }

            OnParameterChanged(this, EventArgs.Empty);
        }

        public bool IsAutomateSettings()
        {
            return m_AutomateSettings != null && m_AutomateSettings.Value;
        }

        public void Calculate()
        {
            // A real calculation runs when automation is off or the configuration is valid;
            // otherwise results become NaN and the configuration error is posted.
            if (this.m_AutomateSettings.Value && !this.m_Configuration.AutomationValid)
            {
                m_Calculation.InvalidateResults();
                m_Results.UpdateResults(m_Calculation);
                if (m_MessageService != null)
                {
                    PostConfigError();
                }
                return;
            }

            if (m_MessageService != null)
            {
                // Be sure to clear any Config errors (if any) since this calc is now valid
                m_MessageService.ClearMsgLine();
            }
            // DoCalculate fills m_Calculation, and UpdateResults then copies its three scalars
            // out.
            this.DoCalculate(this.m_UncertCalcParameters);
            this.m_Results.UpdateResults(this.m_Calculation);
        }

        private void PostConfigError()
        {
            string sError;
            // Any error type other than the two named ones falls back to the invalid-frequency
            // text.
            switch (m_Configuration.ErrorType)
            {
                case NoiseFigureEnums.CalculatorErrorType.InvalidFreq:
                    sError = "Selected frequency is invalid";
                    break;
                case NoiseFigureEnums.CalculatorErrorType.InvalidNsAndInstFreq:
                    sError = "Unable to interpolate NS and Inst Freq";
                    break;
                default:
                    sError = "Selected frequency is invalid";
                    break;
            }
            m_MessageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.ExecSettingsConflict_221, sError);
        }

        public void CalculateSweepResults()
        {
            // Follows the order NFUncertCalResults needs: reset, one AddSweepResult per point,
            // then UpdateSweepResults. Next is called between points only, so a 3-point sweep
            // calls Reset once and Next twice; with 0 points, empty traces are published and
            // nothing is calculated.
            int points = m_SweepParameters.Points.Value;
            m_Results.ResetSweepResults(points);
            m_SweepParameters.Reset();
            for(int i = 0; i < points; i++)
            {
                DoCalculate(m_SweepParameters);
                m_Results.AddSweepResult(m_Calculation, i);
                if (i < points-1)
                {
                    m_SweepParameters.Next();
                }
            }
            m_Results.UpdateSweepResults();
        }

        public void Start()
        {
            // m_Started is set before calculating so that later change events keep the results
            // current.
            m_Started = true;
            Calculate();
            CalculateSweepResults();
        }

        public void Stop()
        {
            // The last results stay in place; only event-driven recalculation stops.
            m_Started = false;
        }

        public void Initialize()
        {
            // Parameters are initialized once per instance, but OnPresetted initializes them again
            // regardless of this flag.
            if (!m_Initialized)
            {
                m_UncertCalcParameters.Initialize();
                m_Initialized = true;
            }
        }

        private void DoCalculate(IUncertCalcParameters parameters)
        {
            // The DUT type and external preamp setting are read again on each call, so each sweep
            // point sees the current configuration.
            bool isConverter = (NoiseFigureEnums.UncertaintyCalcDut)m_Configuration.DUT.Value == NoiseFigureEnums.UncertaintyCalcDut.Converter;
            Keysight.SA.Data.IEnumParameter userPreampPara = m_Data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.UncertaintyCalcExtPreamp);
            bool useUsbPreamp = (NoiseFigureEnums.UncertaintyCalcExtPreamp)userPreampPara.Value != NoiseFigureEnums.UncertaintyCalcExtPreamp.None;

			// Any exception from the inputs or the formulas becomes NaN results instead of
			// reaching the caller, so a sweep goes on to its next point.
			try
			{
				m_Calculation.CalculateBasicParams(parameters.DUT,
					 parameters.NoiseSource, parameters.Instrument, parameters.ExtPreamp, useUsbPreamp);
				m_Calculation.Calculate(useUsbPreamp, isConverter, m_UncertCalcIntCalValid);
			}
			catch (Exception)
			{
				m_Calculation.InvalidateResults();
			}
        }

        private void UpdateCalcCF()
        {
            // Copies the centre frequency chosen by NoiseFigureFunctions.GetCurrentCF into the
            // calculator's own parameter.
            Keysight.SA.Data.IFrequencyParameter currentCenterFreqParam = NoiseFigureFunctions.GetCurrentCF(m_Data);
            m_CalcCenterFreq.Value = currentCenterFreqParam.Value;
        }

        private void UpdateIntCalValid()
        {
            // The NFEValid entry is cast to bool, so it must hold a boolean. Int-cal counts as
            // valid when that flag is set, otherwise only when the external preamp configuration
            // is Auto, and never when there is no configuration.
            bool intCalValid = (bool)m_Data[NameStrings.NFEValid];
            if (intCalValid)
            {
                m_UncertCalcIntCalValid = true;
            }
            else if (m_Configuration != null)
            {
                NoiseFigureEnums.UncertaintyCalcExtPreamp ePreampConfig = (NoiseFigureEnums.UncertaintyCalcExtPreamp)m_Configuration.ExtPreamp.Value;
                bool preampIntCalValid = ePreampConfig == NoiseFigureEnums.UncertaintyCalcExtPreamp.Auto;
                m_UncertCalcIntCalValid = preampIntCalValid;
            }
            else
            {
                m_UncertCalcIntCalValid = false;
            }
            // Copies the decision into the results object so it is published alongside the traces.
            m_Results.IntCalValid = m_UncertCalcIntCalValid;
        }
    }
}
