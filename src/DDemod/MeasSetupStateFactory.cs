/*
 * Builds the full set of setup parameters for a demodulation measurement and then binds them to
 * SCPI command paths. The constructor runs a fixed sequence. CreateParameters creates each
 * parameter with its key, range, default, display format and stepping. SetDefaultValues is an
 * empty hook. ConnectScpi attaches command strings built from the caller's measurement node. Which
 * parameters get a command depends on the MeasMode, on IoUtils and on the availability flags in
 * IMeasParamsConfig. Every step, including the two filter-member builders, is virtual, and all
 * parameter fields are protected, so a derived factory can change members, ranges or bindings.
 */
namespace BriroDor.Measurements.DDemod
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Collections.Generic;
    using BriroDor.InstInterfaces;
    using BriroDor.Licensing;
    using BriroDor.Utils;
    using Keysight.Ccl.Api;
    using Keysight.Ccl.Api.UI;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.SA.Data;
    using ULib = BriroDor.Licensing.ULib;
    using BriroDor.Application;
    using BriroDor.Application.ResourceCatalog;
    using StringParameter = Keysight.SA.Data.StringParameter;

    /// <summary>
    /// An empty designer category makes Visual Studio open this class as plain code rather than in
    /// the component designer.
    /// </summary>
    [DesignerCategory("")]
    internal class MeasSetupStateFactory : StateFactoryBase
    {
        #region Fields
        /// <summary>
        /// These parameter objects are created in CreateParameters and then bound to SCPI in
        /// ConnectScpi. They are protected so that a derived factory's overrides can reconfigure or
        /// rebind them after the base code has built them.
        /// </summary>
        protected IBooleanParameter _fastAverageState;
        protected IIntParameter _updateRate;
        protected IBooleanParameter _updateRateAuto;
        protected IEnumParameter _modulationFormat;
        protected IFrequencyParameter _symbolRate;
        /// <summary>
        /// This is the measurement interval in symbols. Its upper bound is read from
        /// _maxNumberOfSymbols when it is created, so that field has to hold its value first.
        /// </summary>
        protected IIntParameter _measInterval;
        protected IIntParameter _pointPerSymbol;
        protected IBooleanParameter _gainImbQuadSkewCoupling;
        protected IEnumParameter _measFilterType;
        protected IEnumParameter _refFilterType;
        protected IDoubleParameter _filterAlpha;
        protected IDoubleParameter _filterBt;
        protected IDoubleParameter _clockAdjust;
        protected IDoubleParameter _iqRotation;
        protected IBooleanParameter _iqNormalize;
        protected IDoubleParameter _r2r1RatioApsk;
        protected IDoubleParameter _r3r1RatioApsk;
        protected IBooleanParameter _lowSnrFlag;
        protected IBooleanParameter _cpmIndexAuto;
        protected IEnumParameter _cpmIndex;
        protected IFrequencyParameter _txFreqOffset;
        protected IFrequencyParameter _fskDeviationRef;
        protected IBooleanParameter _fskDeviationRefAuto;
        protected IBooleanParameter _ifFilterState;
        protected IFrequencyParameter _ifFilterBw;
        protected IBooleanParameter _antiAlisingFilterState;
        protected IEnumParameter _askEncodeType;
        protected IDoubleParameter _askRefModulationDepth;
        protected ITimeParameter _burstSearchLength;
        protected IBooleanParameter _burstSearchState;
        protected IBooleanParameter _syncSearchState;
        protected IIntParameter _syncSearchOffset;
        protected IStringParameter _syncPattern;
        protected IDoubleParameter _burstSearchThreshold;
        protected IIntParameter _minBurstLengthInSymbol;
        protected IIntParameter _maxBurstLengthInSymbol;
        protected IBooleanParameter _eqFilterState;
        protected IIntParameter _eqFilterLength;
        protected IDoubleParameter _eqFilterConvergence;
        protected IBooleanParameter _eqFilterHoldState;
        /// <summary>
        /// This is a settings-style flag with SaveRecallType.SaveOnly. Unlike the other equalizer
        /// parameters, it is not marked OnlyInSettingsFile.
        /// </summary>
        protected IBooleanParameter _eqFilterReset;
        protected IEnumParameter _fftWindowType;
        protected IBooleanParameter _enableArbitrarySampleRate;
        protected IBooleanParameter _ifGain;
        protected IBooleanParameter _ifGainAutoMan;
        protected IEnumParameter _spectrumInversionType;
        protected ITimeParameter _captureTime;
        protected IBooleanParameter _isLsbf;
        protected IBooleanParameter _useClientCodeWords;
        protected IEnumParameter _normalizeConstlnType;
        protected IBooleanParameter _compensateIqOffset;
        protected IBooleanParameter _compensateDroop;
        protected IEnumParameter _evmNormalizationRef;
        protected IBooleanParameter _limitTestState;
        protected IEnumParameter _freqErrorTestUnit;
        protected IEnumParameter _clockErrorTestUnit;
        protected IAmplitudeParameter _txPowerLimit;
        protected IDoubleParameter _rmsEvmLimit;
        protected IDoubleParameter _rmsOffsetEvmLimit;
        protected IDoubleParameter _freqErrorLimitInHz;
        protected IDoubleParameter _clkErrorLimitInHz;
        protected IDoubleParameter _freqErrorLimitInPpm;
        protected IDoubleParameter _clkErrorLimitInPpm;
        protected IDoubleParameter _deviationOffsetLimit;
        protected IBooleanParameter _isUseOnlyDecisionsForEvmCalc;
        protected ITimeParameter _measIntvlTime;
        protected IDoubleParameter _evmCalcStartIndexInSymbol;
        protected ITimeParameter _actualAcqTime;
        /// <summary>
        /// The caller passes this symbol-count limit in. It is read only in CreateParameters, where
        /// it becomes the maximum of _measInterval.
        /// </summary>
        private int _maxNumberOfSymbols;
        #endregion Fields

        #region Constructors, Destructor
        /// <summary>
        /// The order of calls matters. The symbol limit is stored first because CreateParameters
        /// reads it. SetDefaultValues runs once every parameter exists. ConnectScpi runs last, so
        /// each binding targets a fully configured parameter. These are virtual calls made from a
        /// constructor, so a derived override runs before the derived class's own constructor body.
        /// Such an override therefore cannot rely on fields that body assigns.
        /// </summary>
        public MeasSetupStateFactory(IDataDictionary state, string measNode, IMeasParamsConfig paramsConfig, List<EnumMemberInfo> memInfoList, MeasMode mode, int maxNumberOfSymbols)
            : base("MeasSetupStateFactory")
        {
            _maxNumberOfSymbols = maxNumberOfSymbols;

            CreateParameters(state, memInfoList, mode);

            SetDefaultValues();

            ConnectScpi(state, measNode, paramsConfig, mode);
        }
        #endregion Constructors, Destructor

        #region Creating All Parameters
        /// <summary>
        /// Builds each parameter in turn, grouped by softpanel tab. The dictionary is used only to
        /// fetch the platform database. memInfoList supplies the modulation-format members. mode
        /// only selects the disabled message used by the equalizer parameters.
        /// </summary>
        protected virtual void CreateParameters(IDataDictionary dict, List<EnumMemberInfo> memInfoList, MeasMode mode)
        {
            // This is fetched once and passed to GetMaxInfoBW with identical arguments for
            // _symbolRate and _ifFilterBw, so both parameters get the same upper limit.
            var platformDataBase = dict.SafeGet<Hashtable>("PlatformDatabase");

            #region Meas
            // Each parameter sets both DefaultValue and Value to the same number, so it starts out
            // at its default. The object-initializer form used here and the assignment form used
            // below have the same effect.
            _fastAverageState = new BooleanParameter
            {
                Key = "FastAverage",
                DefaultValue = false,
                Value = false
            };

            // The update rate accepts 1 to 1000 and starts at 10. The auto flag beside it starts
            // on.
            _updateRate = new IntParameter
            {
                Key = "UpdateRate",
                MinValue = 1,
                MaxValue = 1000,           
                DefaultValue = 10,
                Value = 10

            };

            _updateRateAuto = new BooleanParameter
            {
                Key = "UpdateRateAuto",
                DefaultValue = true,
                Value = true
            };

            // IF gain and its auto flag are stored only in settings files. They receive SCPI
            // commands only when IoUtils reports that IF gain is available.
            _ifGain = new BooleanParameter
            {
                Key = "IFGain",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.OnlyInSettingsFile,
            };
            _ifGainAutoMan = new BooleanParameter
            {   
                WrapAround = true,
                Key = "IFGainAuto",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.OnlyInSettingsFile,
            };
            #endregion Meas

            #region Symbol Rate
            // A new enum parameter is built only when the caller supplies at least one member. It
            // is then filled with those members in list order.
            if (memInfoList.Count > 0)
            {
                _modulationFormat = new EnumParameter<ModulationFormat>();
                foreach (EnumMemberInfo emi in memInfoList)
                    _modulationFormat.Members.Add(emi);
            }
            _modulationFormat.Key = "ModulationFormat";
            // The default is fixed at Qpsk whatever members the caller supplied.
            _modulationFormat.DefaultValue = ModulationFormat.Qpsk;
            _modulationFormat.Value = ModulationFormat.Qpsk;

            // The symbol rate ranges from 1 Hz up to the platform's maximum information bandwidth.
            // Both the key step and the Rpg step are constant at 1000, so one step up from the 1e6
            // default gives 1.001e6.
            _symbolRate = new FrequencyParameter();
            _symbolRate.FormatString = "{0:A13}Hz";
            _symbolRate.Key = "SymbolRate";
            _symbolRate.DisplayName = "Symbol Rate";
            _symbolRate.Accuracy = AccuracyFactory.Complex(12);
            _symbolRate.MinValue = 1.0;
            _symbolRate.MaxValue = InfoBwUtils.GetMaxInfoBW(platformDataBase,true);
            _symbolRate.DefaultValue = 1e6;
            _symbolRate.Value = 1e6;
            _symbolRate.StepProvider = new ConstantStepProvider(1000.0);
            _symbolRate.RpgProvider = new ConstantStepProvider(1000.0);
            _symbolRate.RpgTicksPerRevolution = (int) SequenceTypeEnum.Rpg48PPD;

            // The range is 21 symbols up to the constructor's maxNumberOfSymbols. The default is
            // 501 and it steps by 1.
            _measInterval = new IntParameter();
            _measInterval.Key = "MeasInterval";
            _measInterval.MinValue = 21;
            _measInterval.MaxValue = _maxNumberOfSymbols;
            _measInterval.DefaultValue = 501;
            _measInterval.Value = 501;
            _measInterval.StepProvider = new ConstantStepProvider(1);

            _pointPerSymbol = new IntParameter();
            _pointPerSymbol.Key = "PointsPerSymbol";
            _pointPerSymbol.MinValue = 1;
            _pointPerSymbol.MaxValue = 20;
            _pointPerSymbol.DefaultValue = 10;
            _pointPerSymbol.Value = 10;
            // Only 1, 2, 4, 5, 10 and 20 are offered, which are exactly the divisors of the
            // maximum, 20. The entry quantizer, the step provider and the Rpg provider are all
            // built from this same list. Keeping the three lists identical keeps typed and stepped
            // values on one set.
            _pointPerSymbol.EntryQuantizer = new ExplicitSequenceProvider(new ExplicitSequence(new double[] { 1, 2, 4, 5, 10, 20 }));
            _pointPerSymbol.StepProvider = new PredefinedStepProvider(1, 2, 4, 5, 10, 20);
            _pointPerSymbol.RpgProvider = new PredefinedStepProvider(1, 2, 4, 5, 10, 20);
            _pointPerSymbol.RpgTicksPerRevolution = (int)SequenceTypeEnum.Rpg12PPD;
            #endregion Symbol Rate

            #region Measurement Filter
            _gainImbQuadSkewCoupling = new BooleanParameter();
            _gainImbQuadSkewCoupling.Key = "GainImbQuadSkewCouple";
            _gainImbQuadSkewCoupling.DefaultValue = false;
            _gainImbQuadSkewCoupling.Value = false;

            // The members come from the virtual ConfigMeasFilterMembers, so a derived factory can
            // change which filters appear. The RootRaisedCosine default is one of the base
            // members.
            _measFilterType = new EnumParameter<MeasFilterType>();
            foreach (EnumMemberInfo emi in ConfigMeasFilterMembers())
                _measFilterType.Members.Add(emi);
            _measFilterType.Key = "MeasFilterType";
            _measFilterType.DefaultValue = MeasFilterType.RootRaisedCosine;
            _measFilterType.Value = MeasFilterType.RootRaisedCosine;

            // The members come from the virtual ConfigRefFilterMembers. The RaisedCosine default
            // is one of the base members.
            _refFilterType = new EnumParameter<RefFilterType>();
            foreach (EnumMemberInfo emi in ConfigRefFilterMembers())
                _refFilterType.Members.Add(emi);

            _refFilterType.Key = "RefFilterType";
            _refFilterType.DefaultValue = RefFilterType.RaisedCosine;
            _refFilterType.Value = RefFilterType.RaisedCosine;

            // Alpha and BT share the two-decimal format, the 0.01 Rpg step and the 0.05 key step.
            // They share the 0.05 minimum too, but alpha stops at 1 while BT goes up to 100.
            _filterAlpha = new DoubleParameter();
            _filterAlpha.Key = "FilterAlpha";
            _filterAlpha.FormatString = "{0:F2}";
            _filterAlpha.MinValue = 0.05;
            _filterAlpha.MaxValue = 1;
            _filterAlpha.DefaultValue = 0.5;
            _filterAlpha.Value = 0.5;
            _filterAlpha.RpgProvider = new ConstantStepProvider(0.01);
            _filterAlpha.StepProvider = new ConstantStepProvider(0.05);

            _filterBt = new DoubleParameter();
            _filterBt.Key = "FilterBT";
            _filterBt.FormatString = "{0:F2}";
            _filterBt.MinValue = 0.05;
            _filterBt.MaxValue = 100;
            _filterBt.DefaultValue = 0.6;
            _filterBt.Value = 0.6;
            _filterBt.RpgProvider = new ConstantStepProvider(0.01);
            _filterBt.StepProvider = new ConstantStepProvider(0.05);

            // This is an offset within ±0.5, so the whole range spans 1.0. Key steps of 0.1 cross
            // it in ten steps from -0.5 to 0.5.
            _clockAdjust = new DoubleParameter();
            _clockAdjust.Key = "ClockAdjustInSymbol";
            _clockAdjust.MinValue = -0.5;
            _clockAdjust.MaxValue = 0.5;
            _clockAdjust.DefaultValue = 0;
            _clockAdjust.Value = 0;
            _clockAdjust.RpgProvider = new ConstantStepProvider(0.01);
            _clockAdjust.StepProvider = new ConstantStepProvider(0.1);
            #endregion

            #region I/Q Tab
            // The value is shown as a whole number with a degree sign and runs from -360 to 360.
            // The 45 key step walks from the 0 default through 45, 90 and so on, while the Rpg
            // step moves by 1.
            _iqRotation = new DoubleParameter();
            _iqRotation.Key = "IqRotation";
            _iqRotation.FormatString = "{0:F0}";
            _iqRotation.FormattedValueSuffix = "°";
            _iqRotation.MinValue = -360;
            _iqRotation.MaxValue = 360;
            _iqRotation.RpgProvider = new ConstantStepProvider(1);
            _iqRotation.StepProvider = new ConstantStepProvider(45d);
            _iqRotation.DefaultValue = 0;
            _iqRotation.Value = 0;

            // IQ normalization starts on and is bound under the CALCulate node in every mode.
            _iqNormalize = new BooleanParameter();
            _iqNormalize.Key = "IqNormalizeState";
            _iqNormalize.DefaultValue = true;
            _iqNormalize.Value = true;

            _r2r1RatioApsk = new DoubleParameter();
            _r2r1RatioApsk.Key = "R2R1Ratio";
            _r2r1RatioApsk.MinValue = 1.25;//5/4 on 32APSK constellation
            _r2r1RatioApsk.MaxValue = 8;
            _r2r1RatioApsk.DefaultValue = 2.84;
            _r2r1RatioApsk.Value = 2.84;

            // The lower bound 1.5625 is the square of the R2R1 lower bound (1.25 × 1.25).
            _r3r1RatioApsk = new DoubleParameter();
            _r3r1RatioApsk.Key = "R3R1Ratio";
            _r3r1RatioApsk.MinValue = 1.5625;
            _r3r1RatioApsk.MaxValue = 10;
            _r3r1RatioApsk.DefaultValue = 5.27;
            _r3r1RatioApsk.Value = 5.27;

            // The low-SNR flag starts off. It is bound under the sense node in every mode.
            _lowSnrFlag = new BooleanParameter();
            _lowSnrFlag.Key = "LowSNRFlag";
            _lowSnrFlag.DefaultValue = false;
            _lowSnrFlag.Value = false;

            _cpmIndexAuto = new BooleanParameter();
            _cpmIndexAuto.Key = "CpmIndexAuto";
            _cpmIndexAuto.DefaultValue = false;
            _cpmIndexAuto.Value = false;

            // Unlike _modulationFormat and the filter types, no members are added to this enum
            // here. It is bound to SCPI only in Vma mode, together with its auto flag.
            _cpmIndex = new EnumParameter<CpmIndex>(true);
            _cpmIndex.Key = "CpmIndex";
            _cpmIndex.DefaultValue = CpmIndex.FourSixteenthsAndFiveSixteenths;
            _cpmIndex.Value = CpmIndex.FourSixteenthsAndFiveSixteenths;
            #endregion I/Q Tab

            #region FSK Tab
            // The offset spans ±1 GHz and starts at 0. It uses the same format string, accuracy,
            // 1000 steps and Rpg ticks setting as the symbol rate.
            _txFreqOffset = new FrequencyParameter();
            _txFreqOffset.Key = "TxFreqOffset";
            _txFreqOffset.MinValue = -1e9;
            _txFreqOffset.MaxValue = 1e9;
            _txFreqOffset.DefaultValue = 0.0;
            _txFreqOffset.Value = 0.0;
            _txFreqOffset.FormatString = "{0:A13}Hz";
            _txFreqOffset.DisplayName = "Tx Freq Offset";
            _txFreqOffset.Accuracy = AccuracyFactory.Complex(12);
            _txFreqOffset.StepProvider = new ConstantStepProvider(1000);
            _txFreqOffset.RpgProvider = new ConstantStepProvider(1000);
            _txFreqOffset.RpgTicksPerRevolution = (int)SequenceTypeEnum.Rpg48PPD;

            // The range is 10 Hz to 1 GHz, with a 20e3 default and 1000 steps. The auto flag below
            // starts on.
            _fskDeviationRef = new FrequencyParameter();
            _fskDeviationRef.Key = "FskDeviationRef";
            _fskDeviationRef.MinValue = 10.0;
            _fskDeviationRef.MaxValue = 1e9;
            _fskDeviationRef.DefaultValue = 20e3;
            _fskDeviationRef.Value = 20e3;
            _fskDeviationRef.StepProvider = new ConstantStepProvider(1000);
            _fskDeviationRef.RpgProvider = new ConstantStepProvider(1000);

            _fskDeviationRefAuto = new BooleanParameter();
            _fskDeviationRefAuto.Key = "FskDeviationRefAuto";
            _fskDeviationRefAuto.DefaultValue = true;
            _fskDeviationRefAuto.Value = true;
            #endregion FSK Tab

            #region RF Tab
            // The anti-aliasing filter flag starts off.
            _antiAlisingFilterState = new BooleanParameter();
            _antiAlisingFilterState.Key = "AntiAliasingFilterState";
            _antiAlisingFilterState.DefaultValue = false;
            _antiAlisingFilterState.Value = false;

            // The minimum is 1000 and the ceiling comes from the same platform lookup as
            // _symbolRate. The Rpg step is 1000, the key step is 10000 and the default is 5e6. It
            // is bound under the service node in ZigBee mode and under the sense node in Vma mode.
            _ifFilterBw = new FrequencyParameter();
            _ifFilterBw.Key = "IfFilterBandwidth";
            _ifFilterBw.MinValue = 1000;
            _ifFilterBw.MaxValue = InfoBwUtils.GetMaxInfoBW(platformDataBase, true);
            _ifFilterBw.RpgProvider = new ConstantStepProvider(1000);
            _ifFilterBw.StepProvider = new ConstantStepProvider(10000);
            _ifFilterBw.DefaultValue = 5e6;
            _ifFilterBw.Value = 5e6;

            _ifFilterState = new BooleanParameter();
            _ifFilterState.Key = "IfFilterState";
            _ifFilterState.DefaultValue = false;
            _ifFilterState.Value = false;

            // The ASK encoding starts at None. In ConnectScpi it is bound, with the
            // modulation-depth reference, only in Vma mode.
            _askEncodeType = new EnumParameter<AskEncodeType>(true);
            _askEncodeType.Key = "AskEncodeType";
            _askEncodeType.DefaultValue = AskEncodeType.None;
            _askEncodeType.Value = AskEncodeType.None;

            // The range is 1 to 100 with a default of 100. Value is copied from DefaultValue so
            // the two start equal.
            _askRefModulationDepth = new DoubleParameter();
            _askRefModulationDepth.Key = "AskModulationDepthRef";
            _askRefModulationDepth.MinValue = 1;
            _askRefModulationDepth.MaxValue = 100;
            _askRefModulationDepth.DefaultValue = 100;
            _askRefModulationDepth.Value = _askRefModulationDepth.DefaultValue;
            #endregion RF Tab

            #region Timing (Sync) Tab
            // Only a lower bound of 1e-5 is set here, and the default is 0.003. The key steps use
            // a logarithmic sequence provider and the Rpg steps come from StepFactory.PPD.
            _burstSearchLength = new TimeParameter();
            _burstSearchLength.Key = "BurstSearchLength";
            _burstSearchLength.MinValue = 1e-5;
            _burstSearchLength.DefaultValue = 0.003;
            _burstSearchLength.Value = 0.003;
            _burstSearchLength.FormatString = "{0:A3}s";
            _burstSearchLength.Accuracy = AccuracyFactory.Fixed(7);
            _burstSearchLength.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
            _burstSearchLength.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.Keysight6);

            _burstSearchState = new BooleanParameter();
            _burstSearchState.Key = "BurstSearchState";
            _burstSearchState.DefaultValue = false;
            _burstSearchState.Value = false;

            // The threshold ranges over ±200 dB and defaults to -15. The sense-node command is
            // attached only in Vma mode, while the service-node alias is registered in every mode.
            _burstSearchThreshold = new DoubleParameter();
            _burstSearchThreshold.Key = "BurstSearchThreshold";
            _burstSearchThreshold.MinValue = -200;
            _burstSearchThreshold.MaxValue = 200;
            _burstSearchThreshold.DefaultValue = -15;
            _burstSearchThreshold.Value = -15;
            _burstSearchThreshold.FormatString = "{0:F2}";
            _burstSearchThreshold.FormattedValueSuffix = "dB";

            // The minimum burst length runs from 1 to 20000 symbols and starts at 501. The maximum
            // below runs from 10 to 1000000 and starts at 100000. Both are bound only under the
            // service node.
            _minBurstLengthInSymbol = new IntParameter();
            _minBurstLengthInSymbol.Key = "MinBurstLengthInSymbol";
            _minBurstLengthInSymbol.MinValue = 1;
            _minBurstLengthInSymbol.MaxValue = 20000;
            _minBurstLengthInSymbol.DefaultValue = 501;
            _minBurstLengthInSymbol.Value = 501;

            _maxBurstLengthInSymbol = new IntParameter();
            _maxBurstLengthInSymbol.Key = "MaxBurstLengthInSymbol";
            _maxBurstLengthInSymbol.MinValue = 10;
            _maxBurstLengthInSymbol.MaxValue = 1000000;
            _maxBurstLengthInSymbol.DefaultValue = 100000;
            _maxBurstLengthInSymbol.Value = 100000;

            // The sync-search state and offset are kept only in settings files.
            _syncSearchState = new BooleanParameter();
            _syncSearchState.Key = "SyncSearchState";
            _syncSearchState.DefaultValue = false;
            _syncSearchState.Value = false;
            _syncSearchState.SaveRecallType = SaveRecallType.OnlyInSettingsFile;

            // The offset range -32768 to 32767 matches that of a signed 16-bit integer.
            _syncSearchOffset = new IntParameter();
            _syncSearchOffset.Key = "SyncSearchOffset";
            _syncSearchOffset.MinValue = -32768;
            _syncSearchOffset.MaxValue = 32767;
            _syncSearchOffset.DefaultValue = 0;
            _syncSearchOffset.Value = 0;
            _syncSearchOffset.SaveRecallType = SaveRecallType.OnlyInSettingsFile;

            // The pattern is limited to 320 characters with surrounding whitespace trimmed, and
            // defaults to "00". It gets a SCPI command only when paramsConfig reports sync search
            // as available, and not in the ZigBee-only block.
            _syncPattern = new StringParameter();
            _syncPattern.Key = "SyncPattern";
            _syncPattern.DefaultValue = "00";
            _syncPattern.Value = _syncPattern.DefaultValue;
            _syncPattern.MaximumLength = 320;
            _syncPattern.TrimWhitespace = true;
            _syncPattern.SaveRecallType = SaveRecallType.OnlyInSettingsFile;
            #endregion Timing (Sync) Tab

            #region Equalizer Tab
            // Every equalizer parameter picks its disabled message from mode: the ZWave resource
            // text in ZigBee mode, the current-format text otherwise. This class only stores the
            // message and never disables the parameters itself.
            _eqFilterState = new BooleanParameter();
            _eqFilterState.Key = "EqualizerState";
            _eqFilterState.DefaultValue = false;
            _eqFilterState.Value = false;
            _eqFilterState.DisabledErrorMessage = mode == MeasMode.ZigBee ? SoftpanelResources.EqualizerNotAvailForZWave : SoftpanelResources.EqualizerNotAvailForCurrentFormat;
            _eqFilterState.SaveRecallType = SaveRecallType.OnlyInSettingsFile;

            _eqFilterHoldState = new BooleanParameter();
            _eqFilterHoldState.Key = "EqualizerHoldState";
            _eqFilterHoldState.DefaultValue = false;
            _eqFilterHoldState.Value = false;
            _eqFilterHoldState.DisabledErrorMessage = mode == MeasMode.ZigBee ? SoftpanelResources.EqualizerNotAvailForZWave : SoftpanelResources.EqualizerNotAvailForCurrentFormat;
            _eqFilterHoldState.SaveRecallType = SaveRecallType.OnlyInSettingsFile;

            // The range is 3 to 99 with a default of 21. Both the Rpg step of 2 and the key step
            // of 10 are even, so stepping from the odd default lands only on odd lengths, for
            // example 21 → 23 or 21 → 31.
            _eqFilterLength = new IntParameter();
            _eqFilterLength.Key = "EqualizerLength";
            _eqFilterLength.DisplayName = "Filter Length";
            _eqFilterLength.FormatString = "{0:F0}";
            _eqFilterLength.FormattedValueSuffix = "symbols";
            _eqFilterLength.MinValue = 3;
            _eqFilterLength.MaxValue = 99;
            _eqFilterLength.DefaultValue = 21;
            _eqFilterLength.Value = 21;
            _eqFilterLength.SaveRecallType = SaveRecallType.OnlyInSettingsFile;
            _eqFilterLength.StepProvider = new ConstantStepProvider(10);
            _eqFilterLength.RpgProvider = new ConstantStepProvider(2);
            _eqFilterLength.RpgTicksPerRevolution = (int)SequenceTypeEnum.Rpg10PPD;
            _eqFilterLength.DisabledErrorMessage = mode == MeasMode.ZigBee ? SoftpanelResources.EqualizerNotAvailForZWave : SoftpanelResources.EqualizerNotAvailForCurrentFormat;

            // Convergence spans 1e-6 to 1e7 and is shown with six decimals. Both the key and Rpg
            // steps use YLogRatioStepProvider.
            _eqFilterConvergence = new DoubleParameter();
            _eqFilterConvergence.Key = "EqualizerConvergence";
            _eqFilterConvergence.DisplayName = "Convergence";
            _eqFilterConvergence.FormatString = "{0:F6}";
            _eqFilterConvergence.MaxValue = 1e7;
            _eqFilterConvergence.MinValue = 1e-6;
            _eqFilterConvergence.DefaultValue = 1.0;
            _eqFilterConvergence.Value = 1.0;
            _eqFilterConvergence.SaveRecallType = SaveRecallType.OnlyInSettingsFile;
            _eqFilterConvergence.StepProvider = new YLogRatioStepProvider();
            _eqFilterConvergence.RpgProvider = new YLogRatioStepProvider();
            _eqFilterConvergence.RpgTicksPerRevolution = (int)SequenceTypeEnum.Rpg48PPD;
            _eqFilterConvergence.DisabledErrorMessage = mode == MeasMode.ZigBee ? SoftpanelResources.EqualizerNotAvailForZWave : SoftpanelResources.EqualizerNotAvailForCurrentFormat;

            // The reset flag gets the same mode-dependent disabled message as the other equalizer
            // parameters. It is not among the equalizer commands bound in ConnectScpi.
            _eqFilterReset = new BooleanParameter();
            _eqFilterReset.Key = "EqualizerReset";
            _eqFilterReset.DefaultValue = false;
            _eqFilterReset.Value = _eqFilterReset.DefaultValue;
            _eqFilterReset.SaveRecallType = SaveRecallType.SaveOnly;
            _eqFilterReset.DisabledErrorMessage = mode == MeasMode.ZigBee ? SoftpanelResources.EqualizerNotAvailForZWave : SoftpanelResources.EqualizerNotAvailForCurrentFormat;
            #endregion Equalizer Tab            

            #region Display Tab - FFT parameters, 
            // The FFT window defaults to FlatTop. It is bound under the sense node in every mode.
            _fftWindowType = new EnumParameter<FftWindowType>(true);
            _fftWindowType.Key = "FftWindowType";
            _fftWindowType.DefaultValue = FftWindowType.FlatTop;
            _fftWindowType.Value = FftWindowType.FlatTop;
            #endregion

            #region arb sample rate
            // Arbitrary sample rate starts off. It gets a service-node command only when
            // paramsConfig reports it as available.
            _enableArbitrarySampleRate = new BooleanParameter();
            _enableArbitrarySampleRate.Key = "EnableArbitrarySampleRate";
            _enableArbitrarySampleRate.DefaultValue = false;
            _enableArbitrarySampleRate.Value = false;
            #endregion

            #region Spectrum Inversion
            // Members are added explicitly, in order: enum value, display name, SCPI mnemonic and
            // a trailing number. In the mnemonic the uppercase letters form the short form, so
            // NORM and NORMAL are both accepted.
            _spectrumInversionType = new EnumParameter<SpectrumType>();
            _spectrumInversionType.Key = "SpectrumInversionType";
            _spectrumInversionType.Members.Add(new EnumMemberInfo(SpectrumType.Normal, "Normal", "NORMal", 0));
            _spectrumInversionType.Members.Add(new EnumMemberInfo(SpectrumType.Invert, "Invert", "INVert", 1));
            _spectrumInversionType.DefaultValue = SpectrumType.Normal;
            _spectrumInversionType.Value = _spectrumInversionType.DefaultValue;
            _spectrumInversionType.SaveRecallType = SaveRecallType.OnlyInSettingsFile;

            #endregion Spectrum Inversion method

            #region Bit Recovery
            // The capture time has a lower bound of 1e-4 and a default of 5e-4. No upper bound is
            // set here.
            _captureTime = new TimeParameter();
            _captureTime.Key = "CaptureTime";
            _captureTime.MinValue = 1e-4;
            _captureTime.DefaultValue = 5e-4;
            _captureTime.Value = 5e-4;
            _captureTime.FormatString = "{0:A3}s";
            _captureTime.Accuracy = AccuracyFactory.Fixed(7);

            // The bit-order flag starts off. It is bound under the service node only in Vma mode.
            _isLsbf = new BooleanParameter();
            _isLsbf.Key = "IsLeastSignificantBitFirst";
            _isLsbf.DefaultValue = false;
            _isLsbf.Value = false;

            // Client code words start on. They are bound only when paramsConfig reports them as
            // available.
            _useClientCodeWords = new BooleanParameter();
            _useClientCodeWords.Key = "UseClientCodeWords";
            _useClientCodeWords.DefaultValue = true;
            _useClientCodeWords.Value = true;
            #endregion Bit Recovery

            #region Vector Tab

            // The two normalization choices use the mnemonics PEAK and RMS. PeakMag is the
            // default.
            _normalizeConstlnType = new EnumParameter<ConstlnNormalizeType>();
            _normalizeConstlnType.Key = "ConstlnNormalizeType";
            _normalizeConstlnType.Members.Add(new EnumMemberInfo(ConstlnNormalizeType.PeakMag,"Peak Mag","PEAK",0));
            _normalizeConstlnType.Members.Add(new EnumMemberInfo(ConstlnNormalizeType.RmsPower, "RMS Power", "RMS", 1));
            _normalizeConstlnType.DefaultValue = ConstlnNormalizeType.PeakMag;
            _normalizeConstlnType.Value = _normalizeConstlnType.DefaultValue;
            _normalizeConstlnType.SaveRecallType = SaveRecallType.OnlyInSettingsFile;

            // IQ offset compensation starts on. Its disabled error number is the
            // conflicting-setting status, paired with a fixed English message.
            _compensateIqOffset = new BooleanParameter();
            _compensateIqOffset.Key = "IsCompensateIqOffset";
            _compensateIqOffset.DefaultValue = true;
            _compensateIqOffset.Value = true;
            _compensateIqOffset.DisabledErrorNumber = ScpiStatusNumber.ExecutionConflictingSetting;
            _compensateIqOffset.DisabledErrorMessage = "The selected format doesn't support IQ offset compensation.";

            // This uses the same conflicting-setting error number as _compensateIqOffset, but
            // takes its message from SoftpanelResources. It is bound only in Vma mode.
            _evmNormalizationRef = new EnumParameter<NormalizationReference>(true)
            {
                Key = "EvmNormalizationReference",
                DefaultValue = NormalizationReference.ConstellationMaximum,
                Value = NormalizationReference.ConstellationMaximum,
                SaveRecallType = SaveRecallType.OnlyInSettingsFile,
                DisabledErrorNumber = ScpiStatusNumber.ExecutionConflictingSetting,
                DisabledErrorMessage = SoftpanelResources.AvailableForFormatWithMultiMagLevel
            };

            // Droop compensation starts off. It is bound under the service node in every mode.
            _compensateDroop = new BooleanParameter();
            _compensateDroop.Key = "IsCompensateDroop";
            _compensateDroop.DefaultValue = false;
            _compensateDroop.Value = false;
            #endregion Rms Tab

            #region Limits Tab
            // Limit testing starts off, is kept only in settings files, and is bound under
            // CALCulate in every mode.
            _limitTestState = new BooleanParameter();
            _limitTestState.Key = "IsLimitTestOn";
            _limitTestState.DefaultValue = false;
            _limitTestState.Value = false;
            _limitTestState.SaveRecallType = SaveRecallType.OnlyInSettingsFile;

            // The frequency-error and clock-error units both default to Hertz. Each is bound only
            // when its own paramsConfig flag is set.
            _freqErrorTestUnit = new EnumParameter<HertzPpm>(true);
            _freqErrorTestUnit.Key = "FreqErrorTestUnit";
            _freqErrorTestUnit.DefaultValue = HertzPpm.Hertz;
            _freqErrorTestUnit.Value = HertzPpm.Hertz;
            _freqErrorTestUnit.SaveRecallType = SaveRecallType.OnlyInSettingsFile;

            _clockErrorTestUnit = new EnumParameter<HertzPpm>(true);
            _clockErrorTestUnit.Key = "ClockErrorTestUnit";
            _clockErrorTestUnit.DefaultValue = HertzPpm.Hertz;
            _clockErrorTestUnit.Value = HertzPpm.Hertz;
            _clockErrorTestUnit.SaveRecallType = SaveRecallType.OnlyInSettingsFile;

            // The power limit spans ±200 in dBm, its internal unit, and defaults to -50. The key
            // step is 1 and the Rpg step is 0.1.
            _txPowerLimit = new AmplitudeParameter();
            _txPowerLimit.DisabledErrorMessage = "";
            _txPowerLimit.EntryQuantizer = null;
            _txPowerLimit.FormatString = "{0:F2}dBm";
            _txPowerLimit.Key = "TxPowerAvgLimit";
            _txPowerLimit.MaxValue = 200;
            _txPowerLimit.MinValue = -200;
            _txPowerLimit.DefaultValue = -50;
            _txPowerLimit.Value = -50;
            _txPowerLimit.InternalUnit = AntennaAmplitudeUnit.dBm;
            _txPowerLimit.Accuracy = AccuracyFactory.Fixed(1);
            _txPowerLimit.StepProvider = new ConstantStepProvider(1);
            _txPowerLimit.RpgProvider = new ConstantStepProvider(0.1);
            _txPowerLimit.DisplayName = "Tx Power Limit";

            // The RMS EVM and RMS offset EVM limits are percentages from 0 to 100, defaulting to
            // 35. The offset form is bound only when paramsConfig reports it as available.
            _rmsEvmLimit = new DoubleParameter();
            _rmsEvmLimit.DisabledErrorMessage = "";
            _rmsEvmLimit.EntryQuantizer = null;
            _rmsEvmLimit.FormatString = "{0:A5}";
            _rmsEvmLimit.Key = "RmsEvmAvgLimit";
            _rmsEvmLimit.MaxValue = 100;
            _rmsEvmLimit.MinValue = 0;
            _rmsEvmLimit.DefaultValue = 35;
            _rmsEvmLimit.Value = 35;
            _rmsEvmLimit.Accuracy = AccuracyFactory.Fixed(1);
            _rmsEvmLimit.StepProvider = new ConstantStepProvider(0.1);
            _rmsEvmLimit.RpgProvider = new ConstantStepProvider(0.1);
            _rmsEvmLimit.DisplayName = "RMS EVM Limit";
            _rmsEvmLimit.FormattedValueSuffix = "%";

            _rmsOffsetEvmLimit = new DoubleParameter();
            _rmsOffsetEvmLimit.DisabledErrorMessage = "";
            _rmsOffsetEvmLimit.EntryQuantizer = null;
            _rmsOffsetEvmLimit.FormatString = "{0:A5}";
            _rmsOffsetEvmLimit.Key = "RmsOffsetEvmAvgLimit";
            _rmsOffsetEvmLimit.MaxValue = 100;
            _rmsOffsetEvmLimit.MinValue = 0;
            _rmsOffsetEvmLimit.DefaultValue = 35;
            _rmsOffsetEvmLimit.Value = 35;
            _rmsOffsetEvmLimit.Accuracy = AccuracyFactory.Fixed(1);
            _rmsOffsetEvmLimit.StepProvider = new ConstantStepProvider(0.1);
            _rmsOffsetEvmLimit.RpgProvider = new ConstantStepProvider(0.1);
            _rmsOffsetEvmLimit.DisplayName = "RMS Offset EVM Limit";
            _rmsOffsetEvmLimit.FormattedValueSuffix = "%";

            // Frequency and clock error limits each come in two forms. The Hz form spans 0 to
            // 500e3 and defaults to 100. The ppm form has the same range, defaults to 40 and shows
            // two decimals. Each form is bound to its own SCPI leaf only when its own paramsConfig
            // flag is set.
            _freqErrorLimitInHz = new DoubleParameter();
            _freqErrorLimitInHz.DisabledErrorMessage = "";
            _freqErrorLimitInHz.EntryQuantizer = null;
            _freqErrorLimitInHz.FormatString = "{0:A5}";
            _freqErrorLimitInHz.Key = "RmsFreqErrorAvgLimitInHz";
            _freqErrorLimitInHz.MaxValue = 500e3;
            _freqErrorLimitInHz.MinValue = 0;
            _freqErrorLimitInHz.DefaultValue = 100;
            _freqErrorLimitInHz.Value = 100;
            _freqErrorLimitInHz.Accuracy = AccuracyFactory.Fixed(0);
            _freqErrorLimitInHz.StepProvider = new ConstantStepProvider(100);
            _freqErrorLimitInHz.RpgProvider = new ConstantStepProvider(1);
            _freqErrorLimitInHz.DisplayName = "Freq Error Limit";
            _freqErrorLimitInHz.FormattedValueSuffix = "Hz";

            _freqErrorLimitInPpm = new DoubleParameter();
            _freqErrorLimitInPpm.DisabledErrorMessage = "";
            _freqErrorLimitInPpm.EntryQuantizer = null;
            _freqErrorLimitInPpm.FormatString = "{0:F2}";
            _freqErrorLimitInPpm.Key = "RmsFreqErrorAvgLimitInPpm";
            _freqErrorLimitInPpm.MaxValue = 500e3;
            _freqErrorLimitInPpm.MinValue = 0;
            _freqErrorLimitInPpm.DefaultValue = 40;
            _freqErrorLimitInPpm.Value = 40;
            _freqErrorLimitInPpm.Accuracy = AccuracyFactory.Fixed(1);
            _freqErrorLimitInPpm.StepProvider = new ConstantStepProvider(1);
            _freqErrorLimitInPpm.RpgProvider = new ConstantStepProvider(0.1);
            _freqErrorLimitInPpm.DisplayName = "Freq Error Limit";
            _freqErrorLimitInPpm.FormattedValueSuffix = "ppm";

            _clkErrorLimitInHz = new DoubleParameter();
            _clkErrorLimitInHz.DisabledErrorMessage = "";
            _clkErrorLimitInHz.EntryQuantizer = null;
            _clkErrorLimitInHz.FormatString = "{0:A5}";
            _clkErrorLimitInHz.Key = "RmsClockErrorAvgLimitInHz";
            _clkErrorLimitInHz.MaxValue = 500e3;
            _clkErrorLimitInHz.MinValue = 0;
            _clkErrorLimitInHz.DefaultValue = 100;
            _clkErrorLimitInHz.Value = 100;
            _clkErrorLimitInHz.Accuracy = AccuracyFactory.Fixed(0);
            _clkErrorLimitInHz.StepProvider = new ConstantStepProvider(100);
            _clkErrorLimitInHz.RpgProvider = new ConstantStepProvider(1);
            _clkErrorLimitInHz.DisplayName = "Clock Error Limit";
            _clkErrorLimitInHz.FormattedValueSuffix = "Hz";

            _clkErrorLimitInPpm = new DoubleParameter();
            _clkErrorLimitInPpm.DisabledErrorMessage = "";
            _clkErrorLimitInPpm.EntryQuantizer = null;
            _clkErrorLimitInPpm.FormatString = "{0:F2}";
            _clkErrorLimitInPpm.Key = "RmsClockErrorAvgLimitInPpm";
            _clkErrorLimitInPpm.MaxValue = 500e3;
            _clkErrorLimitInPpm.MinValue = 0;
            _clkErrorLimitInPpm.DefaultValue = 40;
            _clkErrorLimitInPpm.Value = 40;
            _clkErrorLimitInPpm.Accuracy = AccuracyFactory.Fixed(1);
            _clkErrorLimitInPpm.StepProvider = new ConstantStepProvider(1);
            _clkErrorLimitInPpm.RpgProvider = new ConstantStepProvider(0.1);
            _clkErrorLimitInPpm.DisplayName = "Clock Error Limit";
            _clkErrorLimitInPpm.FormattedValueSuffix = "ppm";


            // The disabled message ties this limit to FSK reference deviation being Auto. This
            // class sets only the message, not the disabling. The range is 0 to 100 percent with a
            // default of 20.
            _deviationOffsetLimit = new DoubleParameter();
            _deviationOffsetLimit.DisabledErrorMessage = "It's not available while FSK Reference Deviation is Auto.";
            _deviationOffsetLimit.EntryQuantizer = null;
            _deviationOffsetLimit.FormatString = "{0:A5}";
            _deviationOffsetLimit.Key = "DeviationAccuracyLimit";
            _deviationOffsetLimit.MaxValue = 100;
            _deviationOffsetLimit.MinValue = 0;
            _deviationOffsetLimit.DefaultValue = 20;
            _deviationOffsetLimit.Value = 20;
            _deviationOffsetLimit.Accuracy = AccuracyFactory.Fixed(1);
            _deviationOffsetLimit.StepProvider = new ConstantStepProvider(0.1);
            _deviationOffsetLimit.RpgProvider = new ConstantStepProvider(0.1);
            _deviationOffsetLimit.DisplayName = "Deviation Offset Limit";
            _deviationOffsetLimit.FormattedValueSuffix = "%";
            #endregion Limits Tab

            #region EVM Tab
            // This starts on and is kept only in settings files.
            _isUseOnlyDecisionsForEvmCalc = new BooleanParameter();
            _isUseOnlyDecisionsForEvmCalc.Key = "IsUseOnlyDecisionsForEvmCalc";
            _isUseOnlyDecisionsForEvmCalc.DefaultValue = true;
            _isUseOnlyDecisionsForEvmCalc.Value = true;
            _isUseOnlyDecisionsForEvmCalc.SaveRecallType = SaveRecallType.OnlyInSettingsFile;
            #endregion

            #region Summary Tab
            // Meas time and actual acquisition time both start at zero, and no range is set for
            // either.
            _measIntvlTime = new TimeParameter();
            _measIntvlTime.Key = "MeasIntervalTime";
            _measIntvlTime.DisplayName = "Meas Time";
            _measIntvlTime.FormatString = "{0:A4}s";
            _measIntvlTime.DefaultValue = 0.0f;
            _measIntvlTime.Value = 0.0f;

            _actualAcqTime = new TimeParameter();
            _actualAcqTime.Key = "ActualAcqTime";
            _actualAcqTime.DisplayName = "Actual Acq Time";
            _actualAcqTime.FormatString = "{0:A4}s";
            _actualAcqTime.DefaultValue = 0.0f;
            _actualAcqTime.Value = 0.0f;

            // The value is stored as a double but formatted with F0, so it displays as a whole
            // number.
            _evmCalcStartIndexInSymbol = new DoubleParameter();
            _evmCalcStartIndexInSymbol.Key = "EvmCalcStartIndexInSymbol";
            _evmCalcStartIndexInSymbol.DisplayName = "EVM Calc Start Index";
            _evmCalcStartIndexInSymbol.FormatString = "{0:F0}";
            _evmCalcStartIndexInSymbol.DefaultValue = 0.0;
            _evmCalcStartIndexInSymbol.Value = 0.0;
            #endregion Summary
        }

        /// <summary>
        /// Returns a new list on every call, in the order the members are added. Each entry holds
        /// the enum value, a name, a lambda for display text, a SCPI mnemonic and a number. The
        /// numbers skip 2, 4 and 8 to 10, so they differ from list positions. Only Edge carries a
        /// disabled message.
        /// </summary>
        protected virtual List<EnumMemberInfo> ConfigMeasFilterMembers()
        {
            var list = new List<EnumMemberInfo>();

            // The display text is read inside a lambda that ignores its argument, so the resource
            // string is looked up each time the lambda runs rather than once here.
            var emiMeasNone = new EnumMemberInfo(MeasFilterType.None, "None", value => EnumDisplayNames.None, "NONE", 0);
            list.Add(emiMeasNone);

            var emiMeasRect = new EnumMemberInfo(MeasFilterType.Rectangular, "Rectangular", value => EnumDisplayNames.FilterTypeRectangular, "RECTangle", 1);
            list.Add(emiMeasRect);

            var emiMeasRRCos = new EnumMemberInfo(MeasFilterType.RootRaisedCosine, "RootRaisedCosine", value => EnumDisplayNames.FilterTypeRootRaisedCosine, "RRCosine", 3);
            list.Add(emiMeasRRCos);

            var emiMeasGauss = new EnumMemberInfo(MeasFilterType.Gaussian, "Gaussian", value => EnumDisplayNames.FilterTypeGaussian, "GAUSsian", 5);
            list.Add(emiMeasGauss);

            var emiMeasDefined = new EnumMemberInfo(MeasFilterType.UserDefined, "UserDefined", value => EnumDisplayNames.CommonUserDefined, "USER", 6);
            list.Add(emiMeasDefined);

            var emiMeasLowPass = new EnumMemberInfo(MeasFilterType.LowPass, "LowPass", value => EnumDisplayNames.FilterTypeLowPass, "LPASs", 7);
            list.Add(emiMeasLowPass);

            // Unlike the display text, the disabled message is computed immediately by calling the
            // resource method while the member is built.
            var emiMeasEdge = new EnumMemberInfo(MeasFilterType.Edge, "Edge", value => EnumDisplayNames.FilterTypeEdge, "EDGE", 11)
            {
                DisabledErrorMessage = SoftpanelResources.Methods.EdgeAvailWhileEdge()
            };
            list.Add(emiMeasEdge);

            return list;
        }

        /// <summary>
        /// Returns a new list on every call. Several mnemonics match the measurement-filter list,
        /// but the trailing numbers for the same filter differ between the lists; Rectangular, for
        /// example, has 0 here and 1 there. The numbers skip 3, 6 to 8 and 10.
        /// </summary>
        protected virtual List<EnumMemberInfo> ConfigRefFilterMembers()
        {
            var list = new List<EnumMemberInfo>();

            var emiRefFilterRectangular = new EnumMemberInfo(RefFilterType.Rectangular, "Rectangular", value => EnumDisplayNames.FilterTypeRectangular, "RECTangle", 0);
            list.Add(emiRefFilterRectangular);

            var emiRefFilterRaisedCos = new EnumMemberInfo(RefFilterType.RaisedCosine, "RaisedCosine", value => EnumDisplayNames.FilterTypeRaisedCosine, "RCOSine", 1);
            list.Add(emiRefFilterRaisedCos);

            var emiRefFilterRootRaisedCos = new EnumMemberInfo(RefFilterType.RootRaisedCosine, "RootRaisedCosine", value => EnumDisplayNames.FilterTypeRootRaisedCosine, "RRCosine", 2);
            list.Add(emiRefFilterRootRaisedCos);

            var emiRefFilterGauss = new EnumMemberInfo(RefFilterType.Gaussian, "Gaussian", value => EnumDisplayNames.FilterTypeGaussian, "GAUSsian", 4);
            list.Add(emiRefFilterGauss);

            var emiRefFilterDefined = new EnumMemberInfo(RefFilterType.UserDefined, "UserDefined", value => EnumDisplayNames.CommonUserDefined, "USER", 5);
            list.Add(emiRefFilterDefined);

            var emiRefFilterEdge = new EnumMemberInfo(RefFilterType.Edge, "Edge", value => EnumDisplayNames.FilterTypeEdge, "EDGE", 9)
            {
                DisabledErrorMessage = SoftpanelResources.Methods.EdgeAvailWhileEdge()
            };
            list.Add(emiRefFilterEdge);

            var emiRefFilterHalfSine = new EnumMemberInfo(RefFilterType.HalfSine, "HalfSine", value => EnumDisplayNames.FilterTypeHalfSine, "HSINe", 11);
            list.Add(emiRefFilterHalfSine);

            // REC1, RC3 and RC4 each take their disabled message from a CPM-related resource
            // method, and SOQPSKTG takes its message from a shaped-OQPSK one. Each message is
            // computed when the list is built.
            var emiRefFilterRectOneSymbol = new EnumMemberInfo(RefFilterType.RectangularOneSymbolDuration, "REC1", value => EnumDisplayNames.FilterTypeRectOneSymbolDuration, "F1REC", 12)
            {
                DisabledErrorMessage = SoftpanelResources.Methods.Rec1AvailWhileCpm()
            };
            list.Add(emiRefFilterRectOneSymbol);

            var emiRefFilterRcThreeSymbol = new EnumMemberInfo(RefFilterType.RaisedCosineThreeSymbolDuration, "RC3", value => EnumDisplayNames.FilterTypeRcThreeSymbolDuration, "F3RC", 13)
            {
                DisabledErrorMessage = SoftpanelResources.Methods.Rc3AvailWhileCpm()
            };
            list.Add(emiRefFilterRcThreeSymbol);

            var emiRefFilterSoqpskTg = new EnumMemberInfo(RefFilterType.ShapedOffsetQpskTGIrig10604, "SOQPSKTG", value => EnumDisplayNames.FilterTypeSoqpskTg, "SOQPSKTG", 14)
            {
                DisabledErrorMessage = SoftpanelResources.Methods.SoqpskTgAvailWhileShapedOqpsk()
            };
            list.Add(emiRefFilterSoqpskTg);

            var emiRefFilterRcFourSymbol = new EnumMemberInfo(RefFilterType.RaisedCosineFourSymbolDuration, "RC4", value => EnumDisplayNames.FilterTypeRcFourSymbolDuration, "F4RC", 15)
            {
                DisabledErrorMessage = SoftpanelResources.Methods.Rc4AvailWhileCpm()
            };
            list.Add(emiRefFilterRcFourSymbol);

            // The last member carries no disabled message, like the first five.
            var emiRefFilterApcoP2Rc = new EnumMemberInfo(RefFilterType.ApcoPhase2RaisedCosine, "ApcoP2Rc", value => EnumDisplayNames.FilterTypeRcApcoPhase2, "APCOP2RC", 16);
            list.Add(emiRefFilterApcoP2Rc);

            return list;
        }
        #endregion Creating All Parameters

        #region Set Default Values
        /// <summary>
        /// This empty hook runs after every parameter exists and before any SCPI binding. An
        /// override therefore sees all the parameters but none of the command bindings.
        /// </summary>
        protected virtual void SetDefaultValues()
        {
        }
        #endregion Set Default Values

        #region SCPI Connection

        /// <summary>
        /// Builds three root paths from measNode and attaches commands with SetScpiCommand and
        /// SetScpiCommandAlias. Many bindings depend on IoUtils, on mode (ZigBee or Vma) or on
        /// paramsConfig flags, so in a given configuration a parameter can end up with no command.
        /// The state argument is not read here.
        /// </summary>
        protected virtual void ConnectScpi(IDataDictionary state, string measNode, IMeasParamsConfig paramsConfig, MeasMode mode)
        {
            // Square brackets mark optional SCPI keywords. With a node NODE, the symbol-rate
            // command accepts both :SENSe:NODE:SRATe and :NODE:SRATe.
            var senNode = "[:SENSe]:" + measNode;
            var calNode = "CALCulate:" + measNode;
            // Service commands accept both SERVice:PRODuction:NODE and SERVice:NODE, because
            // PRODuction is optional.
            var tmNode = "SERVice[:PRODuction]:" + measNode;

            #region Meas
            if (IoUtils.IFGainIsAvailable)
            {
                SetScpiCommand(_ifGain, senNode + ":IF:GAIN[:STATe]");
                SetScpiCommand(_ifGainAutoMan, senNode + ":IF:GAIN:AUTO[:STATe]");
            }
            #endregion Meas

            #region Symbol Rate
            SetScpiCommand(_modulationFormat, senNode + ":MODulation");
            SetScpiCommand(_symbolRate, senNode + ":SRATe");
            SetScpiCommand(_pointPerSymbol, senNode + ":PPSYmbol");
            SetScpiCommand(_measInterval, senNode + ":SWEep:POINts");

            // The burst search length and state use the sense node. The minimum and maximum burst
            // lengths exist only under the service node.
            SetScpiCommand(_burstSearchLength, senNode + ":SYNC:SLENgth");
            SetScpiCommand(_burstSearchState, senNode + ":SYNC:BURSt[:STATe]");
            SetScpiCommand(_minBurstLengthInSymbol, tmNode + ":SYNC:BURSt:MINLength");
            SetScpiCommand(_maxBurstLengthInSymbol, tmNode + ":SYNC:BURSt:MAXLength");
            // This runs before the sync-search and measurement-filter blocks below. Those blocks
            // can pass the same parameters to SetScpiCommand again with sense-node paths.
            if (mode == MeasMode.ZigBee)
            {
                SetScpiCommand(_syncSearchState, tmNode + ":SYNC:SWORd[:STATe]");
                SetScpiCommand(_syncSearchOffset, tmNode + ":SYNC:SWORd:OFFSet");
                SetScpiCommand(_measFilterType, tmNode + ":FILTer:MEASurement");
                SetScpiCommand(_ifFilterState, tmNode + ":MCFilter[:STATe]");
                SetScpiCommand(_ifFilterBw, tmNode + ":MCFilter:BANDwidth");
            }
            // In ZigBee mode with sync search available, _syncSearchState and _syncSearchOffset
            // are each passed to SetScpiCommand twice: first with the service path above, then
            // with these sense paths.
            if (paramsConfig.IsSyncSearchAvailable)
            {
                SetScpiCommand(_syncSearchState, senNode + ":SYNC:SWORd[:STATe]");
                SetScpiCommand(_syncSearchOffset, senNode + ":SYNC:SWORd:OFFSet");
                SetScpiCommand(_syncPattern, senNode + ":SYNC:SWORd:PATTern");
            }
            #endregion Symbol Rate

            #region Measurement Filter
            // In ZigBee mode with measurement filters available, _measFilterType is likewise
            // passed twice, once with the service path and once with the sense path.
            if (paramsConfig.IsMeasFiltersAvailable)
            {
                SetScpiCommand(_measFilterType, senNode + ":FILTer:MEASurement");
            }
            SetScpiCommand(_refFilterType, senNode + ":FILTer:REFerence");
            SetScpiCommand(_filterAlpha, senNode + ":FILTer:ALPHa");
            SetScpiCommand(_filterBt, senNode + ":FILTer:BT");
            // The coupling flag is bound under CALCulate with a :PPSYmbol:COUPle leaf, not under
            // the sense node.
            SetScpiCommand(_gainImbQuadSkewCoupling, calNode + ":PPSYmbol:COUPle");
            SetScpiCommand(_clockAdjust, senNode + ":CADJust");
            #endregion

            #region I/Q Tab
            SetScpiCommand(_lowSnrFlag, senNode + ":LSNR");
            SetScpiCommand(_iqNormalize, calNode + ":NORMalize");
            // These parameters get their primary commands only in Vma mode. In other modes they
            // still exist and keep their defaults.
            if (mode == MeasMode.Vma)
            {
                SetScpiCommand(_iqRotation, calNode + ":IQRotation");
                SetScpiCommand(_r2r1RatioApsk, senNode + ":APSK:R2Ratio");
                SetScpiCommand(_r3r1RatioApsk, senNode + ":APSK:R3Ratio");
                SetScpiCommand(_cpmIndex, senNode + ":CPMindex");
                SetScpiCommand(_cpmIndexAuto, senNode + ":CPMindex:AUTO");
                SetScpiCommand(_evmNormalizationRef, senNode + ":COMPensate:NREFerence");
                SetScpiCommand(_isLsbf, tmNode + ":BITVector:LSBF");
                SetScpiCommand(_askEncodeType, tmNode + ":ASK:ENCode");
                SetScpiCommand(_askRefModulationDepth, tmNode + ":ASK:MDEPth:REFerence");
                SetScpiCommand(_compensateIqOffset, calNode + ":COMPensate:IQOFfset[:STATe]");
                SetScpiCommand(_burstSearchThreshold, senNode + ":SYNC:BURSt:THREshold");
                SetScpiCommand(_ifFilterState, senNode + ":MCFilter[:STATe]");
                SetScpiCommand(_ifFilterBw, senNode + ":MCFilter:BANDwidth");
            }

            // The service-node alias is registered in every mode, while the CALCulate form above
            // is attached only in Vma mode.
            SetScpiCommandAlias(_compensateIqOffset, tmNode + ":COMPensate:IQOFfset[:STATe]");
            SetScpiCommand(_compensateDroop, tmNode + ":COMPensate:DROop");

            // Like the IQ offset alias, this is registered in every mode, but the sense-node
            // command is attached only in Vma mode.
            SetScpiCommandAlias(_burstSearchThreshold, tmNode + ":SYNC:BURSt:THREshold");
            #endregion
            
            #region Spectrum Inversion
            // Spectrum inversion is bound only under the service node, in every mode.
            SetScpiCommand(_spectrumInversionType, tmNode + ":SPECtrum");

            #endregion

            #region FSK Tab
            SetScpiCommand(_txFreqOffset, senNode + ":FSK:TXFRequency:OFFSet");
            SetScpiCommand(_fskDeviationRef, senNode + ":FSK:DEViation:REFerence");
            SetScpiCommand(_fskDeviationRefAuto, senNode + ":FSK:DEViation:REFerence:AUTO");
            #endregion FSK Tab

            #region Display Tab - FFT
            SetScpiCommand(_fftWindowType, senNode + ":FFT:WINDow:TYPE");
            #endregion Display Tab - FFT

            #region Bit Recovery
            // Client code words get a command only when paramsConfig allows it, so outside that
            // case the parameter keeps its default of true.
            if (paramsConfig.IsClientCodeWordAvailable)
            {
                SetScpiCommand(_useClientCodeWords, senNode + ":CWORd:CUSTom");
            }
            #endregion Bit Recovery

            #region Arb sample rate
            if (paramsConfig.IsArbitrarySamplingAvailable)
            {
                SetScpiCommand(_enableArbitrarySampleRate, tmNode + ":ARBSample:ENABle");
            }
            #endregion Arb sample rate

            #region Equalizer
            // The four equalizer commands are attached in every mode. The equalizer's mode
            // dependence shows only in the disabled messages chosen in CreateParameters.
            SetScpiCommand(_eqFilterState, senNode + ":EQUalization:STATe");
            SetScpiCommand(_eqFilterLength, senNode + ":EQUalization:FLENgth");
            SetScpiCommand(_eqFilterConvergence, senNode + ":EQUalization:CONVergence");
            SetScpiCommand(_eqFilterHoldState, senNode + ":EQUalization:HOLD");
            #endregion Equalizer

            #region Limits
            // The limit-test state and the power and RMS EVM limits are always bound. Every other
            // limit and unit below depends on its own paramsConfig flag.
            SetScpiCommand(_limitTestState, calNode + ":LIMit:STATe");

            if (paramsConfig.IsFreqErrorLimitUnitAvailable)
            {
                SetScpiCommand(_freqErrorTestUnit, calNode + ":LIMit:FERRor:UNIT");
            }
            if (paramsConfig.IsClockErrorLimitUnitAvailable)
            {
                SetScpiCommand(_clockErrorTestUnit, calNode + ":LIMit:CERRor:UNIT");
            }
            SetScpiCommand(_txPowerLimit, calNode + ":LIMit:POWer");
            SetScpiCommand(_rmsEvmLimit, calNode + ":LIMit:EVM:RMS");
            if (paramsConfig.IsOffsetEvmLimitAvailable)
            {
                SetScpiCommand(_rmsOffsetEvmLimit, calNode + ":LIMit:OEVM:RMS");
            }

            // The Hz limits use the optional [:HERTz] keyword, so the bare :FERRor and :CERRor
            // paths address the Hz form, while :PPM addresses the ppm form.
            if (paramsConfig.IsFreqErrorLimitInHzAvailable)
            {
                SetScpiCommand(_freqErrorLimitInHz, calNode + ":LIMit:FERRor[:HERTz]");
            }
            if (paramsConfig.IsFreqErrorLimitInPpmAvailable)
            {
                SetScpiCommand(_freqErrorLimitInPpm, calNode + ":LIMit:FERRor:PPM");
            }

            if (paramsConfig.IsClockErrorLimitInHzAvailable)
            {
                SetScpiCommand(_clkErrorLimitInHz, calNode + ":LIMit:CERRor[:HERTz]");
            }
            if (paramsConfig.IsClockErrorLimitInPpmAvailable)
            {
                SetScpiCommand(_clkErrorLimitInPpm, calNode + ":LIMit:CERRor:PPM");
            }

            // This if statement has no braces, so only the single SetScpiCommand call that follows
            // is conditional.
            if (paramsConfig.IsFreqDeviationOffsetLimitAvailable)
                SetScpiCommand(_deviationOffsetLimit, calNode + ":LIMit:DEViation:OFFSet");
            #endregion Limits
        }

        #endregion SCPI Connection
    }
}
