/*
 * Builds the demodulation settings for a VSA measurement as a set of typed parameter objects, then
 * binds each one to a SCPI command path. The constructor creates every parameter with its key,
 * range, default, display text and save/recall category. It then calls SetupScpiCommand, which
 * pairs each parameter with a subsystem root (SENSE, CALC or DISP) and a suffix through the
 * base-class helpers. SetupScpiCommand reads every field, so it must run only after all of them
 * are assigned. Display names and unit suffixes come from the resources tied to this class, looked
 * up once during construction.
 */
using System;
using System.Resources;
using System.ComponentModel;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.VSA
{
    [DesignerCategory("")]  // to prevent wizard from being presented

    // Demodulation Settings

    public class DemodStateFactory : VsaStateFactoryBase
    {
        #region Private parameter declarations

        /// <summary>
        /// Accepts the full short range, -32768 to 32767, with a default of 1. It has no display
        /// name, and SetupScpiCommand passes it an empty suffix.
        /// </summary>
        private IIntParameter _ThreeGStd;
        private IDoubleParameter _ApskRing2Ratio;
        private IDoubleParameter _ApskRing3Ratio;
        private IDoubleParameter _ClockDelayAdjust;
        /// <summary>
        /// Uses DspStateRecallOnly, where most other saved parameters here use PstatRecallOnly.
        /// </summary>
        private IEnumParameter _ConfigDemod;
        private IBooleanParameter _EqualizerAdapt;
        private IBooleanParameter _EqualizerRunHold;
        private IDoubleParameter _EqualizerConvergence;
        private IIntParameter _EqualizerFilterLength;
        private IBooleanParameter _EqualizerReset;
        /// <summary>
        /// Not a parameter object but an immediate action. The constructor stores it in _data
        /// directly under its own key, and SetupScpiCommand binds it to ":EQUalization:RESet".
        /// </summary>
        VsaImmediateAction _EqualizerResetStrobe;
        private IBooleanParameter _EqualizerState;
        private IDoubleParameter _FilterAlpha;
        private IBooleanParameter _LowSNR;
        private IBooleanParameter _MaxSamples;
        private IEnumParameter _MeasFilterReg;
        private IEnumParameter _MeasFilterType;
        private IBooleanParameter _MirrorSpectrum;
        private IIntParameter _MqamType;
        private IBooleanParameter _Normalize;
        private IEnumParameter _EvmNormalizationRef;
        private IIntParameter _NumSymbols;
        private IIntParameter _OutputPtsPerSymbol;
        private IBooleanParameter _PPSCoupled;
        private IBooleanParameter _PulseSearch;
        private IEnumParameter _RefFilterReg;
        private IEnumParameter _RefFilterType;
        /// <summary>
        /// Declared with the double interface but built as a TimeParameter, so it carries time
        /// formatting while callers see an IDoubleParameter.
        /// </summary>
        private IDoubleParameter _SearchLength;
        private IStringParameter _SearchLengthUnit;
        private IDoubleParameter _SymbolRate;
        private IIntParameter _SyncOffset;
        private IStringParameter _SyncPattern;
        private IBooleanParameter _SyncSearch;
        private IEnumParameter _Type;
        private IEnumParameter _PresetToStd;
        private IDoubleParameter _UserRotate;
        /// <summary>
        /// Holds the convergence value that is saved and bound to SCPI. It has a much wider range
        /// than _EqualizerConvergence (0 to 1e7 against 0 to 1), which is NeverSaved.
        /// </summary>
        private IDoubleParameter _NormEqConvergence;
        private IEnumParameter _PresetView;
        private IEnumParameter _CpmIndex;
        private IBooleanParameter _CpmIndexAuto;
        /// <summary>
        /// UI-side counterpart of _CpmIndex with the same default member. It is NeverSaved and gets
        /// no SCPI binding in SetupScpiCommand.
        /// </summary>
        private IEnumParameter _CpmIndexUI;
        private IBooleanParameter _DemodFSKDevRefAuto;
        private IFrequencyParameter _DemodFSKDevRef;

        #endregion

        #region Constructor

        /// <summary>
        /// Passes the measurement and the "NameStringDemod" string to the base factory before any
        /// parameter exists. The parameters are then created in the order below, and
        /// SetupScpiCommand runs last.
        /// </summary>
        public DemodStateFactory(VsaMeasurementBase meas)
            : base(meas, "NameStringDemod")
        {
            // ResourceManager(Type) uses this class's full type name and its assembly to find
            // resource strings. Every display name and suffix below is read through it once, at
            // construction.
            var resMgr = new ResourceManager(GetType());

            _ThreeGStd = new IntParameter
            {
                Key = NameStringDemod.ThreeGStd,
                MinValue = short.MinValue,
                MaxValue = short.MaxValue,
                DefaultValue = 1
            };
            // The initializer sets only DefaultValue, so Value is copied from it here. The same
            // two-step pattern is used for _ConfigDemod, the filter register and type enums,
            // _MqamType and _EvmNormalizationRef.
            _ThreeGStd.Value = _ThreeGStd.DefaultValue;
            _ThreeGStd.SaveRecallType = SaveRecall.PstatRecallOnly;

            // Range is 1.25 to 8.0 with a default of 2.84. "{0:F4}" shows the default as "2.8400".
            _ApskRing2Ratio = new DoubleParameter
            {
                Key = NameStringDemod.ApskRing2Ratio,
                DisplayName = resMgr.GetString("_ApskRing2Ratio_DisplayName"),
                FormatString = "{0:F4}",
                DefaultValue = 2.84,
                MaxValue = 8.0,
                MinValue = 1.25,
                Value = 2.84
            };
            _ApskRing2Ratio.SaveRecallType = SaveRecall.PstatRecallOnly;
            _ApskRing2Ratio.Accuracy = AccuracyFactory.Relative(6);
            // The step key moves by 0.5 and the knob provider by 0.05, a tenth of that, over 48
            // ticks per revolution. _ApskRing3Ratio repeats this setup with its own range of
            // 1.5625 to 10.0.
            _ApskRing2Ratio.StepProvider = new ConstantStepProvider(.5);
            _ApskRing2Ratio.RpgProvider = new ConstantStepProvider(.05);
            _ApskRing2Ratio.RpgTicksPerRevolution = 48;

            _ApskRing3Ratio = new DoubleParameter
            {
                Key = NameStringDemod.ApskRing3Ratio,
                DisplayName = resMgr.GetString("_ApskRing3Ratio_DisplayName"),
                FormatString = "{0:F4}",
                DefaultValue = 5.27,
                MaxValue = 10.0,
                MinValue = 1.5625,
                Value = 5.27
            };
            _ApskRing3Ratio.SaveRecallType = SaveRecall.PstatRecallOnly;
            _ApskRing3Ratio.Accuracy = AccuracyFactory.Relative(6);
            _ApskRing3Ratio.StepProvider = new ConstantStepProvider(.5);
            _ApskRing3Ratio.RpgProvider = new ConstantStepProvider(.05);
            _ApskRing3Ratio.RpgTicksPerRevolution = 48;

            // Symmetric range of -0.5 to 0.5 around a default of 0. "{0:F2}" shows it as "0.00"
            // followed by the resource suffix.
            _ClockDelayAdjust = new DoubleParameter
            {
                Key = NameStringDemod.ClockDelayAdjust,
                DisplayName = resMgr.GetString("_ClockDelayAdjust_DisplayName"),
                FormatString = "{0:F2}",
                FormattedValueSuffix = resMgr.GetString("_ClockDelayAdjust_FormattedValueSuffix"),
                DefaultValue = 0.0,
                MinValue = -.5,
                MaxValue = .5,
                Value = 0.0
            };
            _ClockDelayAdjust.SaveRecallType = SaveRecall.PstatRecallOnly;
            _ClockDelayAdjust.Accuracy = AccuracyFactory.Relative(6);
            // The step key moves by 0.1 and the knob by 0.01, with only 12 ticks per revolution,
            // fewer than the ring ratios use.
            _ClockDelayAdjust.StepProvider = new ConstantStepProvider(0.1);
            _ClockDelayAdjust.RpgProvider = new ConstantStepProvider(0.01);
            _ClockDelayAdjust.RpgTicksPerRevolution = 12;

            _ConfigDemod = new EnumParameter<ConfigDemodType>(true, null)
            {
                Key = NameStringMeas.ConfigDemod,
                DefaultValue = ConfigDemodType.Digital
            };
            _ConfigDemod.Value = _ConfigDemod.DefaultValue;
            _ConfigDemod.SaveRecallType = SaveRecall.DspStateRecallOnly;

            // NeverSaved, so it starts at true in every new instance, whatever a recalled state
            // holds.
            _EqualizerAdapt = new BooleanParameter
            {
                Key = NameStringDemod.EqualizerAdapt,
                DefaultValue = true,
                Value = true
            };
            _EqualizerAdapt.SaveRecallType = SaveRecall.NeverSaved;

            _EqualizerRunHold = new BooleanParameter
            {
                Key = NameStringDemod.EqualizerRunHold,
                DefaultValue = false,
                Value = false
            };
            _EqualizerRunHold.SaveRecallType = SaveRecall.PstatRecallOnly;

            // The default of 1e-7 lies inside the 0 to 1 range. It is NeverSaved and has no step
            // providers, unlike _NormEqConvergence below.
            _EqualizerConvergence = new DoubleParameter
            {
                Key = NameStringDemod.EqualizerConvergence,
                DisplayName = resMgr.GetString("_EqualizerConvergence_DisplayName"),
                DefaultValue = 1.0e-7,
                MaxValue = 1,
                MinValue = 0,
                Value = 1.0e-7
            };
            _EqualizerConvergence.SaveRecallType = SaveRecall.NeverSaved;
            _EqualizerConvergence.Accuracy = AccuracyFactory.Relative(10);

             // The default of 1 sits at the low end of a range running up to 1e7. "{0:F6}" shows
             // it as "1.000000".
             _NormEqConvergence = new DoubleParameter
            {
                Key = NameStringDemod.NormEqConvergence,
                DisplayName = resMgr.GetString("_EqualizerConvergence_DisplayName"),
                FormatString = "{0:F6}",
                DefaultValue = 1,
                MaxValue = 1.0e7,
                MinValue = 0,
                Value = 1
            };
            _NormEqConvergence.SaveRecallType = SaveRecall.PstatRecallOnly;

            _NormEqConvergence.Accuracy = AccuracyFactory.Relative(10);
            // Both the step key and the knob use a YLogRatioStepProvider built with 1, instead of
            // a constant step, to suit the wide 0 to 1e7 range.
            _NormEqConvergence.StepProvider = new YLogRatioStepProvider(1);
            _NormEqConvergence.RpgProvider = new YLogRatioStepProvider(1);
            _NormEqConvergence.RpgTicksPerRevolution = 48;

            // Range is 3 to 99 with a default of 21. The step key moves by 5 and the knob by 1
            // over 12 ticks.
            _EqualizerFilterLength = new IntParameter
            {
                Key = NameStringDemod.EqualizerFilterLength,
                DisplayName = resMgr.GetString("_EqualizerFilterLength_DisplayName"),
                FormattedValueSuffix = resMgr.GetString("_EqualizerFilterLength_FormattedValueSuffix"),
                MinValue = 3,
                MaxValue = 99,
                DefaultValue = 21,
                Value = 21
            };
            _EqualizerFilterLength.SaveRecallType = SaveRecall.PstatRecallOnly;
            _EqualizerFilterLength.StepProvider = new ConstantStepProvider(5);
            _EqualizerFilterLength.RpgProvider = new ConstantStepProvider(1);
            _EqualizerFilterLength.RpgTicksPerRevolution = 12;

            // A NeverSaved boolean that stands beside _EqualizerResetStrobe. SetupScpiCommand
            // binds only the strobe to the reset command, not this flag.
            _EqualizerReset = new BooleanParameter
            {
                Key = NameStringDemod.EqualizerReset,
                DefaultValue = false,
                Value = false
            };
            _EqualizerReset.SaveRecallType = SaveRecall.NeverSaved;

            // The strobe goes into _data by key here, before SetupScpiCommand binds it. That call
            // needs the field to be non-null when it runs.
            _EqualizerResetStrobe = new VsaImmediateAction();
            _data[NameStringDemod.EqualizerResetStrobe] = _EqualizerResetStrobe;

            _EqualizerState = new BooleanParameter
            {
                Key = NameStringDemod.EqualizerState,
                DefaultValue = false,
                Value = false
            };
            _EqualizerState.SaveRecallType = SaveRecall.PstatRecallOnly;

            // Range is 0.05 to 100 with a default of 0.22, which "{0:F2}" shows as "0.22". Step
            // and knob use DigitStepProvider with 1 and 2.
            _FilterAlpha = new DoubleParameter
            {
                Key = NameStringDemod.FilterAlpha,
                DisplayName = resMgr.GetString("_FilterAlpha_DisplayName"),
                FormatString = "{0:F2}",
                DefaultValue = 0.22,
                MaxValue = 100,
                MinValue = 0.05,
                Value = 0.22
            };
            _FilterAlpha.SaveRecallType = SaveRecall.PstatRecallOnly;
            _FilterAlpha.Accuracy = AccuracyFactory.Relative(6);
            _FilterAlpha.StepProvider = new DigitStepProvider(1);
            _FilterAlpha.RpgProvider = new DigitStepProvider(2);
            _FilterAlpha.RpgTicksPerRevolution = 24;

            _LowSNR = new BooleanParameter
            {
                Key = NameStringDemod.LowSNR,
                DefaultValue = false,
                Value = false
            };
            _LowSNR.SaveRecallType = SaveRecall.PstatRecallOnly;

            _MaxSamples = new BooleanParameter
            {
                Key = NameStringDemod.MaxSamples,
                DefaultValue = false,
                Value = false
            };
            _MaxSamples.SaveRecallType = SaveRecall.PstatRecallOnly;

            // The measurement and reference filters each have a register selector and a type
            // selector. Both registers default to D1, with RootRaisedCosine for the measurement
            // filter and Gaussian for the reference filter.
            _MeasFilterReg = new EnumParameter<RegisterNum>(true, null)
            {
                Key = NameStringDemod.MeasFilterReg,
                DefaultValue = RegisterNum.D1
            };
            _MeasFilterReg.Value = _MeasFilterReg.DefaultValue;
            _MeasFilterReg.SaveRecallType = SaveRecall.PstatRecallOnly;

            _MeasFilterType = new EnumParameter<MeasFilterType>(true, null)
            {
                Key = NameStringDemod.MeasFilterType,
                DefaultValue = MeasFilterType.RootRaisedCosine
            };
            _MeasFilterType.Value = _MeasFilterType.DefaultValue;
            _MeasFilterType.SaveRecallType = SaveRecall.PstatRecallOnly;

            _MirrorSpectrum = new BooleanParameter
            {
                Key = NameStringDemod.MirrorSpectrum,
                DefaultValue = false,
                Value = false
            };
            _MirrorSpectrum.SaveRecallType = SaveRecall.PstatRecallOnly;

            _MqamType = new IntParameter
            {
                Key = NameStringDemod.MqamType,
                MinValue = short.MinValue,
                MaxValue = short.MaxValue,
                DefaultValue = 0
            };
            _MqamType.Value = _MqamType.DefaultValue;
            _MqamType.SaveRecallType = SaveRecall.PstatRecallOnly;

            _Normalize = new BooleanParameter
            {
                Key = NameStringDemod.Normalize,
                DefaultValue = true,
                Value = true
            };
            _Normalize.SaveRecallType = SaveRecall.PstatRecallOnly;

            // Defaults to ConstellationMaximum. The ReferenceRms member is disabled just below.
            _EvmNormalizationRef = new EnumParameter<NormalizationReference>(true, null)
            {
                Key = NameStringDemod.EvmNormalizeRef,
                DefaultValue = NormalizationReference.ConstellationMaximum
            };
            _EvmNormalizationRef.Value = _EvmNormalizationRef.DefaultValue;
            _EvmNormalizationRef.SaveRecallType = SaveRecall.PstatRecallOnly;

            // Setting DefaultEnableState as well as Enabled leaves ReferenceRms off now and also
            // in its stored default enable state.
            _EvmNormalizationRef.Members[NormalizationReference.ReferenceRms].DefaultEnableState = false;
            _EvmNormalizationRef.Members[NormalizationReference.ReferenceRms].Enabled = false;

            // Range is 10 to 4096 (4*1024) with a default of 200. SetupScpiCommand binds it to
            // ":SWEep:POINts", not to a symbol-named command.
            _NumSymbols = new IntParameter
            {
                Key = NameStringDemod.NumSymbols,
                DisplayName = resMgr.GetString("_NumSymbols_DisplayName"),
                FormattedValueSuffix = resMgr.GetString("_NumSymbols_FormattedValueSuffix"),
                MinValue = 10,
                MaxValue = 4*1024,
                DefaultValue = 200,
                Value = 200
            };
            _NumSymbols.SaveRecallType = SaveRecall.PstatRecallOnly;
            // The step key adds 10 and the knob adds 1, over 24 ticks per revolution.
            _NumSymbols.StepProvider = new AdditiveStepProvider(10);
            _NumSymbols.RpgProvider = new AdditiveStepProvider(1);
            _NumSymbols.RpgTicksPerRevolution = 24;

            // Range is 1 to 20 with a default of 5.
            _OutputPtsPerSymbol = new IntParameter
            {
                Key = NameStringDemod.OutputPtsPerSymbol,
                DisplayName = resMgr.GetString("_OutputPtsPerSymbol_DisplayName"),
                MinValue = 1,
                MaxValue = 20,
                DefaultValue = 5,
                Value = 5
            };
            _OutputPtsPerSymbol.SaveRecallType = SaveRecall.PstatRecallOnly;
            // Step and knob both walk the fixed list 1, 2, 4, 5, 10, 20. The list starts at
            // MinValue 1 and ends at MaxValue 20, and the default of 5 is one of its entries.
            _OutputPtsPerSymbol.StepProvider = new PredefinedStepProvider(new double[] { 1, 2, 4, 5, 10, 20 });
            _OutputPtsPerSymbol.RpgProvider = new PredefinedStepProvider(new double[] { 1, 2, 4, 5, 10, 20 });
            _OutputPtsPerSymbol.RpgTicksPerRevolution = 12;

            _PPSCoupled = new BooleanParameter
            {
                Key = NameStringDemod.PPSCoupled,
                DefaultValue = false,
                Value = false
            };
            _PPSCoupled.SaveRecallType = SaveRecall.PstatRecallOnly;

            _PulseSearch = new BooleanParameter
            {
                Key = NameStringDemod.PulseSearch,
                DefaultValue = false,
                Value = false
            };
            _PulseSearch.SaveRecallType = SaveRecall.PstatRecallOnly;

            _RefFilterReg = new EnumParameter<RegisterNum>(true, null)
            {
                Key = NameStringDemod.RefFilterReg,
                DefaultValue = RegisterNum.D1
            };
            _RefFilterReg.Value = _RefFilterReg.DefaultValue;
            _RefFilterReg.SaveRecallType = SaveRecall.PstatRecallOnly;

            _RefFilterType = new EnumParameter<RefFilterType>(true, null)
            {
                Key = NameStringDemod.RefFilterType,
                DefaultValue = RefFilterType.Gaussian
            };
            _RefFilterType.Value = _RefFilterType.DefaultValue;
            _RefFilterType.SaveRecallType = SaveRecall.PstatRecallOnly;

            // Only MinValue 0 is set, so no upper limit is given here. The default is
            // 666.666667e-6 seconds.
            _SearchLength = new TimeParameter
            {
                Key = NameStringDemod.SearchLength,
                DisplayName = resMgr.GetString("_SearchLength_DisplayName"),
                FormatString = "{0:A7}s",
                MinValue = 0,
                DefaultValue = 666.666667e-6,
                Value = 666.666667e-6
            };
            _SearchLength.SaveRecallType = SaveRecall.PstatRecallOnly;
            _SearchLength.Accuracy = AccuracyFactory.Relative(10);
            // Both providers use DigitStepProvider with a second argument of 1e-6 (1, 1e-6 for the
            // step key and 2, 1e-6 for the knob).
            _SearchLength.StepProvider = new DigitStepProvider(1, 1.0e-06);
            _SearchLength.RpgProvider = new DigitStepProvider(2, 1.0e-06);
            _SearchLength.RpgTicksPerRevolution = 48;

            _SearchLengthUnit = new StringParameter
            {
                Key = NameStringDemod.SearchLengthUnit,
                DefaultValue = "sec",
                Value = "sec",
            };
            _SearchLengthUnit.SaveRecallType = SaveRecall.PstatRecallOnly;
            _SearchLengthUnit.Value = _SearchLengthUnit.DefaultValue;
            // This assignment comes after the PstatRecallOnly one, so NeverSaved is the value left
            // in effect.
            _SearchLengthUnit.SaveRecallType = SaveRecall.NeverSaved;

            // Only MinValue of 1.0 is set, with no upper limit. The default is 3.84e6 and
            // "{0:A9}Hz" formats it.
            _SymbolRate = new FrequencyParameter
            {
                Key = NameStringDemod.SymbolRate,
                DisplayName = resMgr.GetString("_SymbolRate_DisplayName"),
                FormatString = "{0:A9}Hz",
                DefaultValue = 3.84e6,
                MinValue = 1.0,
                Value = 3.84e6
            };
            _SymbolRate.SaveRecallType = SaveRecall.PstatRecallOnly;
            _SymbolRate.Accuracy = AccuracyFactory.Relative(10);
            // The step key moves by 1000 and the knob by 100, over 48 ticks per revolution.
            _SymbolRate.StepProvider = new ConstantStepProvider(1000);
            _SymbolRate.RpgProvider = new ConstantStepProvider(100);
            _SymbolRate.RpgTicksPerRevolution = 48;

            // Allows the full short range, including negative offsets, with a default of 0. The
            // step key moves by 5 and the knob by 1.
            _SyncOffset = new IntParameter
            {
                Key = NameStringDemod.SyncOffset,
                DisplayName = resMgr.GetString("_SyncOffset_DisplayName"),
                FormattedValueSuffix = resMgr.GetString("_SyncOffset_FormattedValueSuffix"),
                MinValue = short.MinValue,
                MaxValue = short.MaxValue,
                DefaultValue = 0,
                Value = 0
            };
            _SyncOffset.SaveRecallType = SaveRecall.PstatRecallOnly;
            _SyncOffset.StepProvider = new ConstantStepProvider(5);
            _SyncOffset.RpgProvider = new ConstantStepProvider(1);
            _SyncOffset.RpgTicksPerRevolution = 24;
            
           _SyncPattern = new StringParameter
            {
                Key = NameStringDemod.SyncPattern,
                DefaultValue = "",
                Value = ""
            };
            _SyncPattern.SaveRecallType = SaveRecall.PstatRecallOnly;

            _SyncSearch = new BooleanParameter
            {
                Key = NameStringDemod.SyncSearch,
                DefaultValue = false,
                Value = false
            };
            _SyncSearch.SaveRecallType = SaveRecall.PstatRecallOnly;

            // The modulation format defaults to QPSK. SetupScpiCommand binds it to ":MODulation".
            _Type = new EnumParameter<Format>(true, null)
            {
                Key = NameStringDemod.Type,
                DefaultValue = Format.QPSK,
                Value = Format.QPSK
            };
            _Type.SaveRecallType = SaveRecall.PstatRecallOnly;

            // NeverSaved and bound with MyScpiCommandOnly rather than MyScpiCommand. _PresetView
            // shares that combination.
            _PresetToStd = new EnumParameter<Standards>(true, null)
            {
                Key = NameStringDemod.PresetToStandard,
                DefaultValue = Standards.WCDMA,
                Value = Standards.WCDMA
            };
            _PresetToStd.Value = Standards.WCDMA;
            _PresetToStd.SaveRecallType = SaveRecall.NeverSaved;

            // Range is -360 to 360 with a default of 0, which "{0:F3}" shows as "0.000" plus the
            // resource suffix. Step and knob both use a UserRotateStepProvider.
            _UserRotate = new DoubleParameter
            {
                Key = NameStringDemod.UserRotate,
                DisplayName = resMgr.GetString("_UserRotate_DisplayName"),
                FormatString = "{0:F3}",
                FormattedValueSuffix = resMgr.GetString("_UserRotate_FormattedValueSuffix"),
                DefaultValue = 0,
                MinValue = -360.0,
                MaxValue = 360.0,
                Value = 0
            };
            _UserRotate.SaveRecallType = SaveRecall.PstatRecallOnly;
            _UserRotate.Accuracy = AccuracyFactory.Relative(6);
            _UserRotate.StepProvider = new UserRotateStepProvider();
            _UserRotate.RpgProvider = new UserRotateStepProvider();
            _UserRotate.RpgTicksPerRevolution = 24;

            _PresetView = new EnumParameter<DemodViewPresets>(true, null)
            {
                Key = NameStringDemod.PresetView,
                DefaultValue = DemodViewPresets.Demod,
                Value = DemodViewPresets.Demod
            };

            _PresetView.Value = DemodViewPresets.Demod;
            _PresetView.SaveRecallType = SaveRecall.NeverSaved;

            // The saved CPM index enum is bound to ":CPMIndex". Its auto flag defaults to false
            // and is bound to ":CPMIndex:AUTO".
            _CpmIndex = new EnumParameter<CpmIndex>(true, null)
            {
                Key = NameStringDemod.CpmIndex,
                DefaultValue = CpmIndex.FourSixteenthsAndFiveSixteenths,
                Value = CpmIndex.FourSixteenthsAndFiveSixteenths
            };
            _CpmIndex.SaveRecallType = SaveRecall.PstatRecallOnly;

            _CpmIndexAuto = new BooleanParameter
            {
                Key = NameStringDemod.CpmIndexAuto,
                DefaultValue = false,
                Value = false
            };
            _CpmIndexAuto.SaveRecallType = SaveRecall.PstatRecallOnly;

            _CpmIndexUI = new EnumParameter<CpmIndexUI>(true, null)
            {
                Key = NameStringDemod.CpmIndexUI,
                DefaultValue = CpmIndexUI.FourSixteenthsAndFiveSixteenths,
                Value = CpmIndexUI.FourSixteenthsAndFiveSixteenths
            };
            _CpmIndexUI.SaveRecallType = SaveRecall.NeverSaved;

            // Defaults to true, while the manual reference below starts at 0.0. The two are bound
            // to ":FSK:DEViation:REFerence:AUTO" and ":FSK:DEViation:REFerence".
            _DemodFSKDevRefAuto = new BooleanParameter
            {
                Key = NameStringDemod.DemodFSKDevRefAuto,
                DefaultValue = true,
                Value = true
            };
            _DemodFSKDevRefAuto.SaveRecallType = SaveRecall.PstatRecallOnly;

            // The range runs from 0 to double.MaxValue, so only negative values fall outside it.
            _DemodFSKDevRef = new FrequencyParameter
            {
                Key = NameStringDemod.DemodFSKDevRef,
                DisplayName = resMgr.GetString("_DemodFSKDevRef_DisplayName"),
                MinValue = 0.0,
                MaxValue = double.MaxValue,
                DefaultValue = 0.0,
                Value = 0.0
            };
            _DemodFSKDevRef.SaveRecallType = SaveRecall.PstatRecallOnly;
            // Relative accuracy of 4 is the lowest given in this factory. The step key moves by
            // 10000 and the knob by 1000.
            _DemodFSKDevRef.Accuracy = AccuracyFactory.Relative(4);
            _DemodFSKDevRef.StepProvider = new ConstantStepProvider(10000);
            _DemodFSKDevRef.RpgProvider = new ConstantStepProvider(1000);
            _DemodFSKDevRef.RpgTicksPerRevolution = 48;



            // Must stay after every field assignment above. SetupScpiCommand passes each field to
            // the registration helpers, and a field still null at that point would be registered
            // as null.
            SetupScpiCommand();
        }
        #endregion

       #region Parameters

        /// <summary>
        /// Each call pairs a parameter with a root and a suffix. Five parameters get an empty
        /// suffix: _ThreeGStd, _MaxSamples, _MirrorSpectrum, _MqamType and _SearchLengthUnit.
        /// </summary>
        protected void SetupScpiCommand()
        {
            // The SENSE, DISP and CALC roots are copied into locals once and reused by every call
            // below.
            string sense = SENSE;
            string display = DISP;
            string calc = CALC;
            
            MyScpiCommand(_ThreeGStd, sense, "");
            MyScpiCommand(_ApskRing2Ratio, sense, ":APSK:R2Ratio");
            MyScpiCommand(_ApskRing3Ratio, sense, ":APSK:R3Ratio");
            MyScpiCommand(_ClockDelayAdjust, sense, ":CADJust");
            MyScpiCommand(_CpmIndex, sense, ":CPMIndex");
            MyScpiCommand(_CpmIndexAuto, sense, ":CPMIndex:AUTO");
            MyScpiCommand(_EqualizerRunHold, sense, ":EQUalization:HOLD");
            MyScpiCommand(_NormEqConvergence, sense, ":EQUalization:CONVergence");
            MyScpiCommand(_EqualizerFilterLength, sense, ":EQUalization:FLENgth");
            // The immediate action is registered the same way as the parameters, under the
            // equalization reset path.
            MyScpiCommand(_EqualizerResetStrobe, sense, ":EQUalization:RESet");
            MyScpiCommand(_EqualizerState, sense, ":EQUalization:STATe");
            MyScpiCommand(_FilterAlpha, sense, ":ALPHa");
            MyScpiCommand(_LowSNR, sense, ":LSNR");
            MyScpiCommand(_MaxSamples, sense, "");
            MyScpiCommand(_MeasFilterReg, sense, ":FILTer:MEASurement:REGister"); 
            MyScpiCommand(_MeasFilterType, sense, ":FILTer:MEASurement");
            MyScpiCommand(_MirrorSpectrum, sense, "");
            MyScpiCommand(_MqamType, sense, "");
            // Normalize, PPSCoupled and UserRotate use the CALC root, while most others here use
            // SENSE.
            MyScpiCommand(_Normalize, calc, ":NORMalize");
            MyScpiCommand(_EvmNormalizationRef, sense, ":COMPensate:NREFerence");
            MyScpiCommand(_NumSymbols, sense, ":SWEep:POINts");
            MyScpiCommand(_OutputPtsPerSymbol, sense, ":PPSYmbol");
            MyScpiCommand(_PPSCoupled, calc, ":PPSYmbol:COUPle");
            // The two NeverSaved presets, _PresetToStd here and _PresetView at the end, are the
            // only ones registered with MyScpiCommandOnly.
            MyScpiCommandOnly(_PresetToStd, sense, ":STANdard:PRESet");
            MyScpiCommand(_PulseSearch, sense, ":SYNC:BURSt:STATe");
            MyScpiCommand(_RefFilterReg, sense, ":FILTer:REFerence:REGister");
            MyScpiCommand(_RefFilterType, sense, ":FILTer:REFerence");
            MyScpiCommand(_SearchLength, sense, ":SYNC:SLENgth");
            MyScpiCommand(_SearchLengthUnit, sense, "");
            MyScpiCommand(_SymbolRate, sense, ":SRATe");
            MyScpiCommand(_SyncOffset, sense, ":SYNC:SWORd:OFFSet");
            MyScpiCommand(_SyncPattern, sense, ":SYNC:SWORd:PATTern");
            MyScpiCommand(_SyncSearch, sense, ":SYNC:SWORd:STATe");
            MyScpiCommand(_Type, sense, ":MODulation");
            MyScpiCommand(_UserRotate, calc, ":IQRotation");
            MyScpiCommand(_DemodFSKDevRef, sense, ":FSK:DEViation:REFerence");
            MyScpiCommand(_DemodFSKDevRefAuto, sense, ":FSK:DEViation:REFerence:AUTO");
            // Only _PresetView uses the DISP root, under ":VIEW:PRESet".
            MyScpiCommandOnly(_PresetView, display, ":VIEW:PRESet");
        }
        #endregion
    }
}
