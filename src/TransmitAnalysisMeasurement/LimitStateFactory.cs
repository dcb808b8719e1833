/*
 * Builds the limit-test settings for a transmit analysis measurement and binds each one to a SCPI
 * command under CALCulate: followed by a node name supplied by the caller. A single constructor
 * fills every parameter field of the outer class in one pass. The fields are grouped by the
 * measured quantity their SCPI paths name: OPOWer, ICFT, MCHar, CFDRift, RPOWer and FSMaccuracy.
 * Each group mixes numeric limits, EnumParameter<LimitTestResult> test selectors that start at
 * NoTest, and Boolean fail flags that start false. The nested RelativeStepProvider gives the
 * frequency limits an RpgProvider increment proportional to the size of a value looked up by key
 * in a data dictionary. When it has no key, or the lookup returns null, it steps relative to the
 * current value instead.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Types;
using Keysight.SA.InstConfInterfaces;

namespace BriroDor.Measurements.TransmitAnalysisMeasurement {
    /// <summary>
    /// Derives from StateFactoryBase and passes TALimitStateFactory to the base constructor as its
    /// name. Its parameters take one of four shapes. Numeric limits carry a range, a display
    /// format, two step providers, auto save and recall, and a settable SCPI node.
    /// EnumParameter&lt;LimitTestResult&gt; selectors get only a key and a NoTest default.
    /// Fail-status Booleans default to false and register their SCPI node with the flags false,
    /// true. The two on/off settings are IQCompensation and LimitTestState.
    /// </summary>
    public class LimitStateFactory : BriroDor.Application.StateFactoryBase {

        /// <summary>
        /// Boolean setting on the IQOFfset state node. It defaults to true, is auto saved and
        /// recalled, and is the one parameter here registered with the SCPI flags true, true.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_IQCompensation;
        /// <summary>
        /// Boolean switch on the measurement-wide LIMit:STATe node, default true. It is registered
        /// with the two-argument SetScpiCommand, like the numeric limits.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_limitTestState;
        /// <summary>
        /// Average output power limits in dBm, on OPOWer:LIMit:AVERage. The upper defaults to 20
        /// and the lower to 0, and each is kept within -100 to 100 on its own.
        /// </summary>
        private Keysight.SA.Data.IAmplitudeParameter m_AvgPowerUpper;
        private Keysight.SA.Data.IAmplitudeParameter m_AvgPowerLower;
        /// <summary>
        /// Test selectors for the average power limits. Like every
        /// EnumParameter&lt;LimitTestResult&gt; field here, they start at NoTest and receive only a
        /// key, with no SCPI node and no save/recall type in this constructor.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_AvgPowerTestUpper;
        private Keysight.SA.Data.IEnumParameter m_AvgPowerTestLower;
        /// <summary>
        /// Fail flag for the average power check, on OPOWer:LIMit:AVERage:FAIL. It defaults to
        /// false and, like every fail flag here, is given no save/recall type.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_AvgPowerLimitFailStatus;
        /// <summary>
        /// Absolute peak power ceiling in dBm, default 23. It has a single upper test selector and
        /// no lower limit.
        /// </summary>
        private Keysight.SA.Data.IAmplitudeParameter m_PeakPowerUpper;
        private Keysight.SA.Data.IEnumParameter m_PeakPowerTestUpper;
        /// <summary>
        /// Peak limit relative to average power, in dB, on PEAK:RELative:PAVerage. It defaults to 3
        /// and is the only parameter in the class created with Enabled set to false.
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_PeakPowerRel;
        private Keysight.SA.Data.IBooleanParameter m_PeakPowerLimitFailStatus;
        /// <summary>
        /// Initial carrier frequency tolerance window in Hz, on ICFT:LIMit. It defaults to ±75 kHz
        /// inside a ±500 kHz range, with upper and lower test selectors and one fail flag.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_ICFTUpper;
        private Keysight.SA.Data.IFrequencyParameter m_ICFTLower;
        private Keysight.SA.Data.IEnumParameter m_ICFTTestUpper;
        private Keysight.SA.Data.IEnumParameter m_ICFTTestLower;
        private Keysight.SA.Data.IBooleanParameter m_ICFTLimitFailStatus;
        /// <summary>
        /// Modulation characteristics limits on MCHar:LIMit. The ∆f1 average window defaults to 140
        /// to 175 kHz, and its range is ±600 kHz rather than the ±500 kHz used by the other
        /// frequency limits.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_DF1AvgUpper;
        private Keysight.SA.Data.IFrequencyParameter m_DF1AvgLower;
        private Keysight.SA.Data.IEnumParameter m_DF1AvgTestUpper;
        private Keysight.SA.Data.IEnumParameter m_DF1AvgTestLower;
        private Keysight.SA.Data.IBooleanParameter m_DF1AvgLimitFailStatus;
        /// <summary>
        /// ∆f2 maximum has only a lower limit, default 115 kHz, and one lower test selector.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_DF2MaxLower;
        private Keysight.SA.Data.IEnumParameter m_DF2MaxTestLower;
        private Keysight.SA.Data.IBooleanParameter m_DF2MaxLimitFailStatus;
        /// <summary>
        /// Minimum for the ∆f2/∆f1 ratio, a plain number from 0 to 1 with default 0.8 and a single
        /// lower selector.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_DF2DF1RatioLower;
        private Keysight.SA.Data.IEnumParameter m_DF2DF1RatioTestLower;
        private Keysight.SA.Data.IBooleanParameter m_DF2DF1RatioLimitFailStatus;
        /// <summary>
        /// Group fail flag at MCHar:LIMit:FAIL. It sits beside three narrower flags for ∆f1
        /// average, ∆f2 max and the ratio, each at its own deeper path.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_ModCharLimitFailStatus;
        /// <summary>
        /// Carrier drift limits per packet type, keyed DH1, DH3, DH5 and LE. The drift windows
        /// default to ±25 kHz, ±40 kHz, ±40 kHz and ±50 kHz. All four pairs share the single
        /// DriftTestUpper and DriftTestLower selectors.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_DH1DriftUpper;
        private Keysight.SA.Data.IFrequencyParameter m_DH1DriftLower;
        private Keysight.SA.Data.IFrequencyParameter m_DH3DriftUpper;
        private Keysight.SA.Data.IFrequencyParameter m_DH3DriftLower;
        private Keysight.SA.Data.IFrequencyParameter m_DH5DriftUpper;
        private Keysight.SA.Data.IFrequencyParameter m_DH5DriftLower;
        private Keysight.SA.Data.IFrequencyParameter m_LEDriftUpper;
        private Keysight.SA.Data.IFrequencyParameter m_LEDriftLower;
        private Keysight.SA.Data.IEnumParameter m_DriftTestUpper;
        private Keysight.SA.Data.IEnumParameter m_DriftTestLower;
        private Keysight.SA.Data.IBooleanParameter m_FreqDriftLimitFailStatus;
        /// <summary>
        /// Drift rate limits for the same four packet types, all ±20 kHz by default. They share the
        /// DriftRateTestUpper and DriftRateTestLower selectors.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_DH1DriftRateUpper;
        private Keysight.SA.Data.IFrequencyParameter m_DH1DriftRateLower;
        private Keysight.SA.Data.IFrequencyParameter m_DH3DriftRateUpper;
        private Keysight.SA.Data.IFrequencyParameter m_DH3DriftRateLower;
        private Keysight.SA.Data.IFrequencyParameter m_DH5DriftRateUpper;
        private Keysight.SA.Data.IFrequencyParameter m_DH5DriftRateLower;
        private Keysight.SA.Data.IFrequencyParameter m_LEDriftRateUpper;
        private Keysight.SA.Data.IFrequencyParameter m_LEDriftRateLower;
        private Keysight.SA.Data.IEnumParameter m_DriftRateTestUpper;
        private Keysight.SA.Data.IEnumParameter m_DriftRateTestLower;
        private Keysight.SA.Data.IBooleanParameter m_DriftRateLimitFailStatus;
        /// <summary>
        /// Group fail flag at CFDRift:LIMit:FAIL. It sits next to the separate drift and drift-rate
        /// fail flags at DRIFt:FAIL and RATE:FAIL.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_CarrierDriftLimitFailStatus;
        /// <summary>
        /// Relative power window in dB on RPOWer:LIMit, defaulting to -4 to +1 dB, with its own two
        /// selectors and one fail flag.
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_RelPowerUpper;
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_RelPowerLower;
        private Keysight.SA.Data.IEnumParameter m_RelPowerTestUpper;
        private Keysight.SA.Data.IEnumParameter m_RelPowerTestLower;
        private Keysight.SA.Data.IBooleanParameter m_RelPowerLimitFailStatus;
        /// <summary>
        /// Frequency error limits on FSMaccuracy:LIMit:FERRor, in three sets, each with its own
        /// selectors and fail flag. They are INITial (the WI fields, ±75 kHz), BLOCk (the WO
        /// fields, ±10 kHz) and TOTal (±75 kHz).
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_FreqOffsetWIUpper;
        private Keysight.SA.Data.IFrequencyParameter m_FreqOffsetWILower;
        private Keysight.SA.Data.IEnumParameter m_FreqOffsetWITestUpper;
        private Keysight.SA.Data.IEnumParameter m_FreqOffsetWITestLower;
        private Keysight.SA.Data.IBooleanParameter m_FreqOffsetWILimitFailStatus;
        private Keysight.SA.Data.IFrequencyParameter m_FreqOffsetWOUpper;
        private Keysight.SA.Data.IFrequencyParameter m_FreqOffsetWOLower;
        private Keysight.SA.Data.IEnumParameter m_FreqOffsetWOTestUpper;
        private Keysight.SA.Data.IEnumParameter m_FreqOffsetWOTestLower;
        private Keysight.SA.Data.IBooleanParameter m_FreqOffsetWOLimitFailStatus;
        private Keysight.SA.Data.IFrequencyParameter m_TotalFreqOffsetUpper;
        private Keysight.SA.Data.IFrequencyParameter m_TotalFreqOffsetLower;
        private Keysight.SA.Data.IEnumParameter m_TotalFreqOffsetTestUpper;
        private Keysight.SA.Data.IEnumParameter m_TotalFreqOffsetTestLower;
        private Keysight.SA.Data.IBooleanParameter m_TotalFreqLimitFailStatus;
        /// <summary>
        /// Group fail flag at FSMaccuracy:LIMit:FAIL, set beside the three FERRor flags and the
        /// three DEVM flags.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_FDriftModCharLimitFailStatus;
        /// <summary>
        /// DEVM ceilings in percent, one per modulation. RMS defaults to 20 for DQPSK and 13 for
        /// D8PSK, peak to 35 and 25, and 99% to 30 and 20. Each metric has a single test selector
        /// shared by both modulations and one fail flag.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_RmsDevmDQPSKUpper;
        private Keysight.SA.Data.IDoubleParameter m_RmsDevmD8PSKUpper;
        private Keysight.SA.Data.IEnumParameter m_RmsDevmTest;
        private Keysight.SA.Data.IBooleanParameter m_RmsDevmLimitFailStatus;
        private Keysight.SA.Data.IDoubleParameter m_PeakDevmDQPSKUpper;
        private Keysight.SA.Data.IDoubleParameter m_PeakDevmD8PSKUpper;
        private Keysight.SA.Data.IEnumParameter m_PeakDevmTest;
        private Keysight.SA.Data.IBooleanParameter m_PeakDevmLimitFailStatus;
        private Keysight.SA.Data.IDoubleParameter m_Pcnt99DevmDQPSKUpper;
        private Keysight.SA.Data.IDoubleParameter m_Pcnt99DevmD8PSKUpper;
        private Keysight.SA.Data.IEnumParameter m_Pcnt99DevmTest;
        private Keysight.SA.Data.IBooleanParameter m_Pcnt99DevmLimitFailStatus;

        /// <summary>
        /// Requires data to hold a Hashtable under PlatformDatabase. Every SCPI path is
        /// "CALCulate:" + MeasNode + a suffix that begins with a colon, so MeasNode must be the
        /// bare node with no colons of its own. For a node named X, the average upper limit binds
        /// to CALCulate:X:OPOWer:LIMit:AVERage:UPPer. The frequency step providers receive the
        /// inherited DataDictionary member, not the data argument.
        /// </summary>
        public LimitStateFactory(IDataDictionary data, ApplicationBase app, string MeasNode)
            : base("TALimitStateFactory")
        {
            // The as-cast yields null when the entry is null or of another type, and the indexing
            // on the next line then throws NullReferenceException. A key missing from the
            // Hashtable reads as null, and the double[] casts below pass that null through
            // unchanged.
            Hashtable paramSet = data["PlatformDatabase"] as Hashtable;
            double[] rbwSet = (double[])paramSet["RbwSetTenPercent"];
            double[] rbwTopValues = (double[])paramSet["RbwFlattopTable"];
            // The flat-top table, the whole platform table and CommonPPDSequence.sixPPD go into
            // InfoBwUtils.ExtendSequenceForBBIQ. The returned array becomes the explicit value
            // list wrapped by seqProvider.
            double[] sequence = InfoBwUtils.ExtendSequenceForBBIQ(rbwTopValues, paramSet, CommonPPDSequence.sixPPD);
            Keysight.Ccl.Api.UI.ExplicitSequenceProvider seqProvider = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(new Keysight.Ccl.Api.UI.ExplicitSequence(sequence));

            #region IQCompensation
            m_IQCompensation = new Keysight.SA.Data.BooleanParameter();
            m_IQCompensation.Key = "IQCompensation";
            m_IQCompensation.DefaultValue = true;
            // Value is seeded from DefaultValue, so this line has to come after the default is
            // assigned. The numeric limits below set DefaultValue alone and leave Value untouched
            // here.
            m_IQCompensation.Value = m_IQCompensation.DefaultValue; 
            m_IQCompensation.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            // The bracketed [:STATe] follows SCPI notation for an optional keyword, so the node
            // answers with or without STATe.
            SetScpiCommand(m_IQCompensation, "CALCulate:" + MeasNode + ":IQOFfset[:STATe]",true, true);
            #endregion

            #region LimitTestState

            // A second on/off setting built like IQCompensation, including the explicit seeding of
            // Value from the default.
            m_limitTestState = new Keysight.SA.Data.BooleanParameter();
            m_limitTestState.Key = "LimitTestState";
            m_limitTestState.DefaultValue = true;
            m_limitTestState.Value = m_limitTestState.DefaultValue; 
            m_limitTestState.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            // Two-argument form, as used for every numeric limit. The fail flags below pass false,
            // true explicitly instead.
            SetScpiCommand(m_limitTestState, "CALCulate:" + MeasNode + ":LIMit:STATe");
            #endregion

            #region AvgPowerUpper
            m_AvgPowerUpper = new Keysight.SA.Data.AmplitudeParameter();
            // Default 20 dBm. With the lower limit's default of 0, the starting window is 0 to 20
            // dBm.
            m_AvgPowerUpper.DefaultValue = 20;
            // The ±100 bounds are shared by every power limit in this class, whether in dBm or dB.
            m_AvgPowerUpper.MaxValue = 100;
            m_AvgPowerUpper.MinValue = -100;
            // {0:F2} gives two decimals, so the default reads 20.00dBm.
            m_AvgPowerUpper.FormatString = "{0:F2}dBm";
            m_AvgPowerUpper.Key = "AvgPowerUpper";
            m_AvgPowerUpper.DisplayName = "Avg Upp Pwr";
            // RpgProvider and StepProvider are fixed increments of 0.01 and 0.1 here. The
            // frequency limits differ: their RpgProvider scales with a value.
            m_AvgPowerUpper.RpgProvider = new ConstantStepProvider(0.01);
            m_AvgPowerUpper.StepProvider = new ConstantStepProvider(0.1);
            // AutoSaveAndAutoRecall is set on every numeric limit and on the two Boolean settings,
            // but not on the selectors or the fail flags.
            m_AvgPowerUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            // AVERage:UPPer sits under OPOWer:LIMit next to AVERage:LOWer, AVERage:FAIL and the
            // PEAK nodes.
            SetScpiCommand(m_AvgPowerUpper, "CALCulate:" + MeasNode + ":OPOWer:LIMit:AVERage:UPPer");
            #endregion

            #region AvgPowerLower
            m_AvgPowerLower = new Keysight.SA.Data.AmplitudeParameter();
            // Lower bound defaults to 0 dBm. Its -100 to 100 range matches the upper limit's and
            // is set independently of it.
            m_AvgPowerLower.DefaultValue = 0;
            m_AvgPowerLower.MaxValue = 100;
            m_AvgPowerLower.MinValue = -100;
            m_AvgPowerLower.FormatString = "{0:F2}dBm";
            m_AvgPowerLower.Key = "AvgPowerLower";
            m_AvgPowerLower.DisplayName = "Avg Lwr Pwr";
            m_AvgPowerLower.RpgProvider = new ConstantStepProvider(0.01);
            m_AvgPowerLower.StepProvider = new ConstantStepProvider(0.1);
            m_AvgPowerLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_AvgPowerLower, "CALCulate:" + MeasNode + ":OPOWer:LIMit:AVERage:LOWer");
            #endregion

            #region AvgPowerTestUpper
            // Starts at NoTest. The key is its only other setting, so the selector has no SCPI
            // node of its own.
            m_AvgPowerTestUpper = new EnumParameter<LimitTestResult>(true);
            m_AvgPowerTestUpper.DefaultValue = LimitTestResult.NoTest;
            m_AvgPowerTestUpper.Key = "AvgPowerTestUpper";
            #endregion

            #region AvgPowerTestLower
            // Lower selector, built the same way as the upper one above.
            m_AvgPowerTestLower = new EnumParameter<LimitTestResult>(true);
            m_AvgPowerTestLower.DefaultValue = LimitTestResult.NoTest;
            m_AvgPowerTestLower.Key = "AvgPowerTestLower";
            #endregion

            #region PeakPowerUpper
            m_PeakPowerUpper = new Keysight.SA.Data.AmplitudeParameter();
            // The 23 dBm default sits 3 dB above the 20 dBm average ceiling, the same 3 dB that
            // PeakPowerRel defaults to.
            m_PeakPowerUpper.DefaultValue = 23;
            m_PeakPowerUpper.MaxValue = 100;
            m_PeakPowerUpper.MinValue = -100;
            m_PeakPowerUpper.FormatString = "{0:F2}dBm";
            m_PeakPowerUpper.Key = "PeakPowerUpper";
            m_PeakPowerUpper.DisplayName = "Peak Upp Pwr";
            m_PeakPowerUpper.RpgProvider = new ConstantStepProvider(0.01);
            m_PeakPowerUpper.StepProvider = new ConstantStepProvider(0.1);
            m_PeakPowerUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            // PEAK:UPPer sits beside PEAK:RELative:PAVerage and PEAK:FAIL under OPOWer:LIMit.
            SetScpiCommand(m_PeakPowerUpper, "CALCulate:" + MeasNode + ":OPOWer:LIMit:PEAK:UPPer");
            #endregion

            #region PeakPowerRel
            m_PeakPowerRel = new RelativeAmplitudeParameter();
            // A relative value, so the format ends in dB rather than dBm; the default reads
            // 3.00dB.
            m_PeakPowerRel.DefaultValue = 3;
            m_PeakPowerRel.MaxValue = 100;
            m_PeakPowerRel.MinValue = -100;
            m_PeakPowerRel.FormatString = "{0:F2}dB";
            m_PeakPowerRel.Key = "PeakPowerRel";
            m_PeakPowerRel.DisplayName = "Peak Rel Pwr";
            m_PeakPowerRel.RpgProvider = new ConstantStepProvider(0.01);
            m_PeakPowerRel.StepProvider = new ConstantStepProvider(0.1);
            m_PeakPowerRel.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            // Starts disabled, and this constructor does not enable it again.
            m_PeakPowerRel.Enabled = false;
            SetScpiCommand(m_PeakPowerRel, "CALCulate:" + MeasNode + ":OPOWer:LIMit:PEAK:RELative:PAVerage");
            #endregion
            
            #region PeakPowerTestUpper
            // Only an upper selector exists for peak power, matching its single absolute limit.
            m_PeakPowerTestUpper = new EnumParameter<LimitTestResult>(true);
            m_PeakPowerTestUpper.DefaultValue = LimitTestResult.NoTest;
            m_PeakPowerTestUpper.Key = "PeakPowerTestUpper";
            #endregion

            #region AvgPowerLimitFailStatus
            m_AvgPowerLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_AvgPowerLimitFailStatus.Key = "AvgPowerLimitFailStatus";
            m_AvgPowerLimitFailStatus.DefaultValue = false;
            // The flags false, true are the pair passed for every fail flag in this class, unlike
            // the true, true used for IQCompensation.
            SetScpiCommand(m_AvgPowerLimitFailStatus, "CALCulate:" + MeasNode + ":OPOWer:LIMit:AVERage:FAIL", false, true);
            #endregion

            #region PeakPowerLimitFailStatus
            // Peak power fail flag at OPOWer:LIMit:PEAK:FAIL, built like the average power flag.
            m_PeakPowerLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_PeakPowerLimitFailStatus.Key = "PeakPowerLimitFailStatus";
            m_PeakPowerLimitFailStatus.DefaultValue = false;
            SetScpiCommand(m_PeakPowerLimitFailStatus, "CALCulate:" + MeasNode + ":OPOWer:LIMit:PEAK:FAIL", false, true);
            #endregion

            #region ICFTUpper 
            m_ICFTUpper = new Keysight.SA.Data.FrequencyParameter();
            // Default +75 kHz. The lower limit mirrors it at -75 kHz, and both accept -500 to +500
            // kHz.
            m_ICFTUpper.DefaultValue = 75000;
            m_ICFTUpper.MaxValue = 500e3;
            m_ICFTUpper.MinValue = -500e3;
            m_ICFTUpper.FormatString = "{0:A5}Hz";
            m_ICFTUpper.Key = "ICFTUpper";
            m_ICFTUpper.DisplayName = "ICFT Upper";
            // The provider is given this parameter's own key. When the dictionary resolves
            // ICFTUpper to this parameter, each RpgProvider step moves by 1% of its size: 750 Hz
            // at the 75 kHz default. At a value of exactly 0, it scales by the 500 kHz maximum
            // instead, giving 5 kHz steps.
            m_ICFTUpper.RpgProvider = new RelativeStepProvider(0.01, "ICFTUpper", DataDictionary);
            // The StepProvider stays a fixed 5 kHz, whatever the current value.
            m_ICFTUpper.StepProvider = new ConstantStepProvider(5.0E3);
            m_ICFTUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_ICFTUpper, "CALCulate:" + MeasNode + ":ICFT:LIMit:UPPer");
            #endregion

            #region ICFTLower 
            // Mirror of ICFTUpper at -75 kHz, with identical range, format and step settings.
            m_ICFTLower = new Keysight.SA.Data.FrequencyParameter();
            m_ICFTLower.DefaultValue = -75000;
            m_ICFTLower.MaxValue = 500e3;
            m_ICFTLower.MinValue = -500e3;
            m_ICFTLower.FormatString = "{0:A5}Hz";
            m_ICFTLower.Key = "ICFTLower";
            m_ICFTLower.DisplayName = "ICFT Lower";
            // The knob step is relative to the size of the current value, so a positive click
            // always raises it. At -75 kHz one positive click adds 750 Hz, giving -74.25 kHz.
            m_ICFTLower.RpgProvider = new RelativeStepProvider(0.01, "ICFTLower", DataDictionary);
            // Fixed 5 kHz StepProvider, the same as the upper limit.
            m_ICFTLower.StepProvider = new ConstantStepProvider(5.0E3);
            m_ICFTLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_ICFTLower, "CALCulate:" + MeasNode + ":ICFT:LIMit:LOWer");
            #endregion

            #region ICFTTestUpper
            m_ICFTTestUpper = new EnumParameter<LimitTestResult>(true);
            m_ICFTTestUpper.DefaultValue = LimitTestResult.NoTest;
            m_ICFTTestUpper.Key = "ICFTTestUpper";
            #endregion

            #region ICFTTestLower 
            m_ICFTTestLower = new EnumParameter<LimitTestResult>(true);
            m_ICFTTestLower.DefaultValue = LimitTestResult.NoTest;
            m_ICFTTestLower.Key = "ICFTTestLower";
            #endregion

            #region ICFTLimitFailStatus
            m_ICFTLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_ICFTLimitFailStatus.Key = "ICFTLimitFailStatus";
            m_ICFTLimitFailStatus.DefaultValue = false;
            // Single ICFT fail flag, at ICFT:LIMit:FAIL.
            SetScpiCommand(m_ICFTLimitFailStatus, "CALCulate:" + MeasNode + ":ICFT:LIMit:FAIL", false, true);
            #endregion

            #region DF1AvgUpper
            m_DF1AvgUpper = new Keysight.SA.Data.FrequencyParameter();
            // Default 175 kHz with a ±600 kHz range. The lower limit defaults to 140 kHz, so both
            // defaults are positive and the window is 35 kHz wide.
            m_DF1AvgUpper.DefaultValue = 175000;
            m_DF1AvgUpper.MaxValue = 600e3;
            m_DF1AvgUpper.MinValue = -600e3;
            m_DF1AvgUpper.FormatString = "{0:A5}Hz";
            m_DF1AvgUpper.Key = "DF1AvgUpper";
            m_DF1AvgUpper.DisplayName = "∆f1 Avg Upper";
            // At a value of 0, this RpgProvider falls back to the 600 kHz maximum, so one step is
            // 6 kHz. At the 175 kHz default, one step is 1.75 kHz.
            m_DF1AvgUpper.RpgProvider = new RelativeStepProvider(0.01, "DF1AvgUpper", DataDictionary);
            m_DF1AvgUpper.StepProvider = new ConstantStepProvider(5.0E3);
            m_DF1AvgUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_DF1AvgUpper, "CALCulate:" + MeasNode + ":MCHar:LIMit:DF1:AVERage:UPPer");
            #endregion

            #region DF1AvgLower
            m_DF1AvgLower = new Keysight.SA.Data.FrequencyParameter();
            // Positive default. Unlike the symmetric windows elsewhere, both ∆f1 bounds start
            // above zero.
            m_DF1AvgLower.DefaultValue = 140000;
            m_DF1AvgLower.MaxValue = 600e3;
            m_DF1AvgLower.MinValue = -600e3;
            m_DF1AvgLower.FormatString = "{0:A5}Hz";
            m_DF1AvgLower.Key = "DF1AvgLower";
            m_DF1AvgLower.DisplayName = "∆f1 Avg Lower";
            // Like the upper limit, the provider references this parameter's own key, so at the
            // 140 kHz default one RpgProvider step is 1.4 kHz.
            m_DF1AvgLower.RpgProvider = new RelativeStepProvider(0.01, "DF1AvgLower", DataDictionary);
            m_DF1AvgLower.StepProvider = new ConstantStepProvider(5.0E3);
            m_DF1AvgLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_DF1AvgLower, "CALCulate:" + MeasNode + ":MCHar:LIMit:DF1:AVERage:LOWer");
            #endregion

            #region DF1AvgTestUpper
            m_DF1AvgTestUpper = new EnumParameter<LimitTestResult>(true);
            m_DF1AvgTestUpper.DefaultValue = LimitTestResult.NoTest;
            m_DF1AvgTestUpper.Key = "DF1AvgTestUpper";
            #endregion

            #region DF1AvgTestLower
            m_DF1AvgTestLower = new EnumParameter<LimitTestResult>(true);
            m_DF1AvgTestLower.DefaultValue = LimitTestResult.NoTest;
            m_DF1AvgTestLower.Key = "DF1AvgTestLower";
            #endregion

            #region DF2MaxLower
            m_DF2MaxLower = new Keysight.SA.Data.FrequencyParameter();
            // 115 kHz minimum for ∆f2 max. No upper limit or upper selector exists for it.
            m_DF2MaxLower.DefaultValue = 115000;
            m_DF2MaxLower.MaxValue = 500e3;
            m_DF2MaxLower.MinValue = -500e3;
            m_DF2MaxLower.FormatString = "{0:A5}Hz";
            m_DF2MaxLower.Key = "DF2MaxLower";
            m_DF2MaxLower.DisplayName = "∆f2 Max Lower";
            // At the 115 kHz default, one RpgProvider step is 1.15 kHz; at 0 it is 5 kHz, from the
            // 500 kHz maximum.
            m_DF2MaxLower.RpgProvider = new RelativeStepProvider(0.01, "DF2MaxLower", DataDictionary);
            m_DF2MaxLower.StepProvider = new ConstantStepProvider(5.0E3);
            m_DF2MaxLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_DF2MaxLower, "CALCulate:" + MeasNode + ":MCHar:LIMit:DF2:MAX:LOWer");
            #endregion

            #region DF2MaxTestLower
            // Only a lower selector for ∆f2 max, matching its single limit.
            m_DF2MaxTestLower = new EnumParameter<LimitTestResult>(true);
            m_DF2MaxTestLower.DefaultValue = LimitTestResult.NoTest;
            m_DF2MaxTestLower.Key = "DF2MaxTestLower";
            #endregion

            #region DF2DF1RatioLower
            m_DF2DF1RatioLower = new Keysight.SA.Data.DoubleParameter();
            // Default 0.8 in a 0 to 1 range. F2 displays it as 0.80, with no unit.
            m_DF2DF1RatioLower.DefaultValue = 0.8;
            m_DF2DF1RatioLower.MaxValue = 1;
            m_DF2DF1RatioLower.MinValue = 0.0;
            m_DF2DF1RatioLower.FormatString = "{0:F2}";
            m_DF2DF1RatioLower.Key = "DF2DF1RatioLower";
            m_DF2DF1RatioLower.DisplayName = "∆f2 Avg/∆f1 Avg";
            // Fixed steps of 0.01 and 0.1, since this is a plain ratio rather than a frequency.
            m_DF2DF1RatioLower.RpgProvider = new ConstantStepProvider(0.01);
            m_DF2DF1RatioLower.StepProvider = new ConstantStepProvider(0.1);
            m_DF2DF1RatioLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_DF2DF1RatioLower, "CALCulate:" + MeasNode + ":MCHar:LIMit:RATio:LOWer");
            #endregion

            #region DF2DF1RatioTestLower
            // Lower selector for the ratio, the ratio's only selector.
            m_DF2DF1RatioTestLower = new EnumParameter<LimitTestResult>(true);
            m_DF2DF1RatioTestLower.DefaultValue = LimitTestResult.NoTest;
            m_DF2DF1RatioTestLower.Key = "DF2DF1RatioTestLower";
            #endregion
            
            #region ModCharLimitFailStatus
            // Group flag for MCHar, registered with the same false, true flags as the narrower
            // MCHar fail flags that follow.
            m_ModCharLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_ModCharLimitFailStatus.Key = "ModCharLimitFailStatus";
            m_ModCharLimitFailStatus.DefaultValue = false;
            SetScpiCommand(m_ModCharLimitFailStatus, "CALCulate:" + MeasNode + ":MCHar:LIMit:FAIL", false, true);
            #endregion

            #region DF1AvgLimitFailStatus
            m_DF1AvgLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_DF1AvgLimitFailStatus.Key = "DF1AvgLimitFailStatus";
            m_DF1AvgLimitFailStatus.DefaultValue = false;
            SetScpiCommand(m_DF1AvgLimitFailStatus, "CALCulate:" + MeasNode + ":MCHar:LIMit:DF1:AVERage:FAIL", false, true);
            #endregion

            #region DF2MaxLimitFailStatus
            m_DF2MaxLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_DF2MaxLimitFailStatus.Key = "DF2MaxLimitFailStatus";
            m_DF2MaxLimitFailStatus.DefaultValue = false;
            SetScpiCommand(m_DF2MaxLimitFailStatus, "CALCulate:" + MeasNode + ":MCHar:LIMit:DF2:MAX:FAIL", false, true);
            #endregion

            #region DF2DF1RatioLimitFailStatus
            m_DF2DF1RatioLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_DF2DF1RatioLimitFailStatus.Key = "DF2DF1RatioLimitFailStatus";
            m_DF2DF1RatioLimitFailStatus.DefaultValue = false;
            SetScpiCommand(m_DF2DF1RatioLimitFailStatus, "CALCulate:" + MeasNode + ":MCHar:LIMit:RATio:FAIL", false, true);
            #endregion

            #region DH1DriftUpper
            m_DH1DriftUpper = new Keysight.SA.Data.FrequencyParameter();
            // 25 kHz for DH1. DH3 and DH5 use 40 kHz and LE uses 50 kHz, each with a mirrored
            // negative lower default.
            m_DH1DriftUpper.DefaultValue = 25000;
            m_DH1DriftUpper.MaxValue = 500e3;
            m_DH1DriftUpper.MinValue = -500e3;
            m_DH1DriftUpper.FormatString = "{0:A5}Hz";
            m_DH1DriftUpper.Key = "DH1DriftUpper";
            // This display name is shared by all four drift upper limits. Only the Key and the
            // SCPI path tell them apart.
            m_DH1DriftUpper.DisplayName = "Freq Drift Upper";
            m_DH1DriftUpper.RpgProvider = new RelativeStepProvider(0.01, "DH1DriftUpper", DataDictionary);
            m_DH1DriftUpper.StepProvider = new ConstantStepProvider(5.0E3);
            m_DH1DriftUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            // DH1 segment. The DH3, DH5 and LREFerence paths follow the same DRIFt:UPPer and
            // DRIFt:LOWer pattern.
            SetScpiCommand(m_DH1DriftUpper, "CALCulate:" + MeasNode + ":CFDRift:LIMit:DH1:DRIFt:UPPer");
            #endregion

            #region DH1DriftLower
            m_DH1DriftLower = new Keysight.SA.Data.FrequencyParameter();
            m_DH1DriftLower = new Keysight.SA.Data.FrequencyParameter();
            m_DH1DriftLower.DefaultValue = -25000;
            m_DH1DriftLower.MaxValue = 500e3;
            m_DH1DriftLower.MinValue = -500e3;
            m_DH1DriftLower.FormatString = "{0:A5}Hz";
            m_DH1DriftLower.Key = "DH1DriftLower";
            m_DH1DriftLower.DisplayName = "Freq Drift Lower";
            // The reference key is DH1DriftLower, so the step scales with this lower limit's own
            // size. That is 250 Hz at -25 kHz, and a positive step raises the value towards zero,
            // to -24.75 kHz.
            m_DH1DriftLower.RpgProvider = new RelativeStepProvider(0.01, "DH1DriftLower", DataDictionary);
            m_DH1DriftLower.StepProvider = new ConstantStepProvider(5.0E3);
            m_DH1DriftLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_DH1DriftLower, "CALCulate:" + MeasNode + ":CFDRift:LIMit:DH1:DRIFt:LOWer");

            #endregion

            #region DriftTestUpper
            // One upper and one lower drift selector serve all four packet types. There are no
            // per-packet selectors.
            m_DriftTestUpper = new EnumParameter<LimitTestResult>(true);
            m_DriftTestUpper.DefaultValue = LimitTestResult.NoTest;
            m_DriftTestUpper.Key = "DriftTestUpper";
            #endregion

            #region DriftTestLower
            m_DriftTestLower = new EnumParameter<LimitTestResult>(true);
            m_DriftTestLower.DefaultValue = LimitTestResult.NoTest;
            m_DriftTestLower.Key = "DriftTestLower";
            #endregion

            #region DH1DriftRateUpper
            m_DH1DriftRateUpper = new Keysight.SA.Data.FrequencyParameter();
            // All four drift rate windows default to ±20 kHz.
            m_DH1DriftRateUpper.DefaultValue = 20000;
            m_DH1DriftRateUpper.MaxValue = 500e3;
            m_DH1DriftRateUpper.MinValue = -500e3;
            m_DH1DriftRateUpper.FormatString = "{0:A5}Hz";
            m_DH1DriftRateUpper.Key = "DH1DriftRateUpper";
            // Max Drift Upper is shared by all four rate upper limits. The Key and the RATE path
            // segment distinguish them.
            m_DH1DriftRateUpper.DisplayName = "Max Drift Upper";
            m_DH1DriftRateUpper.RpgProvider = new RelativeStepProvider(0.01, "DH1DriftRateUpper", DataDictionary);
            m_DH1DriftRateUpper.StepProvider = new ConstantStepProvider(5.0E3);
            m_DH1DriftRateUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_DH1DriftRateUpper, "CALCulate:" + MeasNode + ":CFDRift:LIMit:DH1:RATE:UPPer");
            #endregion

            #region DH1DriftRateLower
            m_DH1DriftRateLower = new Keysight.SA.Data.FrequencyParameter();
            m_DH1DriftRateLower.DefaultValue = -20000;
            m_DH1DriftRateLower.MaxValue = 500e3;
            m_DH1DriftRateLower.MinValue = -500e3;
            m_DH1DriftRateLower.FormatString = "{0:A5}Hz";
            m_DH1DriftRateLower.Key = "DH1DriftRateLower";
            m_DH1DriftRateLower.DisplayName = "Max Drift Lower";
            m_DH1DriftRateLower.RpgProvider = new RelativeStepProvider(0.01, "DH1DriftRateLower", DataDictionary);
            m_DH1DriftRateLower.StepProvider = new ConstantStepProvider(5.0E3);
            m_DH1DriftRateLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_DH1DriftRateLower, "CALCulate:" + MeasNode + ":CFDRift:LIMit:DH1:RATE:LOWer");
            #endregion

            #region DriftRateTestUpper
            m_DriftRateTestUpper = new EnumParameter<LimitTestResult>(true);
            m_DriftRateTestUpper.DefaultValue = LimitTestResult.NoTest;
            m_DriftRateTestUpper.Key = "DriftRateTestUpper";
            #endregion

            #region DriftRateTestLower
            m_DriftRateTestLower = new EnumParameter<LimitTestResult>(true);
            m_DriftRateTestLower.DefaultValue = LimitTestResult.NoTest;
            m_DriftRateTestLower.Key = "DriftRateTestLower";
            #endregion

            #region DH3DriftUpper
            m_DH3DriftUpper = new Keysight.SA.Data.FrequencyParameter();
            // DH3 uses a 40 kHz window, wider than DH1's 25 kHz.
            m_DH3DriftUpper.DefaultValue = 40000;
            m_DH3DriftUpper.MaxValue = 500e3;
            m_DH3DriftUpper.MinValue = -500e3;
            m_DH3DriftUpper.FormatString = "{0:A5}Hz";
            m_DH3DriftUpper.Key = "DH3DriftUpper";
            m_DH3DriftUpper.DisplayName = "Freq Drift Upper";
            m_DH3DriftUpper.RpgProvider = new RelativeStepProvider(0.01, "DH3DriftUpper", DataDictionary);
            m_DH3DriftUpper.StepProvider = new ConstantStepProvider(5.0E3);
            m_DH3DriftUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_DH3DriftUpper, "CALCulate:" + MeasNode + ":CFDRift:LIMit:DH3:DRIFt:UPPer");
            #endregion

            #region DH3DriftLower
            m_DH3DriftLower = new Keysight.SA.Data.FrequencyParameter();
            m_DH3DriftLower = new Keysight.SA.Data.FrequencyParameter();
            // -40 kHz default. A positive RpgProvider step adds 400 Hz, giving -39.6 kHz.
            m_DH3DriftLower.DefaultValue = -40000;
            m_DH3DriftLower.MaxValue = 500e3;
            m_DH3DriftLower.MinValue = -500e3;
            m_DH3DriftLower.FormatString = "{0:A5}Hz";
            m_DH3DriftLower.Key = "DH3DriftLower";
            m_DH3DriftLower.DisplayName = "Freq Drift Lower";
            m_DH3DriftLower.RpgProvider = new RelativeStepProvider(0.01, "DH3DriftLower", DataDictionary);
            m_DH3DriftLower.StepProvider = new ConstantStepProvider(5.0E3);
            m_DH3DriftLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_DH3DriftLower, "CALCulate:" + MeasNode + ":CFDRift:LIMit:DH3:DRIFt:LOWer");

            #endregion

            #region DH3DriftRateUpper
            m_DH3DriftRateUpper = new Keysight.SA.Data.FrequencyParameter();
            m_DH3DriftRateUpper.DefaultValue = 20000;
            m_DH3DriftRateUpper.MaxValue = 500e3;
            m_DH3DriftRateUpper.MinValue = -500e3;
            m_DH3DriftRateUpper.FormatString = "{0:A5}Hz";
            m_DH3DriftRateUpper.Key = "DH3DriftRateUpper";
            m_DH3DriftRateUpper.DisplayName = "Max Drift Upper";
            m_DH3DriftRateUpper.RpgProvider = new RelativeStepProvider(0.01, "DH3DriftRateUpper", DataDictionary);
            m_DH3DriftRateUpper.StepProvider = new ConstantStepProvider(5.0E3);
            m_DH3DriftRateUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_DH3DriftRateUpper, "CALCulate:" + MeasNode + ":CFDRift:LIMit:DH3:RATE:UPPer");
            #endregion

            #region DH3DriftRateLower
            m_DH3DriftRateLower = new Keysight.SA.Data.FrequencyParameter();
            m_DH3DriftRateLower.DefaultValue = -20000;
            m_DH3DriftRateLower.MaxValue = 500e3;
            m_DH3DriftRateLower.MinValue = -500e3;
            m_DH3DriftRateLower.FormatString = "{0:A5}Hz";
            m_DH3DriftRateLower.Key = "DH3DriftRateLower";
            m_DH3DriftRateLower.DisplayName = "Max Drift Lower";
            m_DH3DriftRateLower.RpgProvider = new RelativeStepProvider(0.01, "DH3DriftRateLower", DataDictionary);
            m_DH3DriftRateLower.StepProvider = new ConstantStepProvider(5.0E3);
            m_DH3DriftRateLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_DH3DriftRateLower, "CALCulate:" + MeasNode + ":CFDRift:LIMit:DH3:RATE:LOWer");
            #endregion

            #region DH5DriftUpper
            // DH5 matches DH3 at ±40 kHz, with the same step settings.
            m_DH5DriftUpper = new Keysight.SA.Data.FrequencyParameter();
            m_DH5DriftUpper.DefaultValue = 40000;
            m_DH5DriftUpper.MaxValue = 500e3;
            m_DH5DriftUpper.MinValue = -500e3;
            m_DH5DriftUpper.FormatString = "{0:A5}Hz";
            m_DH5DriftUpper.Key = "DH5DriftUpper";
            m_DH5DriftUpper.DisplayName = "Freq Drift Upper";
            m_DH5DriftUpper.RpgProvider = new RelativeStepProvider(0.01, "DH5DriftUpper", DataDictionary);
            m_DH5DriftUpper.StepProvider = new ConstantStepProvider(5.0E3);
            m_DH5DriftUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_DH5DriftUpper, "CALCulate:" + MeasNode + ":CFDRift:LIMit:DH5:DRIFt:UPPer");
            #endregion

            #region DH5DriftLower
            m_DH5DriftLower = new Keysight.SA.Data.FrequencyParameter();
            m_DH5DriftLower = new Keysight.SA.Data.FrequencyParameter();
            m_DH5DriftLower.DefaultValue = -40000;
            m_DH5DriftLower.MaxValue = 500e3;
            m_DH5DriftLower.MinValue = -500e3;
            m_DH5DriftLower.FormatString = "{0:A5}Hz";
            m_DH5DriftLower.Key = "DH5DriftLower";
            m_DH5DriftLower.DisplayName = "Freq Drift Lower";
            m_DH5DriftLower.RpgProvider = new RelativeStepProvider(0.01, "DH5DriftLower", DataDictionary);
            m_DH5DriftLower.StepProvider = new ConstantStepProvider(5.0E3);
            m_DH5DriftLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_DH5DriftLower, "CALCulate:" + MeasNode + ":CFDRift:LIMit:DH5:DRIFt:LOWer");

            #endregion

            #region DH5DriftRateUpper
            m_DH5DriftRateUpper = new Keysight.SA.Data.FrequencyParameter();
            m_DH5DriftRateUpper.DefaultValue = 20000;
            m_DH5DriftRateUpper.MaxValue = 500e3;
            m_DH5DriftRateUpper.MinValue = -500e3;
            m_DH5DriftRateUpper.FormatString = "{0:A5}Hz";
            m_DH5DriftRateUpper.Key = "DH5DriftRateUpper";
            m_DH5DriftRateUpper.DisplayName = "Max Drift Upper";
            m_DH5DriftRateUpper.RpgProvider = new RelativeStepProvider(0.01, "DH5DriftRateUpper", DataDictionary);
            m_DH5DriftRateUpper.StepProvider = new ConstantStepProvider(5.0E3);
            m_DH5DriftRateUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_DH5DriftRateUpper, "CALCulate:" + MeasNode + ":CFDRift:LIMit:DH5:RATE:UPPer");
            #endregion

            #region DH5DriftRateLower
            m_DH5DriftRateLower = new Keysight.SA.Data.FrequencyParameter();
            m_DH5DriftRateLower.DefaultValue = -20000;
            m_DH5DriftRateLower.MaxValue = 500e3;
            m_DH5DriftRateLower.MinValue = -500e3;
            m_DH5DriftRateLower.FormatString = "{0:A5}Hz";
            m_DH5DriftRateLower.Key = "DH5DriftRateLower";
            m_DH5DriftRateLower.DisplayName = "Max Drift Lower";
            m_DH5DriftRateLower.RpgProvider = new RelativeStepProvider(0.01, "DH5DriftRateLower", DataDictionary);
            m_DH5DriftRateLower.StepProvider = new ConstantStepProvider(5.0E3);
            m_DH5DriftRateLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_DH5DriftRateLower, "CALCulate:" + MeasNode + ":CFDRift:LIMit:DH5:RATE:LOWer");
            #endregion

            #region LEDriftUpper
            m_LEDriftUpper = new Keysight.SA.Data.FrequencyParameter();
            // LE has the widest drift window at ±50 kHz, and its SCPI segment is LREFerence rather
            // than LE.
            m_LEDriftUpper.DefaultValue = 50000;
            m_LEDriftUpper.MaxValue = 500e3;
            m_LEDriftUpper.MinValue = -500e3;
            m_LEDriftUpper.FormatString = "{0:A5}Hz";
            m_LEDriftUpper.Key = "LEDriftUpper";
            m_LEDriftUpper.DisplayName = "Freq Drift Upper";
            m_LEDriftUpper.RpgProvider = new RelativeStepProvider(0.01, "LEDriftUpper", DataDictionary);
            m_LEDriftUpper.StepProvider = new ConstantStepProvider(5.0E3);
            m_LEDriftUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_LEDriftUpper, "CALCulate:" + MeasNode + ":CFDRift:LIMit:LREFerence:DRIFt:UPPer");
            #endregion

            #region LEDriftLower
            m_LEDriftLower = new Keysight.SA.Data.FrequencyParameter();
            m_LEDriftLower = new Keysight.SA.Data.FrequencyParameter();
            // -50 kHz default. One positive RpgProvider step gives -49.5 kHz.
            m_LEDriftLower.DefaultValue = -50000;
            m_LEDriftLower.MaxValue = 500e3;
            m_LEDriftLower.MinValue = -500e3;
            m_LEDriftLower.FormatString = "{0:A5}Hz";
            m_LEDriftLower.Key = "LEDriftLower";
            m_LEDriftLower.DisplayName = "Freq Drift Lower";
            m_LEDriftLower.RpgProvider = new RelativeStepProvider(0.01, "LEDriftLower", DataDictionary);
            m_LEDriftLower.StepProvider = new ConstantStepProvider(5.0E3);
            m_LEDriftLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_LEDriftLower, "CALCulate:" + MeasNode + ":CFDRift:LIMit:LREFerence:DRIFt:LOWer");

            #endregion

            #region LEDriftRateUpper
            m_LEDriftRateUpper = new Keysight.SA.Data.FrequencyParameter();
            // Same ±20 kHz rate window as the three DH types.
            m_LEDriftRateUpper.DefaultValue = 20000;
            m_LEDriftRateUpper.MaxValue = 500e3;
            m_LEDriftRateUpper.MinValue = -500e3;
            m_LEDriftRateUpper.FormatString = "{0:A5}Hz";
            m_LEDriftRateUpper.Key = "LEDriftRateUpper";
            m_LEDriftRateUpper.DisplayName = "Max Drift Upper";
            m_LEDriftRateUpper.RpgProvider = new RelativeStepProvider(0.01, "LEDriftRateUpper", DataDictionary);
            m_LEDriftRateUpper.StepProvider = new ConstantStepProvider(5.0E3);
            m_LEDriftRateUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_LEDriftRateUpper, "CALCulate:" + MeasNode + ":CFDRift:LIMit:LREFerence:RATE:UPPer");
            #endregion

            #region LEDriftRateLower
            m_LEDriftRateLower = new Keysight.SA.Data.FrequencyParameter();
            // -20 kHz rate floor. At that value, one RpgProvider step is 200 Hz.
            m_LEDriftRateLower.DefaultValue = -20000;
            m_LEDriftRateLower.MaxValue = 500e3;
            m_LEDriftRateLower.MinValue = -500e3;
            m_LEDriftRateLower.FormatString = "{0:A5}Hz";
            m_LEDriftRateLower.Key = "LEDriftRateLower";
            m_LEDriftRateLower.DisplayName = "Max Drift Lower";
            m_LEDriftRateLower.RpgProvider = new RelativeStepProvider(0.01, "LEDriftRateLower", DataDictionary);
            m_LEDriftRateLower.StepProvider = new ConstantStepProvider(5.0E3);
            m_LEDriftRateLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_LEDriftRateLower, "CALCulate:" + MeasNode + ":CFDRift:LIMit:LREFerence:RATE:LOWer");
            #endregion

            #region CarrierDriftLimitFailStatus
            m_CarrierDriftLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_CarrierDriftLimitFailStatus.Key = "CarrierDriftLimitFailStatus";
            m_CarrierDriftLimitFailStatus.DefaultValue = false;
            // Group CFDRift fail flag, sitting beside DRIFt:FAIL and RATE:FAIL.
            SetScpiCommand(m_CarrierDriftLimitFailStatus, "CALCulate:" + MeasNode + ":CFDRift:LIMit:FAIL", false, true);
            #endregion

            #region FreqDriftLimitFailStatus
            m_FreqDriftLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_FreqDriftLimitFailStatus.Key = "FreqDriftLimitFailStatus";
            m_FreqDriftLimitFailStatus.DefaultValue = false;
            SetScpiCommand(m_FreqDriftLimitFailStatus, "CALCulate:" + MeasNode + ":CFDRift:LIMit:DRIFt:FAIL", false, true);
            #endregion

            #region DriftRateLimitFailStatus
            m_DriftRateLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_DriftRateLimitFailStatus.Key = "DriftRateLimitFailStatus";
            m_DriftRateLimitFailStatus.DefaultValue = false;
            SetScpiCommand(m_DriftRateLimitFailStatus, "CALCulate:" + MeasNode + ":CFDRift:LIMit:RATE:FAIL", false, true);
            #endregion
            
            #region RelPowerUpper
            m_RelPowerUpper = new RelativeAmplitudeParameter();
            // +1 dB ceiling with a -4 dB floor, so the default window is asymmetric around zero.
            m_RelPowerUpper.DefaultValue = 1;
            m_RelPowerUpper.MaxValue = 100;
            m_RelPowerUpper.MinValue = -100;
            m_RelPowerUpper.FormatString = "{0:F2}dB";
            m_RelPowerUpper.Key = "RelPowerUpper";
            m_RelPowerUpper.DisplayName = "Rel Power Upper";
            m_RelPowerUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            m_RelPowerUpper.RpgProvider = new ConstantStepProvider(0.01);
            m_RelPowerUpper.StepProvider = new ConstantStepProvider(0.1);
            SetScpiCommand(m_RelPowerUpper, "CALCulate:" + MeasNode + ":RPOWer:LIMit:UPPer");
            #endregion

            #region RelPowerLower
            m_RelPowerLower = new RelativeAmplitudeParameter();
            m_RelPowerLower.DefaultValue = -4;
            m_RelPowerLower.MaxValue = 100;
            m_RelPowerLower.MinValue = -100;
            m_RelPowerLower.FormatString = "{0:F2}dB";
            m_RelPowerLower.Key = "RelPowerLower";
            m_RelPowerLower.DisplayName = "Rel Power Lower";
            m_RelPowerLower.RpgProvider = new ConstantStepProvider(0.01);
            m_RelPowerLower.StepProvider = new ConstantStepProvider(0.1);
            m_RelPowerLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_RelPowerLower, "CALCulate:" + MeasNode + ":RPOWer:LIMit:LOWer");
            #endregion

            #region RelPowerTestUpper
            // Upper and lower selectors for the relative power window.
            m_RelPowerTestUpper = new EnumParameter<LimitTestResult>(true);
            m_RelPowerTestUpper.DefaultValue = LimitTestResult.NoTest;
            m_RelPowerTestUpper.Key = "RelPowerTestUpper";
            #endregion

            #region RelPowerTestLower
            m_RelPowerTestLower = new EnumParameter<LimitTestResult>(true);
            m_RelPowerTestLower.DefaultValue = LimitTestResult.NoTest;
            m_RelPowerTestLower.Key = "RelPowerTestLower";
            #endregion

            #region RelPowerLimitFailStatus
            m_RelPowerLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_RelPowerLimitFailStatus.Key = "RelPowerLimitFailStatus";
            m_RelPowerLimitFailStatus.DefaultValue = false;
            SetScpiCommand(m_RelPowerLimitFailStatus, "CALCulate:" + MeasNode + ":RPOWer:LIMit:FAIL", false, true);
            #endregion

            #region FreqOffsetWIUpper
            m_FreqOffsetWIUpper = new Keysight.SA.Data.FrequencyParameter();
            // Initial frequency error window of ±75 kHz, on FERRor:INITial.
            m_FreqOffsetWIUpper.DefaultValue = 75000;
            m_FreqOffsetWIUpper.MaxValue = 500e3;
            m_FreqOffsetWIUpper.MinValue = -500e3;
            m_FreqOffsetWIUpper.FormatString = "{0:A5}Hz";
            m_FreqOffsetWIUpper.Key = "FreqOffsetWIUpper";
            m_FreqOffsetWIUpper.DisplayName = "Initial Freq Upper";
            m_FreqOffsetWIUpper.RpgProvider = new RelativeStepProvider(0.01, "FreqOffsetWIUpper", DataDictionary);
            m_FreqOffsetWIUpper.StepProvider = new ConstantStepProvider(5.0E3);
            m_FreqOffsetWIUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_FreqOffsetWIUpper, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:FERRor:INITial:UPPer"); 
            #endregion

            #region FreqOffsetWILower
            m_FreqOffsetWILower = new Keysight.SA.Data.FrequencyParameter();
            m_FreqOffsetWILower.DefaultValue = -75000;
            m_FreqOffsetWILower.MaxValue = 500e3;
            m_FreqOffsetWILower.MinValue = -500e3;
            m_FreqOffsetWILower.FormatString = "{0:A5}Hz";
            m_FreqOffsetWILower.Key = "FreqOffsetWILower";
            m_FreqOffsetWILower.DisplayName = "Initial Freq Lower";
            m_FreqOffsetWILower.RpgProvider = new RelativeStepProvider(0.01, "FreqOffsetWILower", DataDictionary);
            m_FreqOffsetWILower.StepProvider = new ConstantStepProvider(5.0E3);
            m_FreqOffsetWILower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_FreqOffsetWILower, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:FERRor:INITial:LOWer");
            #endregion

            #region FreqOffsetWITestUpper
            // Selectors for the initial frequency error window.
            m_FreqOffsetWITestUpper = new EnumParameter<LimitTestResult>(true);
            m_FreqOffsetWITestUpper.DefaultValue = LimitTestResult.NoTest;
            m_FreqOffsetWITestUpper.Key = "FreqOffsetWITestUpper";
            #endregion

            #region FreqOffsetWITestLower
            m_FreqOffsetWITestLower = new EnumParameter<LimitTestResult>(true);
            m_FreqOffsetWITestLower.DefaultValue = LimitTestResult.NoTest;
            m_FreqOffsetWITestLower.Key = "FreqOffsetWITestLower";
            #endregion

            #region FreqOffsetWOUpper
            m_FreqOffsetWOUpper = new Keysight.SA.Data.FrequencyParameter();
            // The block frequency error window is much narrower, ±10 kHz, on FERRor:BLOCk. At 10
            // kHz, one RpgProvider step is only 100 Hz.
            m_FreqOffsetWOUpper.DefaultValue = 10000;
            m_FreqOffsetWOUpper.MaxValue = 500e3;
            m_FreqOffsetWOUpper.MinValue = -500e3;
            m_FreqOffsetWOUpper.FormatString = "{0:A5}Hz";
            m_FreqOffsetWOUpper.Key = "FreqOffsetWOUpper";
            m_FreqOffsetWOUpper.DisplayName = "Block Freq Upper";
            m_FreqOffsetWOUpper.RpgProvider = new RelativeStepProvider(0.01, "FreqOffsetWOUpper", DataDictionary);
            m_FreqOffsetWOUpper.StepProvider = new ConstantStepProvider(5.0E3);
            m_FreqOffsetWOUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_FreqOffsetWOUpper, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:FERRor:BLOCk:UPPer");
            #endregion

            #region FreqOffsetWOLower
            m_FreqOffsetWOLower = new Keysight.SA.Data.FrequencyParameter();
            m_FreqOffsetWOLower.DefaultValue = -10000;
            m_FreqOffsetWOLower.MaxValue = 500e3;
            m_FreqOffsetWOLower.MinValue = -500e3;
            m_FreqOffsetWOLower.FormatString = "{0:A5}Hz";
            m_FreqOffsetWOLower.Key = "FreqOffsetWOLower";
            m_FreqOffsetWOLower.DisplayName = "Block Freq Lower";
            m_FreqOffsetWOLower.RpgProvider = new RelativeStepProvider(0.01, "FreqOffsetWOLower", DataDictionary);
            m_FreqOffsetWOLower.StepProvider = new ConstantStepProvider(5.0E3);
            m_FreqOffsetWOLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_FreqOffsetWOLower, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:FERRor:BLOCk:LOWer");
            #endregion

            #region FreqOffsetWOTestUpper
            // Selectors for the block frequency error window.
            m_FreqOffsetWOTestUpper = new EnumParameter<LimitTestResult>(true);
            m_FreqOffsetWOTestUpper.DefaultValue = LimitTestResult.NoTest;
            m_FreqOffsetWOTestUpper.Key = "FreqOffsetWOTestUpper";
            #endregion

            #region FreqOffsetWOTestLower
            m_FreqOffsetWOTestLower = new EnumParameter<LimitTestResult>(true);
            m_FreqOffsetWOTestLower.DefaultValue = LimitTestResult.NoTest;
            m_FreqOffsetWOTestLower.Key = "FreqOffsetWOTestLower";
            #endregion

            #region TotalFreqOffsetUpper
            m_TotalFreqOffsetUpper = new Keysight.SA.Data.FrequencyParameter();
            // Total frequency error of ±75 kHz on FERRor:TOTal, with the same 1% RpgProvider and 5
            // kHz StepProvider as the other frequency limits.
            m_TotalFreqOffsetUpper.DefaultValue = 75000;
            m_TotalFreqOffsetUpper.MaxValue = 500e3;
            m_TotalFreqOffsetUpper.MinValue = -500e3;
            m_TotalFreqOffsetUpper.FormatString = "{0:A5}Hz";
            m_TotalFreqOffsetUpper.Key = "TotalFreqOffsetUpper";
            m_TotalFreqOffsetUpper.DisplayName = "Total Freq Upper";
            m_TotalFreqOffsetUpper.RpgProvider = new RelativeStepProvider(0.01, "TotalFreqOffsetUpper", DataDictionary);
            m_TotalFreqOffsetUpper.StepProvider = new ConstantStepProvider(5.0E3);
            m_TotalFreqOffsetUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_TotalFreqOffsetUpper, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:FERRor:TOTal:UPPer"); 
            #endregion

            #region TotalFreqOffsetLower
            m_TotalFreqOffsetLower = new Keysight.SA.Data.FrequencyParameter();
            m_TotalFreqOffsetLower.DefaultValue = -75000;
            m_TotalFreqOffsetLower.MaxValue = 500e3;
            m_TotalFreqOffsetLower.MinValue = -500e3;
            m_TotalFreqOffsetLower.FormatString = "{0:A5}Hz";
            m_TotalFreqOffsetLower.Key = "TotalFreqOffsetLower";
            m_TotalFreqOffsetLower.DisplayName = "Total Freq Lower";
            m_TotalFreqOffsetLower.RpgProvider = new RelativeStepProvider(0.01, "TotalFreqOffsetLower", DataDictionary);
            m_TotalFreqOffsetLower.StepProvider = new ConstantStepProvider(5.0E3);
            m_TotalFreqOffsetLower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_TotalFreqOffsetLower, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:FERRor:TOTal:LOWer");
            #endregion

            #region TotalFreqOffsetTestUpper
            m_TotalFreqOffsetTestUpper = new EnumParameter<LimitTestResult>(true);
            m_TotalFreqOffsetTestUpper.DefaultValue = LimitTestResult.NoTest;
            m_TotalFreqOffsetTestUpper.Key = "TotalFreqOffsetTestUpper";
            #endregion

            #region TotalFreqOffsetTestLower
            m_TotalFreqOffsetTestLower = new EnumParameter<LimitTestResult>(true);
            m_TotalFreqOffsetTestLower.DefaultValue = LimitTestResult.NoTest;
            m_TotalFreqOffsetTestLower.Key = "TotalFreqOffsetTestLower";
            #endregion

            #region RmsDevmTest
            // One RMS DEVM selector serves both the DQPSK and the D8PSK ceiling.
            m_RmsDevmTest = new EnumParameter<LimitTestResult>(true);
            m_RmsDevmTest.DefaultValue = LimitTestResult.NoTest;
            m_RmsDevmTest.Key = "RmsDevmTest";
            #endregion

            #region RmsDevmDQPSKUpper
            m_RmsDevmDQPSKUpper = new Keysight.SA.Data.DoubleParameter();
            // 20 percent default in a 0 to 100 range. F2 plus the % suffix displays two decimals
            // followed by a percent sign.
            m_RmsDevmDQPSKUpper.DefaultValue = 20;
            m_RmsDevmDQPSKUpper.MaxValue = 100;
            m_RmsDevmDQPSKUpper.MinValue = 0.0;
            m_RmsDevmDQPSKUpper.FormatString = "{0:F2}";
            m_RmsDevmDQPSKUpper.FormattedValueSuffix = "%"; 
            m_RmsDevmDQPSKUpper.Key = "RmsDevmDQPSKUpper";
            m_RmsDevmDQPSKUpper.DisplayName = "RMS DEVM Upper";
            m_RmsDevmDQPSKUpper.RpgProvider = new ConstantStepProvider(0.01);
            // The StepProvider moves a whole percentage point, and the RpgProvider a hundredth of
            // one.
            m_RmsDevmDQPSKUpper.StepProvider = new ConstantStepProvider(1);
            m_RmsDevmDQPSKUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            // DQPSk segment for this modulation. The D8PSK limits use a DPSK segment instead.
            SetScpiCommand(m_RmsDevmDQPSKUpper, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:DEVM:RMS:DQPSk:UPPer");
            #endregion

            #region RmsDevmD8PSKUpper
            m_RmsDevmD8PSKUpper = new Keysight.SA.Data.DoubleParameter();
            // 13 percent, lower than the DQPSK RMS ceiling of 20.
            m_RmsDevmD8PSKUpper.DefaultValue = 13;
            m_RmsDevmD8PSKUpper.MaxValue = 100;
            m_RmsDevmD8PSKUpper.MinValue = 0.0;
            m_RmsDevmD8PSKUpper.FormatString = "{0:F2}";
            m_RmsDevmD8PSKUpper.FormattedValueSuffix = "%"; 
            m_RmsDevmD8PSKUpper.Key = "RmsDevmD8PSKUpper";
            // Same display name as the DQPSK RMS limit. The Key and the SCPI path separate them.
            m_RmsDevmD8PSKUpper.DisplayName = "RMS DEVM Upper";
            m_RmsDevmD8PSKUpper.RpgProvider = new ConstantStepProvider(0.01);
            m_RmsDevmD8PSKUpper.StepProvider = new ConstantStepProvider(1);
            m_RmsDevmD8PSKUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            // The path segment is DPSK, not D8PSK, so a search for D8PSK in command strings will
            // not find this node.
            SetScpiCommand(m_RmsDevmD8PSKUpper, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:DEVM:RMS:DPSK:UPPer");
            #endregion

            #region PeakDevmDQPSKUpper
            m_PeakDevmDQPSKUpper = new Keysight.SA.Data.DoubleParameter();
            // Peak DEVM ceilings default to 35 percent for DQPSK and 25 for D8PSK.
            m_PeakDevmDQPSKUpper.DefaultValue = 35;
            m_PeakDevmDQPSKUpper.MaxValue = 100;
            m_PeakDevmDQPSKUpper.MinValue = 0.0;
            m_PeakDevmDQPSKUpper.FormatString = "{0:F2}";
            m_PeakDevmDQPSKUpper.FormattedValueSuffix = "%"; 
            m_PeakDevmDQPSKUpper.Key = "PeakDevmDQPSKUpper";
            m_PeakDevmDQPSKUpper.DisplayName = "Peak DEVM Upper";
            m_PeakDevmDQPSKUpper.RpgProvider = new ConstantStepProvider(0.01);
            m_PeakDevmDQPSKUpper.StepProvider = new ConstantStepProvider(1);
            m_PeakDevmDQPSKUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_PeakDevmDQPSKUpper, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:DEVM:PEAK:DQPSk:UPPer");
            #endregion

            #region PeakDevmTest
            // Single peak DEVM selector for both modulations, created between the two peak limits.
            m_PeakDevmTest = new EnumParameter<LimitTestResult>(true);
            m_PeakDevmTest.DefaultValue = LimitTestResult.NoTest;
            m_PeakDevmTest.Key = "PeakDevmTest";
            #endregion
            
            #region PeakDevmD8PSKUpper
            m_PeakDevmD8PSKUpper = new Keysight.SA.Data.DoubleParameter();
            m_PeakDevmD8PSKUpper.DefaultValue = 25;
            m_PeakDevmD8PSKUpper.MaxValue = 100;
            m_PeakDevmD8PSKUpper.MinValue = 0.0;
            m_PeakDevmD8PSKUpper.FormatString = "{0:F2}";
            m_PeakDevmD8PSKUpper.FormattedValueSuffix = "%";
            m_PeakDevmD8PSKUpper.Key = "PeakDevmD8PSKUpper";
            m_PeakDevmD8PSKUpper.DisplayName = "Peak DEVM Upper";
            m_PeakDevmD8PSKUpper.RpgProvider = new ConstantStepProvider(0.01);
            m_PeakDevmD8PSKUpper.StepProvider = new ConstantStepProvider(1);
            m_PeakDevmD8PSKUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_PeakDevmD8PSKUpper, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:DEVM:PEAK:DPSK:UPPer");
            #endregion

            #region Pcnt99DevmDQPSKUpper
            m_Pcnt99DevmDQPSKUpper = new Keysight.SA.Data.DoubleParameter();
            // 99% DEVM ceilings default to 30 percent for DQPSK and 20 for D8PSK, on the
            // NNPercentile path.
            m_Pcnt99DevmDQPSKUpper.DefaultValue = 30;
            m_Pcnt99DevmDQPSKUpper.MaxValue = 100;
            m_Pcnt99DevmDQPSKUpper.MinValue = 0.0;
            m_Pcnt99DevmDQPSKUpper.FormatString = "{0:F2}";
            m_Pcnt99DevmDQPSKUpper.FormattedValueSuffix = "%"; 
            m_Pcnt99DevmDQPSKUpper.Key = "Pcnt99DevmDQPSKUpper";
            m_Pcnt99DevmDQPSKUpper.DisplayName = "99% DEVM Upper";
            m_Pcnt99DevmDQPSKUpper.RpgProvider = new ConstantStepProvider(0.01);
            m_Pcnt99DevmDQPSKUpper.StepProvider = new ConstantStepProvider(1);
            m_Pcnt99DevmDQPSKUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_Pcnt99DevmDQPSKUpper, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:DEVM:NNPercentile:DQPSk:UPPer");
            #endregion

            #region Pcnt99DevmTest
            m_Pcnt99DevmTest = new EnumParameter<LimitTestResult>(true);
            m_Pcnt99DevmTest.DefaultValue = LimitTestResult.NoTest;
            m_Pcnt99DevmTest.Key = "Pcnt99DevmTest";
            #endregion

            #region Pcnt99DevmD8PSKUpper
            // 20 percent default for D8PSK 99% DEVM, on the DPSK segment like the other D8PSK
            // limits.
            m_Pcnt99DevmD8PSKUpper = new Keysight.SA.Data.DoubleParameter();
            m_Pcnt99DevmD8PSKUpper.DefaultValue = 20;
            m_Pcnt99DevmD8PSKUpper.MaxValue = 100;
            m_Pcnt99DevmD8PSKUpper.MinValue = 0.0;
            m_Pcnt99DevmD8PSKUpper.FormatString = "{0:F2}";
            m_Pcnt99DevmD8PSKUpper.FormattedValueSuffix = "%"; 
            m_Pcnt99DevmD8PSKUpper.Key = "Pcnt99DevmD8PSKUpper";
            m_Pcnt99DevmD8PSKUpper.DisplayName = "99% DEVM Upper";
            m_Pcnt99DevmD8PSKUpper.RpgProvider = new ConstantStepProvider(0.01);
            m_Pcnt99DevmD8PSKUpper.StepProvider = new ConstantStepProvider(1);
            m_Pcnt99DevmD8PSKUpper.SaveRecallType = Keysight.SA.Data.SaveRecallType.AutoSaveAndAutoRecall;
            SetScpiCommand(m_Pcnt99DevmD8PSKUpper, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:DEVM:NNPercentile:DPSK:UPPer");
            #endregion

            #region FDriftModCharLimitFailStatus
            m_FDriftModCharLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_FDriftModCharLimitFailStatus.Key = "FDriftModCharLimitFailStatus";
            m_FDriftModCharLimitFailStatus.DefaultValue = false;
            // Group fail flag for FSMaccuracy, alongside the three FERRor fail flags and the three
            // DEVM fail flags that follow.
            SetScpiCommand(m_FDriftModCharLimitFailStatus, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:FAIL", false, true);
            #endregion

            #region FreqOffsetWILimitFailStatus
            m_FreqOffsetWILimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_FreqOffsetWILimitFailStatus.Key = "FreqOffsetWILimitFailStatus";
            m_FreqOffsetWILimitFailStatus.DefaultValue = false;
            SetScpiCommand(m_FreqOffsetWILimitFailStatus, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:FERRor:INITial:FAIL", false, true);
            #endregion

            #region FreqOffsetWOLimitFailStatus
            m_FreqOffsetWOLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_FreqOffsetWOLimitFailStatus.Key = "FreqOffsetWOLimitFailStatus";
            m_FreqOffsetWOLimitFailStatus.DefaultValue = false;
            SetScpiCommand(m_FreqOffsetWOLimitFailStatus, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:FERRor:BLOCk:FAIL", false, true);
            #endregion

            #region TotalFreqLimitFailStatus
            m_TotalFreqLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_TotalFreqLimitFailStatus.Key = "TotalFreqLimitFailStatus";
            m_TotalFreqLimitFailStatus.DefaultValue = false;
            SetScpiCommand(m_TotalFreqLimitFailStatus, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:FERRor:TOTal:FAIL", false, true);
            #endregion

            #region PeakDevmLimitFailStatus
            m_PeakDevmLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_PeakDevmLimitFailStatus.Key = "PeakDevmLimitFailStatus";
            m_PeakDevmLimitFailStatus.DefaultValue = false;
            SetScpiCommand(m_PeakDevmLimitFailStatus, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:DEVM:PEAK:FAIL", false, true);
            // The alias registers a second path, without the FSMaccuracy segment, for the same
            // parameter, so both forms of the peak DEVM fail query reach it. The three DEVM fail
            // flags are the only parameters given an alias.
            SetScpiCommandAlias(m_PeakDevmLimitFailStatus, "CALCulate:" + MeasNode + ":LIMit:DEVM:PEAK:FAIL", false, true);
            #endregion

            #region RmsDevmLimitFailStatus
            m_RmsDevmLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_RmsDevmLimitFailStatus.Key = "RmsDevmLimitFailStatus";
            m_RmsDevmLimitFailStatus.DefaultValue = false;
            SetScpiCommand(m_RmsDevmLimitFailStatus, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:DEVM:RMS:FAIL", false, true);
            // Same pattern: the primary path sits under FSMaccuracy, and the alias sits directly
            // under LIMit.
            SetScpiCommandAlias(m_RmsDevmLimitFailStatus, "CALCulate:" + MeasNode + ":LIMit:DEVM:RMS:FAIL", false, true);
            #endregion

            #region Pcnt99DevmLimitFailStatus
            m_Pcnt99DevmLimitFailStatus = new Keysight.SA.Data.BooleanParameter();
            m_Pcnt99DevmLimitFailStatus.Key = "Pcnt99DevmLimitFailStatus";
            m_Pcnt99DevmLimitFailStatus.DefaultValue = false;
            SetScpiCommand(m_Pcnt99DevmLimitFailStatus, "CALCulate:" + MeasNode + ":FSMaccuracy:LIMit:DEVM:NNPercentile:FAIL", false, true);
            SetScpiCommandAlias(m_Pcnt99DevmLimitFailStatus, "CALCulate:" + MeasNode + ":LIMit:DEVM:NNPercentile:FAIL", false, true);
            #endregion
        }

        #region Inner Classes
        /// <summary>
        /// Step provider whose increment scales with a value rather than being fixed. It adds
        /// multiplier × the size of a reference value × stepCount to the current value.
        /// </summary>
        public class RelativeStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider, Keysight.Ccl.Api.UI.INumericStepProvider<Double>
        {
            /// <summary>
            /// Fraction of the scale added per step. Every use in this file passes 0.01, so one
            /// step is 1% of the scale.
            /// </summary>
            private double m_multiplier;

            /// <summary>
            /// Leaves the reference key and dictionary null, so GetNextValue always takes its
            /// fallback branch and steps relative to the current value.
            /// </summary>
            public RelativeStepProvider(double multiplier)
            {

                m_multiplier = multiplier;

            }

            /// <summary>
            /// Key looked up in m_data to find the scale. A null key selects the fallback branch.
            /// </summary>
            private string m_relativeToParameter;
            /// <summary>
            /// Dictionary searched for the reference key. It is read only when the key is non-null.
            /// </summary>
            private BriroDor.InstInterfaces.IDataDictionary m_data;

            /// <summary>
            /// The three-argument form used throughout the constructor above, always with the
            /// limit's own key and the inherited DataDictionary.
            /// </summary>
            public RelativeStepProvider(double multiplier, string relativeTo, BriroDor.InstInterfaces.IDataDictionary dd)
            {
                m_multiplier = multiplier;
                m_relativeToParameter = relativeTo;
                m_data = dd;
            }

            /// <summary>
            /// Returns the new value after stepCount steps. A negative stepCount moves the value
            /// down by the same amount a positive one moves it up. This method does not clamp the
            /// result to MinValue or MaxValue.
            /// </summary>
            public double GetNextValue(double currentValue, int stepCount)
            {
                double val;
                // The key check short-circuits before the dictionary is indexed, so the
                // one-argument form never touches m_data. With the three-argument form, a null dd
                // and a non-null key would throw NullReferenceException here, so a dictionary must
                // be supplied. A lookup that returns null falls through to the fallback.
                if (m_relativeToParameter != null && m_data[m_relativeToParameter] != null)
                {
                    // Example: with a reference value of 175 kHz, a multiplier of 0.01 and
                    // stepCount 2, the result is currentValue + 3.5 kHz. The size of the reference
                    // is used, and a reference value of zero scales by the maximum value instead.
                    Keysight.SA.Data.IDoubleParameter reference = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(m_relativeToParameter);
                    double scale = Math.Abs(reference.Value);
                    if (scale == 0)
                    {
                        scale = Math.Abs(reference.MaxValue);
                    }
                    // The direction comes only from stepCount, because scale is never negative.
                    // For a reference of -40 kHz and stepCount 1, the value rises by 400 Hz.
                    val = currentValue + (scale * m_multiplier * stepCount);
                }
                else
                {
                    // Fallback: the increment is a fraction of currentValue itself. From 200, with
                    // multiplier 0.01 and stepCount 1, the result is 202; from -200 it is -202,
                    // since the increment takes the current value's sign.
                    val = currentValue + (currentValue * m_multiplier * stepCount);
                }
                return val;
            }
        }
        #endregion
    }
}
