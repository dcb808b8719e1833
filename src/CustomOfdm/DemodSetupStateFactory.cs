/*
 * Builds the setup parameters for a flexible OFDM demodulation measurement: FFT and guard layout,
 * reference values, resource and boost lists, timing and search, equalizer and tracking,
 * multicarrier filter, synchronization, display, and FBMC, NOMA and SCMA options. The constructor
 * passes a fixed name to the base factory, then calls CreateParameters. CreateParameters creates
 * each parameter object, gives it a Key and usually bounds and a default, then sets Value to that
 * default. Each object is kept in a private field typed by its interface. List parameters also get
 * an ElementType that bounds each element, apart from the list's default contents.
 */
using BriroDor.Measurements.CustomOfdm;
using Keysight.SA.Data;
using System;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using EnumParameter = Keysight.SA.Data.EnumParameter;
using ListParameter = Keysight.SA.Data.ListParameter;
using StringParameter = Keysight.SA.Data.StringParameter;

namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// Derives from the application's StateFactoryBase. Its only added state is the parameter
    /// objects in the private fields at the end, each created once by CreateParameters.
    /// </summary>
    class DemodSetupStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// The name handed to the base is a string literal matching the class name. It will not
        /// follow a rename of the class, so keep the two in step by hand.
        /// </summary>
        public DemodSetupStateFactory() : base("DemodSetupStateFactory")
        {
            // Runs inside the constructor, so every field at the end of the class is assigned
            // before the instance is returned. Code reading those fields after construction can
            // rely on them being set.
            CreateParameters();
        }

        /// <summary>
        /// Most blocks follow one pattern: construct, set Key, set bounds, set DefaultValue, then
        /// set Value from DefaultValue. The default must be assigned before the Value line reads
        /// it. Swapping those two lines would set Value from a default not yet assigned.
        /// </summary>
        private void CreateParameters()
        {
            // FFT length accepts 4 through 65536 and starts at 64. The default sits well inside
            // both bounds.
            _fftLength = new IntParameter();
            _fftLength.Key = "DemodFlexOfdmFFTLen";
            _fftLength.MinValue = 4;
            _fftLength.MaxValue = 65536;
            _fftLength.DefaultValue = 64;
            _fftLength.Value = _fftLength.DefaultValue;

            // This is the only parameter here given an EntryQuantizer. Typed entries for the FFT
            // length pass through it before they are accepted.
            _fftLength.EntryQuantizer = new EvenQuantizerRoundDown(false);

            // Step keys and the rotary knob each get a LinearSequenceProvider built with 2, so
            // both inputs move the length through the same kind of sequence. No other parameter
            // here sets either provider.
            _fftLength.StepProvider = new LinearSequenceProvider(2);
            _fftLength.RpgProvider = new LinearSequenceProvider(2);

            // Each guard-interval element is bounded to 0.0 through 1.0, with FixedAccuracy(2).
            // Pilot and preamble elements use 15 instead. The element template's 0.25 matches the
            // single 0.25 entry in the list default.
            _guardIntervalPerSymbol = new ListParameter();
            _guardIntervalPerSymbol.Key = "DemodFlexOfdmGuardIntPerSym";
            _guardIntervalPerSymbol.ElementType = new DoubleParameter()
            {
                MinValue = 0.0,
                MaxValue = 1.0,
                DefaultValue = 0.25,
                Value = 0.25,
                Accuracy = new FixedAccuracy(2)
            };
            _guardIntervalPerSymbol.DefaultValue = new ListValue(new double[] { 0.25 });
            _guardIntervalPerSymbol.Value = _guardIntervalPerSymbol.DefaultValue;

            // Unlike the resource repeat index, which starts at 0, this index accepts the whole
            // Int32 range, negatives included. It starts at 0.
            _guardIntervalRepeatIndex = new IntParameter();
            _guardIntervalRepeatIndex.Key = "DemodFlexOfdmGuardIntRepeatIdx";
            _guardIntervalRepeatIndex.MinValue = Int32.MinValue;
            _guardIntervalRepeatIndex.MaxValue = Int32.MaxValue;
            _guardIntervalRepeatIndex.DefaultValue = 0;
            _guardIntervalRepeatIndex.Value = _guardIntervalRepeatIndex.DefaultValue;

            // Lower and upper guard subcarrier counts default to 6 and 5. Both reject negatives
            // and are capped only by Int32.MaxValue.
            _guardLowerSubCarriers = new IntParameter();
            _guardLowerSubCarriers.Key = "DemodFlexOfdmGuardSubcarsLower";
            _guardLowerSubCarriers.MinValue = 0;
            _guardLowerSubCarriers.MaxValue = Int32.MaxValue;
            _guardLowerSubCarriers.DefaultValue = 6;
            _guardLowerSubCarriers.Value = _guardLowerSubCarriers.DefaultValue;

            _guardUpperSubCarriers = new IntParameter();
            _guardUpperSubCarriers.Key = "DemodFlexOfdmGuardSubcarsUpper";
            _guardUpperSubCarriers.MinValue = 0;
            _guardUpperSubCarriers.MaxValue = Int32.MaxValue;
            _guardUpperSubCarriers.DefaultValue = 5;
            _guardUpperSubCarriers.Value = _guardUpperSubCarriers.DefaultValue;

            // Half-subcarrier shift and DFT spread are plain flags, and both start off.
            _halfSubcarrShift = new BooleanParameter();
            _halfSubcarrShift.Key = "DemodFlexOfdmEnableHalfSubcarrierShift";
            _halfSubcarrShift.DefaultValue = false;
            _halfSubcarrShift.Value = _halfSubcarrShift.DefaultValue;

            _dftSpread = new BooleanParameter();
            _dftSpread.Key = "DemodFlexOfdmDftSpread";
            _dftSpread.DefaultValue = false;
            _dftSpread.Value = _dftSpread.DefaultValue;

            // The sample frequency has no practical upper limit, since MaxValue is
            // Double.MaxValue. Zero is allowed by the bounds.
            _sampleFrequency = new FrequencyParameter();
            _sampleFrequency.Key = "DemodFlexOfdmSysSmpFreq";
            _sampleFrequency.MinValue = 0;
            _sampleFrequency.MaxValue = Double.MaxValue;
            _sampleFrequency.DefaultValue = 5e6;
            _sampleFrequency.Value = _sampleFrequency.DefaultValue;
            // FormattedValue is set as a separate literal that matches the 5e6 default. The text
            // is not derived from the number here, so changing the default means changing this
            // string too.
            _sampleFrequency.FormattedValue = "5.0 MHz";

            // Pilot and preamble lists share one element shape: -100 through 100, accuracy 15, and
            // element default 0.0. Each list default holds two entries of 1.0, not the element
            // default.
            _pilotValues = new ListParameter();
            _pilotValues.Key = "DemodFlexOfdmPilotVals";
            _pilotValues.ElementType = new DoubleParameter()
            {
                MinValue = -100,
                MaxValue = 100,
                DefaultValue = 0.0,
                Value = 0.0,
                Accuracy = new FixedAccuracy(15)
            };
            _pilotValues.DefaultValue = new ListValue(new double[] { 1.0, 1.0 });
            _pilotValues.Value = _pilotValues.DefaultValue;

            _preambleValues = new ListParameter();
            _preambleValues.Key = "DemodFlexOfdmPmblVals";
            _preambleValues.ElementType = new DoubleParameter()
            {
                MinValue = -100,
                MaxValue = 100,
                DefaultValue = 0.0,
                Value = 0.0,
                Accuracy = new FixedAccuracy(15)
            };
            _preambleValues.DefaultValue = new ListValue(new double[] { 1.0, 1.0 });
            _preambleValues.Value = _preambleValues.DefaultValue;

            // The QAM ID list starts disabled, with DefaultEnableState also false.
            // SaveRecallType.Never keeps it out of saved and recalled state. Its default holds the
            // thirteen IDs 0 through 12.
            _qamIds = new ListParameter();
            _qamIds.Key = "DemodFlexOfdmQAMModID";
            _qamIds.ElementType = new IntParameter() { MinValue = 0, MaxValue = Int32.MaxValue };
            _qamIds.DefaultValue = new ListValue(new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 });
            _qamIds.Value = _qamIds.DefaultValue;
            _qamIds.Enabled = false;
            _qamIds.DefaultEnableState = false;
            _qamIds.SaveRecallType = SaveRecallType.Never;

            // Elements are capped at 16, so the default entries 0 through 12 all fit. It is
            // disabled and never saved, like the QAM ID list. Both defaults have thirteen entries,
            // so the two lists start the same length.
            _qamLvls = new ListParameter();
            _qamLvls.Key = "DemodFlexOfdmQAMLevel";
            _qamLvls.ElementType = new IntParameter() { MinValue = 0, MaxValue = 16 };
            _qamLvls.DefaultValue = new ListValue(new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 });
            _qamLvls.Value = _qamLvls.DefaultValue;
            _qamLvls.Enabled = false;
            _qamLvls.DefaultEnableState = false;
            _qamLvls.SaveRecallType = SaveRecallType.Never;

            // Resource map elements must lie in 0 through 5, and the default is a single entry of
            // 1. Resource modulation elements below accept any nonnegative int and also default to
            // a single 1.
            _resourceMap = new ListParameter();
            _resourceMap.Key = "DemodFlexOfdmRUMap";
            _resourceMap.ElementType = new IntParameter() { MinValue = 0, MaxValue = 5 };
            _resourceMap.DefaultValue = new ListValue(new int[] { 1 });
            _resourceMap.Value = _resourceMap.DefaultValue;

            _resourceModulation = new ListParameter();
            _resourceModulation.Key = "DemodFlexOfdmRUMod";
            _resourceModulation.ElementType = new IntParameter() { MinValue = 0, MaxValue = Int32.MaxValue };
            _resourceModulation.DefaultValue = new ListValue(new int[] { 1 });
            _resourceModulation.Value = _resourceModulation.DefaultValue;

            // Value is set from the literal 0, not from DefaultValue. The two agree only because
            // both are 0, so changing the default means changing the Value line as well. Like the
            // QAM lists, it starts disabled and is never saved.
            _resourceRepeatIndex = new IntParameter();
            _resourceRepeatIndex.Key = "DemodFlexOfdmRURepeatIdx";
            _resourceRepeatIndex.MinValue = 0;
            _resourceRepeatIndex.MaxValue = Int32.MaxValue;
            _resourceRepeatIndex.DefaultValue = 0;
            _resourceRepeatIndex.Value = 0;
            _resourceRepeatIndex.Enabled = false;
            _resourceRepeatIndex.DefaultEnableState = false;
            _resourceRepeatIndex.SaveRecallType = SaveRecallType.Never;

            // The pulsed-signal flag starts true.
            _isPulseSig = new BooleanParameter();
            _isPulseSig.Key = "DemodFlexOfdmPulseSig";
            _isPulseSig.DefaultValue = true;
            _isPulseSig.Value = _isPulseSig.DefaultValue;

            // The default list is empty, so no time-gap entries exist until some are added. Each
            // entry must be nonnegative.
            _timeGaps = new ListParameter();
            _timeGaps.Key = "DemodFlexOfdmTimeGaps";
            _timeGaps.ElementType = new IntParameter() { MinValue = 0, MaxValue = Int32.MaxValue };
            _timeGaps.DefaultValue = new ListValue(new int[] { });
            _timeGaps.Value = _timeGaps.DefaultValue;

            // No MinValue or MaxValue is set here, unlike the resource repeat index. Only whatever
            // limits IntParameter applies by itself hold for this index.
            _timeGapsRepeatIndex = new IntParameter();
            _timeGapsRepeatIndex.Key = "DemodFlexOfdmTimeGapsRepeatIdx";
            _timeGapsRepeatIndex.DefaultValue = 0;
            _timeGapsRepeatIndex.Value = _timeGapsRepeatIndex.DefaultValue;

            // Only a lower bound of 1 is set, and it comes after Value is already 1. The default
            // satisfies it, and no upper limit is given.
            _txAntennas = new IntParameter();
            _txAntennas.Key = "DemodFlexOfdmNumTxAnt";
            _txAntennas.DefaultValue = 1;
            _txAntennas.Value = _txAntennas.DefaultValue;
            _txAntennas.MinValue = 1;

            // Window beta is bounded to 0 through 1. FormatString shows four decimals, so the
            // 0.005 default is displayed as 0.0050.
            _txWndBeta = new DoubleParameter();
            _txWndBeta.Key = "DemodFlexOfdmWndBeta";
            _txWndBeta.MinValue = 0;
            _txWndBeta.MaxValue = 1;
            _txWndBeta.DefaultValue = .005;
            _txWndBeta.Value = _txWndBeta.DefaultValue;
            _txWndBeta.FormatString = "{0:F4}";

            // The QAM-ID boost list and the users boost list each start as one entry of 1.0, with
            // elements from 0 upward. The unknown-pilot boost between them is a single scalar
            // defaulting to 1.0, with no bounds set.
            _qamIdsBoostLvl = new ListParameter();
            _qamIdsBoostLvl.Key = "DemodFlexOfdmBoostQAMModIDs";
            _qamIdsBoostLvl.ElementType = new DoubleParameter() { MinValue = 0, MaxValue = Double.MaxValue };
            _qamIdsBoostLvl.DefaultValue = new ListValue(new double[] { 1.0 });
            _qamIdsBoostLvl.Value = _qamIdsBoostLvl.DefaultValue;

            _unknownPolitsBoostLvl = new DoubleParameter();
            _unknownPolitsBoostLvl.Key = "DemodFlexOfdmBoostUnknownPilots";
            _unknownPolitsBoostLvl.DefaultValue = 1.0;
            _unknownPolitsBoostLvl.Value = _unknownPolitsBoostLvl.DefaultValue;

            _usersBoostLvl = new ListParameter();
            _usersBoostLvl.Key = "DemodFlexOfdmBoostUsers";
            _usersBoostLvl.ElementType = new DoubleParameter() { MinValue = 0, MaxValue = Double.MaxValue };
            _usersBoostLvl.DefaultValue = new ListValue(new double[] { 1.0 });
            _usersBoostLvl.Value = _usersBoostLvl.DefaultValue;

            // The measurement interval defaults to its maximum of 60. Raising the default would
            // first need MaxValue raised, or the default would fall outside the range.
            _measInterval = new IntParameter();
            _measInterval.Key = "DemodFlexOfdmMeasInt";
            _measInterval.MinValue = 1;
            _measInterval.MaxValue = 60;
            _measInterval.DefaultValue = 60;
            _measInterval.Value = _measInterval.DefaultValue;

            // The measurement offset accepts 0 through 700 and starts at 0.
            _measOffset = new IntParameter();
            _measOffset.Key = "DemodFlexOfdmMeasOffset";
            _measOffset.MinValue = 0;
            _measOffset.MaxValue = 700;
            _measOffset.DefaultValue = 0;
            _measOffset.Value = _measOffset.DefaultValue;

            // The result length accepts 1 up to Int32.MaxValue and defaults to 60, the same number
            // as the measurement interval default. The selection parameter that follows starts at
            // Automatic.
            _resultLength = new IntParameter();
            _resultLength.Key = "DemodFlexOfdmResLen";
            _resultLength.MinValue = 1;
            _resultLength.MaxValue = Int32.MaxValue;
            _resultLength.DefaultValue = 60;
            _resultLength.Value = _resultLength.DefaultValue;

            // Every enum parameter in this method is built with the same three arguments: the enum
            // type, true and null. Only the type changes from one to the next.
            _resultLengthSelction = new EnumParameter(
                typeof(ResultLengthSelection),
                true,
                null);
            _resultLengthSelction.Key = "DemodFlexOfdmResLenSel";
            _resultLengthSelction.DefaultValue = ResultLengthSelection.Automatic;
            _resultLengthSelction.Value = _resultLengthSelction.DefaultValue;

            // The search length has a minimum of 0 and no maximum set. Its default is 4.0E-3.
            _searchLength = new TimeParameter();
            _searchLength.Key = "DemodFlexOfdmSrchLen";
            _searchLength.MinValue = 0;
            _searchLength.DefaultValue = 4.0E-3;
            _searchLength.Value = _searchLength.DefaultValue;

            // Pulse search and automatic pulse threshold both start enabled.
            _isPulseSearchEnabled = new BooleanParameter();
            _isPulseSearchEnabled.Key = "DemodFlexOfdmPulseSrch";
            _isPulseSearchEnabled.DefaultValue = true;
            _isPulseSearchEnabled.Value = _isPulseSearchEnabled.DefaultValue;

            _isPulseSearchThreshAuto = new BooleanParameter();
            _isPulseSearchThreshAuto.Key = "DemodFlexOfdmPulseThreshAuto";
            _isPulseSearchThreshAuto.DefaultValue = true;
            _isPulseSearchThreshAuto.Value = _isPulseSearchThreshAuto.DefaultValue;

            // The pulse threshold is confined to 0 and below, from -200 up to 0. It defaults to
            // -20.
            _pulseSearchThresh = new RelativeAmplitudeParameter();
            _pulseSearchThresh.Key = "DemodFlexOfdmPulseThresh";
            _pulseSearchThresh.MinValue = -200;
            _pulseSearchThresh.MaxValue = 0;
            _pulseSearchThresh.DefaultValue = -20;
            _pulseSearchThresh.Value = _pulseSearchThresh.DefaultValue;

            // The equalizer-source flags start with data and pilots off, and with the DC pilot and
            // preamble on. Those two are the only sources enabled by default.
            _isEqUseData = new BooleanParameter();
            _isEqUseData.Key = "DemodFlexOfdmEqUseData";
            _isEqUseData.DefaultValue = false;
            _isEqUseData.Value = _isEqUseData.DefaultValue;

            _isEqUseDcPilot = new BooleanParameter();
            _isEqUseDcPilot.Key = "DemodFlexOfdmEqUseDCPilot";
            _isEqUseDcPilot.DefaultValue = true;
            _isEqUseDcPilot.Value = _isEqUseDcPilot.DefaultValue;

            _isEqUsePilots = new BooleanParameter();
            _isEqUsePilots.Key = "DemodFlexOfdmEqUsePilot";
            _isEqUsePilots.DefaultValue = false;
            _isEqUsePilots.Value = _isEqUsePilots.DefaultValue;

            _isEqUsePreamble = new BooleanParameter();
            _isEqUsePreamble.Key = "DemodFlexOfdmEqUsePmbl";
            _isEqUsePreamble.DefaultValue = true;
            _isEqUsePreamble.Value = _isEqUsePreamble.DefaultValue;

            // The equalizer averaging mode starts at EqualWeight.
            _eqAvgMode = new EnumParameter(
                typeof(EqualizerMode),
                true,
                null);
            _eqAvgMode.Key = "DemodFlexOfdmEqMode";
            _eqAvgMode.DefaultValue = EqualizerMode.EqualWeight;
            _eqAvgMode.Value = _eqAvgMode.DefaultValue;

            // The initial equalizer mode starts at Automatic.
            _initialEqMode = new EnumParameter(
                typeof(InitialEqualizerMode),
                true,
                null);
            _initialEqMode.Key = "DemodFlexOfdmInitEqModeManual";
            _initialEqMode.DefaultValue = InitialEqualizerMode.Automatic;
            _initialEqMode.Value = _initialEqMode.DefaultValue;

            // The symbol count has a minimum of 1 and a default of 1. No maximum is set.
            _initialEqSymbols = new IntParameter();
            _initialEqSymbols.Key = "DemodFlexOfdmInitEqModeSymbolIndex";
            _initialEqSymbols.MinValue = 1;
            _initialEqSymbols.DefaultValue = 1;
            _initialEqSymbols.Value = _initialEqSymbols.DefaultValue;

            // Data-subcarrier tracking starts off. The amplitude, phase and timing tracking flags
            // that follow all start on.
            _isTrackDataSubcarr = new BooleanParameter();
            _isTrackDataSubcarr.Key = "DemodFlexOfdmTrkData";
            _isTrackDataSubcarr.DefaultValue = false;
            _isTrackDataSubcarr.Value = _isTrackDataSubcarr.DefaultValue;

            _isTrackAmpltd = new BooleanParameter();
            _isTrackAmpltd.Key = "DemodFlexOfdmTrkAmp";
            _isTrackAmpltd.DefaultValue = true;
            _isTrackAmpltd.Value = _isTrackAmpltd.DefaultValue;

            _isTrackPhase = new BooleanParameter();
            _isTrackPhase.Key = "DemodFlexOfdmTrkPhase";
            _isTrackPhase.DefaultValue = true;
            _isTrackPhase.Value = _isTrackPhase.DefaultValue;

            _isTrackTiming = new BooleanParameter();
            _isTrackTiming.Key = "DemodFlexOfdmTrkTiming";
            _isTrackTiming.DefaultValue = true;
            _isTrackTiming.Value = _isTrackTiming.DefaultValue;

            // The filter selection starts at None. The arbitrary-coefficient, Remez and
            // windowed-sinc settings below each get their own defaults, and nothing in this method
            // links them to the selection.
            _filterSelection = new EnumParameter(
                typeof(MulticarrierFilterSelection),
                true,
                null);
            _filterSelection.Key = "DemodFlexOfdmMulticarrierFiltSel";
            _filterSelection.DefaultValue = MulticarrierFilterSelection.None;
            _filterSelection.Value = _filterSelection.DefaultValue;

            // Arbitrary filter coefficients are bounded to 0 through 1 and start as one entry of
            // 1.0. The sample ratio below is also bounded to 0 through 1, and its 1.0 default sits
            // at the maximum.
            _filterArbCoefs = new ListParameter();
            _filterArbCoefs.Key = "DemodFlexOfdmMulticarrierFiltArbCoefs";
            _filterArbCoefs.ElementType = new DoubleParameter() { MinValue = 0, MaxValue = 1 };
            _filterArbCoefs.DefaultValue = new ListValue(new double[] { 1.0 });
            _filterArbCoefs.Value = _filterArbCoefs.DefaultValue;

            _filterArbCoefsSmpRatio = new DoubleParameter();
            _filterArbCoefsSmpRatio.Key = "DemodFlexOfdmMulticarrierFiltArbCoefsSmpRatio";
            _filterArbCoefsSmpRatio.DefaultValue = 1.0;
            _filterArbCoefsSmpRatio.MinValue = 0.0;
            _filterArbCoefsSmpRatio.MaxValue = 1.0;
            _filterArbCoefsSmpRatio.Value = _filterArbCoefsSmpRatio.DefaultValue;

            // Remez attenuation accepts -300 through 0 and starts at -60. The ripple below has a
            // strictly positive minimum of 0.0001, a maximum of 20 and a default of 0.1.
            _filterRemezAtten = new RelativeAmplitudeParameter();
            _filterRemezAtten.Key = "DemodFlexOfdmMulticarrierFiltRemezAtten";
            _filterRemezAtten.MinValue = -300;
            _filterRemezAtten.MaxValue = 0;
            _filterRemezAtten.DefaultValue = -60;
            _filterRemezAtten.Value = _filterRemezAtten.DefaultValue;

            _filterRemezRipple = new RelativeAmplitudeParameter();
            _filterRemezRipple.Key = "DemodFlexOfdmMulticarrierFiltRemezRipple";
            _filterRemezRipple.MinValue = 0.0001;
            _filterRemezRipple.MaxValue = 20;
            _filterRemezRipple.DefaultValue = 0.1;
            _filterRemezRipple.Value = _filterRemezRipple.DefaultValue;

            // Pass and transition bandwidths are both bounded to 0 through 1, with defaults 0.8
            // and 0.1. Both display four decimals through FormatString.
            _filterPassBw = new DoubleParameter();
            _filterPassBw.Key = "DemodFlexOfdmMulticarrierFiltPassBW";
            _filterPassBw.MinValue = 0;
            _filterPassBw.MaxValue = 1;
            _filterPassBw.DefaultValue = 0.8;
            _filterPassBw.Value = _filterPassBw.DefaultValue;
            _filterPassBw.FormatString = "{0:F4}";

            _filterTransBW = new DoubleParameter();
            _filterTransBW.Key = "DemodFlexOfdmMulticarrierFiltTransBW";
            _filterTransBW.MinValue = 0;
            _filterTransBW.MaxValue = 1;
            _filterTransBW.DefaultValue = 0.1;
            _filterTransBW.Value = _filterTransBW.DefaultValue;
            _filterTransBW.FormatString = "{0:F4}";

            // The windowed-sinc length starts in automatic mode. The manual length below accepts 1
            // through 1000 and defaults to 32.
            _filterIsWindowedSincLengthAuto = new BooleanParameter();
            _filterIsWindowedSincLengthAuto.Key = "DemodFlexOfdmMulticarrierFiltWndSincLenAuto";
            _filterIsWindowedSincLengthAuto.DefaultValue = true;
            _filterIsWindowedSincLengthAuto.Value = _filterIsWindowedSincLengthAuto.DefaultValue;

            _filterWindowedSincLength = new IntParameter();
            _filterWindowedSincLength.Key = "DemodFlexOfdmMulticarrierFiltWndSincLen";
            _filterWindowedSincLength.MinValue = 1;
            _filterWindowedSincLength.MaxValue = 1000;
            _filterWindowedSincLength.DefaultValue = 32;
            _filterWindowedSincLength.Value = _filterWindowedSincLength.DefaultValue;

            // The windowed-sinc window starts at Hanning.
            _filterWindowedSincWindow = new EnumParameter(
                typeof(MulticarrierFilterWindowedSincWindow),
                true,
                null);
            _filterWindowedSincWindow.Key = "DemodFlexOfdmMulticarrierFiltWndSincWnd";
            _filterWindowedSincWindow.DefaultValue = MulticarrierFilterWindowedSincWindow.Hanning;
            _filterWindowedSincWindow.Value = _filterWindowedSincWindow.DefaultValue;

            // Sample clock error compensation starts off. EVM normalization by reference, set
            // next, starts on.
            _isSampleClockErrCompensated = new BooleanParameter();
            _isSampleClockErrCompensated.Key = "DemodFlexOfdmSampleClockCompensated";
            _isSampleClockErrCompensated.DefaultValue = false;
            _isSampleClockErrCompensated.Value = _isSampleClockErrCompensated.DefaultValue;

            _isEvmNormByReference = new BooleanParameter();
            _isEvmNormByReference.Key = "DemodFlexOfdmEVMNormRef";
            _isEvmNormByReference.DefaultValue = true;
            _isEvmNormByReference.Value = _isEvmNormByReference.DefaultValue;

            // The extended frequency lock range starts enabled. Its width accepts 1 through 64 and
            // defaults to 10.
            _isExtendedFreqLockRange = new BooleanParameter();
            _isExtendedFreqLockRange.Key = "DemodFlexOfdmExtendFreqLockRange";
            _isExtendedFreqLockRange.DefaultValue = true;
            _isExtendedFreqLockRange.Value = _isExtendedFreqLockRange.DefaultValue;

            _extendedFreqLockRangeWidth = new IntParameter();
            _extendedFreqLockRangeWidth.Key = "DemodFlexOfdmExtendFreqLockRangeWidth";
            _extendedFreqLockRangeWidth.MinValue = 1;
            _extendedFreqLockRangeWidth.MaxValue = 64;
            _extendedFreqLockRangeWidth.DefaultValue = 10;
            _extendedFreqLockRangeWidth.Value = _extendedFreqLockRangeWidth.DefaultValue;

            // The symbol time adjustment accepts only zero or negative values, from -25 up to 0.
            // It defaults to -3.125.
            _symbolTimeAdjustment = new DoubleParameter();
            _symbolTimeAdjustment.Key = "DemodFlexOfdmSymTimeAdj";
            _symbolTimeAdjustment.MinValue = -25;
            _symbolTimeAdjustment.MaxValue = 0;
            _symbolTimeAdjustment.DefaultValue = -3.125;
            _symbolTimeAdjustment.Value = _symbolTimeAdjustment.DefaultValue;

            // The synchronization mode starts at TimeCorrelation.
            _syncMode = new EnumParameter(
                typeof(SynchronizationMode),
                true,
                null);
            _syncMode.Key = "DemodFlexOfdmSyncMode";
            _syncMode.DefaultValue = SynchronizationMode.TimeCorrelation;
            _syncMode.Value = _syncMode.DefaultValue;

            // Among the display flags, data, pilot and preamble subcarriers start shown and null
            // subcarriers start hidden. EVM percent, sync correlation percent and color-by-user
            // start off, and trace normalization starts on.
            _isDataSubcarriersDisplayed = new BooleanParameter();
            _isDataSubcarriersDisplayed.Key = "DemodFlexOfdmDisplayData";
            _isDataSubcarriersDisplayed.DefaultValue = true;
            _isDataSubcarriersDisplayed.Value = _isDataSubcarriersDisplayed.DefaultValue;

            _isDisplayEvmInPercent = new BooleanParameter();
            _isDisplayEvmInPercent.Key = "DemodFlexOfdmDisplayEVMPct";
            _isDisplayEvmInPercent.DefaultValue = false;
            _isDisplayEvmInPercent.Value = _isDisplayEvmInPercent.DefaultValue;

            _isNullSubcarriersDisplayed = new BooleanParameter();
            _isNullSubcarriersDisplayed.Key = "DemodFlexOfdmDisplayZero";
            _isNullSubcarriersDisplayed.DefaultValue = false;
            _isNullSubcarriersDisplayed.Value = _isNullSubcarriersDisplayed.DefaultValue;

            _isPilotSubcarriersDisplayed = new BooleanParameter();
            _isPilotSubcarriersDisplayed.Key = "DemodFlexOfdmDisplayPilot";
            _isPilotSubcarriersDisplayed.DefaultValue = true;
            _isPilotSubcarriersDisplayed.Value = _isPilotSubcarriersDisplayed.DefaultValue;

            _isPreambleSubcarriersDisplayed = new BooleanParameter();
            _isPreambleSubcarriersDisplayed.Key = "DemodFlexOfdmDisplayPmbl";
            _isPreambleSubcarriersDisplayed.DefaultValue = true;
            _isPreambleSubcarriersDisplayed.Value = _isPreambleSubcarriersDisplayed.DefaultValue;

            _isDisplayColorByUserId = new BooleanParameter();
            _isDisplayColorByUserId.Key = "DemodFlexOfdmDisplayColorByUser";
            _isDisplayColorByUserId.DefaultValue = false;
            _isDisplayColorByUserId.Value = _isDisplayColorByUserId.DefaultValue;

            _isDisplaySyncCorrelationInPercent = new BooleanParameter();
            _isDisplaySyncCorrelationInPercent.Key = "DemodFlexOfdmDisplaySyncCorrPct";
            _isDisplaySyncCorrelationInPercent.DefaultValue = false;
            _isDisplaySyncCorrelationInPercent.Value = _isDisplaySyncCorrelationInPercent.DefaultValue;

            _isNormalizeIqTraces = new BooleanParameter();
            _isNormalizeIqTraces.Key = "DemodFlexOfdmNormalize";
            _isNormalizeIqTraces.DefaultValue = true;
            _isNormalizeIqTraces.Value = _isNormalizeIqTraces.DefaultValue;

            // User names are held as one string parameter rather than a list, and it starts empty.
            _userNames = new StringParameter();
            _userNames.Key = "DemodFlexOfdmUserNames";
            _userNames.DefaultValue = String.Empty;
            _userNames.Value = _userNames.DefaultValue;

            // The synchronization region selection starts at Automatic.
            _syncRegionSelection = new EnumParameter(
                typeof(SynchronizationRegionSelection),
                true,
                null);
            _syncRegionSelection.Key = "DemodFlexOfdmSyncRegSel";
            _syncRegionSelection.DefaultValue = SynchronizationRegionSelection.Automatic;
            _syncRegionSelection.Value = _syncRegionSelection.DefaultValue;

            // Reference and search settings form two pairs. Both intervals start at a minimum of 1
            // with default 10, and both offsets start at a minimum of 0 with default 0. Their
            // maximums are close but not equal: 158016 for the reference interval, 158014 for the
            // reference offset, and 158015 for both search values.
            _syncRefInterval = new IntParameter();
            _syncRefInterval.Key = "DemodFlexOfdmSyncRefInterval";
            _syncRefInterval.MinValue = 1;
            _syncRefInterval.MaxValue = 158016;
            _syncRefInterval.DefaultValue = 10;
            _syncRefInterval.Value = _syncRefInterval.DefaultValue;

            _syncRefOffset = new IntParameter();
            _syncRefOffset.Key = "DemodFlexOfdmSyncRefOffset";
            _syncRefOffset.MinValue = 0;
            _syncRefOffset.MaxValue = 158014;
            _syncRefOffset.DefaultValue = 0;
            _syncRefOffset.Value = _syncRefOffset.DefaultValue;

            _syncSearchInterval = new IntParameter();
            _syncSearchInterval.Key = "DemodFlexOfdmSyncSearchInterval";
            _syncSearchInterval.MinValue = 1;
            _syncSearchInterval.MaxValue = 158015;
            _syncSearchInterval.DefaultValue = 10;
            _syncSearchInterval.Value = _syncSearchInterval.DefaultValue;

            _syncSearchOffset = new IntParameter();
            _syncSearchOffset.Key = "DemodFlexOfdmSyncSearchOffset";
            _syncSearchOffset.MinValue = 0;
            _syncSearchOffset.MaxValue = 158015;
            _syncSearchOffset.DefaultValue = 0;
            _syncSearchOffset.Value = _syncSearchOffset.DefaultValue;

            // The modulation scheme starts at Ofdm. The multiple-access scheme below starts at
            // None.
            _modulationScheme = new EnumParameter(
                typeof(ModulationScheme),
                true,
                null);
            _modulationScheme.Key = "DemodFlexOfdmModScheme";
            _modulationScheme.DefaultValue = ModulationScheme.Ofdm;
            _modulationScheme.Value = _modulationScheme.DefaultValue;

            _multipleAccessScheme = new EnumParameter(
                typeof(MultipleAccessScheme),
                true,
                null);
            _multipleAccessScheme.Key = "DemodFlexOfdmMultiAccessScheme";
            _multipleAccessScheme.DefaultValue = MultipleAccessScheme.None;
            _multipleAccessScheme.Value = _multipleAccessScheme.DefaultValue;

            // The FBMC overlap factor accepts 1 through 65536, the same upper bound as the FFT
            // length. It defaults to 4.
            _fbmcFilterOverlapFactor = new IntParameter();
            _fbmcFilterOverlapFactor.Key = "DemodFlexOfdmFbmcFiltOvlpFactor";
            _fbmcFilterOverlapFactor.MinValue = 1;
            _fbmcFilterOverlapFactor.MaxValue = 65536;
            _fbmcFilterOverlapFactor.DefaultValue = 4;
            _fbmcFilterOverlapFactor.Value = _fbmcFilterOverlapFactor.DefaultValue;

            // The default holds four coefficients, each within the 0 through 1 element range. That
            // count equals the default overlap factor of 4, but the two parameters are set
            // independently here.
            _fbmcFreqDomainFilterCoefs = new ListParameter();
            _fbmcFreqDomainFilterCoefs.Key = "DemodFlexOfdmFbmcFreqFiltCoefs";
            _fbmcFreqDomainFilterCoefs.ElementType = new DoubleParameter() { MinValue = 0, MaxValue = 1 };
            _fbmcFreqDomainFilterCoefs.DefaultValue = new ListValue(new double[] { 1.0, 0.9719598, 0.7071068, 0.235147 });
            _fbmcFreqDomainFilterCoefs.Value = _fbmcFreqDomainFilterCoefs.DefaultValue;

            // The second NOMA boost list starts as a single 1.0. The ID list below starts with the
            // six IDs 0 through 5, each limited to nonnegative ints.
            _nomaQamIdentifierBoostLevels2 = new ListParameter();
            _nomaQamIdentifierBoostLevels2.Key = "DemodFlexOfdmNomaBoostQAMModIDs2";
            _nomaQamIdentifierBoostLevels2.ElementType = new DoubleParameter() { MinValue = 0, MaxValue = Double.MaxValue };
            _nomaQamIdentifierBoostLevels2.DefaultValue = new ListValue(new double[] { 1.0 });
            _nomaQamIdentifierBoostLevels2.Value = _nomaQamIdentifierBoostLevels2.DefaultValue;

            _nomaQamIdentifiers2 = new ListParameter();
            _nomaQamIdentifiers2.Key = "DemodFlexOfdmNomaQAMModID2";
            _nomaQamIdentifiers2.ElementType = new IntParameter() { MinValue = 0, MaxValue = Int32.MaxValue };
            _nomaQamIdentifiers2.DefaultValue = new ListValue(new int[] { 0, 1, 2, 3, 4, 5 });
            _nomaQamIdentifiers2.Value = _nomaQamIdentifiers2.DefaultValue;

            // The SCMA codeword size accepts 2 through 8 and defaults to 4.
            _scmaCodeWordSize = new IntParameter();
            _scmaCodeWordSize.Key = "DemodFlexOfdmScmaCodeWordSize";
            _scmaCodeWordSize.MinValue = 2;
            _scmaCodeWordSize.MaxValue = 8;
            _scmaCodeWordSize.DefaultValue = 4;
            _scmaCodeWordSize.Value = _scmaCodeWordSize.DefaultValue;

            // ElementType here is a bare DoubleParameter with no bounds set, unlike every other
            // numeric list in this method. The default holds 32 values, written as four rows of
            // eight.
            _scmaCodeBook = new ListParameter();
            _scmaCodeBook.Key = "DemodFlexOfdmScmaCodebook";
            _scmaCodeBook.ElementType = new DoubleParameter();
            _scmaCodeBook.DefaultValue = new ListValue(new double[] {
                1.0, 0, 0, 0, -1.0, 0, 0, 0,
                0, 1.0, 0, 0, 0, -1.0, 0, 0,
                0, 0, 1.0, 0, 0, 0, -1.0, 0,
                0, 0, 0, 1.0, 0, 0, 0, -1.0 });
            _scmaCodeBook.Value = _scmaCodeBook.DefaultValue;

            // Enabled layers default to two true entries, the same count as the default layer
            // count of 2 set below. Nothing here keeps the list length tied to that count when
            // either one changes.
            _scmaEnabledLayers = new ListParameter();
            _scmaEnabledLayers.Key = "DemodFlexOfdmScmaEnabledLayers";
            _scmaEnabledLayers.ElementType = new BooleanParameter();
            _scmaEnabledLayers.DefaultValue = new ListValue(new bool[] { true, true });
            _scmaEnabledLayers.Value = _scmaEnabledLayers.DefaultValue;

            // The SCMA layer count accepts 1 through 8 and defaults to 2.
            _scmaNumOfLayers = new IntParameter();
            _scmaNumOfLayers.Key = "DemodFlexOfdmScmaNumLayers";
            _scmaNumOfLayers.MinValue = 1;
            _scmaNumOfLayers.MaxValue = 8;
            _scmaNumOfLayers.DefaultValue = 2;
            _scmaNumOfLayers.Value = _scmaNumOfLayers.DefaultValue;

            // The spreading factor accepts 1 through 6 and defaults to 2.
            _scmaSpreadingFactor = new IntParameter();
            _scmaSpreadingFactor.Key = "DemodFlexOfdmScmaSprFactor";
            _scmaSpreadingFactor.MinValue = 1;
            _scmaSpreadingFactor.MaxValue = 6;
            _scmaSpreadingFactor.DefaultValue = 2;
            _scmaSpreadingFactor.Value = _scmaSpreadingFactor.DefaultValue;
        }

        /// <summary>
        /// Each field is typed by the interface of its parameter kind, while CreateParameters
        /// assigns the matching concrete class. All of them are assigned there and nowhere else in
        /// this class.
        /// </summary>
        private IIntParameter _fftLength;
        private IListParameter _guardIntervalPerSymbol;
        private IIntParameter _guardIntervalRepeatIndex;
        private IIntParameter _guardLowerSubCarriers;
        private IIntParameter _guardUpperSubCarriers;
        private IBooleanParameter _halfSubcarrShift;
        private IBooleanParameter _dftSpread;
        private IFrequencyParameter _sampleFrequency;
        private IListParameter _pilotValues;
        private IListParameter _preambleValues;
        private IListParameter _resourceMap;
        private IListParameter _resourceModulation;
        private IListParameter _qamIds;
        private IListParameter _qamLvls;
        private IIntParameter _resourceRepeatIndex;
        private IBooleanParameter _isPulseSig;
        private IListParameter _timeGaps;
        private IIntParameter _timeGapsRepeatIndex;
        private IIntParameter _txAntennas;
        private IDoubleParameter _txWndBeta;
        private IListParameter _qamIdsBoostLvl;
        private IDoubleParameter _unknownPolitsBoostLvl;
        private IListParameter _usersBoostLvl;
        private IIntParameter _measInterval;
        private IIntParameter _measOffset;
        private IIntParameter _resultLength;
        private IEnumParameter _resultLengthSelction;
        private ITimeParameter _searchLength;
        private IBooleanParameter _isPulseSearchEnabled;
        private IBooleanParameter _isPulseSearchThreshAuto;
        private IRelativeAmplitudeParameter _pulseSearchThresh;
        private IBooleanParameter _isEqUseData;
        private IBooleanParameter _isEqUseDcPilot;
        private IBooleanParameter _isEqUsePilots;
        private IBooleanParameter _isEqUsePreamble;
        private IEnumParameter _eqAvgMode;
        private IEnumParameter _initialEqMode;
        private IIntParameter _initialEqSymbols;
        private IBooleanParameter _isTrackDataSubcarr;
        private IBooleanParameter _isTrackAmpltd;
        private IBooleanParameter _isTrackPhase;
        private IBooleanParameter _isTrackTiming;
        private IEnumParameter _filterSelection;
        private IListParameter _filterArbCoefs;
        private IDoubleParameter _filterArbCoefsSmpRatio;
        private IRelativeAmplitudeParameter _filterRemezAtten;
        private IRelativeAmplitudeParameter _filterRemezRipple;
        private IDoubleParameter _filterPassBw;
        private IDoubleParameter _filterTransBW;
        private IIntParameter _filterWindowedSincLength;
        private IBooleanParameter _filterIsWindowedSincLengthAuto;
        private IEnumParameter _filterWindowedSincWindow;
        private IBooleanParameter _isSampleClockErrCompensated;
        private IBooleanParameter _isEvmNormByReference;
        private IBooleanParameter _isExtendedFreqLockRange;
        private IIntParameter _extendedFreqLockRangeWidth;
        private IDoubleParameter _symbolTimeAdjustment;
        private IEnumParameter _syncMode;
        private IBooleanParameter _isDataSubcarriersDisplayed;
        private IBooleanParameter _isDisplayEvmInPercent;
        private IBooleanParameter _isNullSubcarriersDisplayed;
        private IBooleanParameter _isPilotSubcarriersDisplayed;
        private IBooleanParameter _isPreambleSubcarriersDisplayed;
        private IBooleanParameter _isDisplayColorByUserId;
        private IBooleanParameter _isDisplaySyncCorrelationInPercent;
        private IBooleanParameter _isNormalizeIqTraces;
        private IStringParameter _userNames;
        private IEnumParameter _syncRegionSelection;
        private IIntParameter _syncRefInterval;
        private IIntParameter _syncRefOffset;
        private IIntParameter _syncSearchInterval;
        private IIntParameter _syncSearchOffset;
        private IEnumParameter _modulationScheme;
        private IEnumParameter _multipleAccessScheme;
        private IIntParameter _fbmcFilterOverlapFactor;
        private IListParameter _fbmcFreqDomainFilterCoefs;
        private IListParameter _nomaQamIdentifierBoostLevels2;
        private IListParameter _nomaQamIdentifiers2;
        private IIntParameter _scmaCodeWordSize;
        private IListParameter _scmaCodeBook;
        private IListParameter _scmaEnabledLayers;
        private IIntParameter _scmaNumOfLayers;
        private IIntParameter _scmaSpreadingFactor;
    }
}
