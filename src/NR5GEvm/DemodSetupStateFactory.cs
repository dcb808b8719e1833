/*
 * Builds the demodulation setup parameters for the NR5GEvm measurement. The constructor passes a
 * fixed name to StateFactoryBase and then calls CreateParameters. That method creates one
 * parameter object per field and gives it a key string, optional minimum and maximum limits, a
 * default, and a starting value equal to that default. The parameter kinds are integers, doubles,
 * frequencies, times, relative amplitudes, booleans, a string, enums and typed lists. The fields
 * are private and assigned in one pass, so every key, limit and default for the setup is decided
 * in a single method.
 */
#region Using Directives
using System.ComponentModel;

using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using Keysight.SA.Data;
#endregion

namespace BriroDor.Measurements.NR5GEvm
{
    /// <summary>
    /// Keeps its parameter objects in private fields that are assigned only inside
    /// CreateParameters, so changing a key, limit or default means editing that method alone.
    /// </summary>
    class DemodSetupStateFactory : StateFactoryBase
    {
        #region Fields
        /// <summary>
        /// Each field below holds one parameter object created in CreateParameters. Before the
        /// constructor body runs they are null, because C# reference fields start out null.
        /// </summary>
        IIntParameter _fftLength;
        /// <summary>
        /// A float list whose default has one entry, 0.25. The repeat index after it accepts the
        /// whole int range, negative values included.
        /// </summary>
        IListParameter _guardIntervalPerSymbol;
        IIntParameter _guardIntervalRepeatIndex;
        IIntParameter _guardLowerSubCarriers;
        IIntParameter _guardUpperSubCarriers;
        IFrequencyParameter _sampleFrequency;
        IListParameter _pilotValues;
        IListParameter _preambleValues;
        IListParameter _qamIds;
        IListParameter _qamLvls;
        IListParameter _resourceMap;
        IListParameter _resourceModulation;
        IIntParameter _resourceRepeatIndex;
        IBooleanParameter _isPulseSig;
        IListParameter _timeGaps;
        IIntParameter _timeGapsRepeatIndex;
        IIntParameter _txAntennas;
        IDoubleParameter _txWndBeta;
        IListParameter _qamIdsBoostLvl;
        IDoubleParameter _unknownPolitsBoostLvl;
        IListParameter _usersBoostLvl;

        /// <summary>
        /// Measurement interval, offset, result length and pulse search settings. Their limits are
        /// set in CreateParameters: the interval runs 1 to 60, the offset 0 to 700, and the pulse
        /// threshold -200 to 0.
        /// </summary>
        IIntParameter _measInterval;
        IIntParameter _measOffset;
        IIntParameter _resultLength;
        IEnumParameter _resultLengthSelction;
        ITimeParameter _searchLength;
        IBooleanParameter _isPulseSearchEnabled;
        IBooleanParameter _isPulseSearchThreshAuto;
        IRelativeAmplitudeParameter _pulseSearchThresh;

        /// <summary>
        /// Equalizer choices: four boolean sources plus the averaging mode, the initial mode and
        /// the initial symbol count.
        /// </summary>
        IBooleanParameter _isEqUseData;
        IBooleanParameter _isEqUseDcPilot;
        IBooleanParameter _isEqUsePilots;
        IBooleanParameter _isEqUsePreamble;
        IEnumParameter _eqAvgMode;
        IEnumParameter _initialEqMode;
        IIntParameter _initialEqSymbols;

        /// <summary>
        /// Three tracking flags, each created with a default of true.
        /// </summary>
        IBooleanParameter _isTrackAmpltd;
        IBooleanParameter _isTrackPhase;
        IBooleanParameter _isTrackTiming;

        /// <summary>
        /// Multicarrier filter settings. The selection defaults to None, yet the coefficient,
        /// Remez, bandwidth and windowed-sinc values are still created with defaults of their own.
        /// </summary>
        IEnumParameter _filterSelection;
        IListParameter _filterArbCoefs;
        IDoubleParameter _filterArbCoefsSmpRatio;
        IRelativeAmplitudeParameter _filterRemezAtten;
        IRelativeAmplitudeParameter _filterRemezRipple;
        IDoubleParameter _filterPassBw;
        IDoubleParameter _filterTransBW;
        IIntParameter _filterWindowedSincLength;
        IBooleanParameter _filterIsWindowedSincLengthAuto;
        IEnumParameter _filterWindowedSincWindow;

        /// <summary>
        /// Flags and values for clock compensation, EVM normalization, frequency lock range,
        /// spectrum mirroring, symbol timing and the sync mode enum.
        /// </summary>
        IBooleanParameter _isSampleClockErrCompensated;
        IBooleanParameter _isEvmNormByReference;
        IBooleanParameter _isExtendedFreqLockRange;
        IIntParameter _extendedFreqLockRangeWidth;
        IBooleanParameter _isFreqSpectrumMirrored;
        IDoubleParameter _symbolTimeAdjustment;
        IEnumParameter _syncMode;

        /// <summary>
        /// Display options: eight boolean flags and one string of user names, which defaults to
        /// string.Empty.
        /// </summary>
        IBooleanParameter _isDataSubcarriersDisplayed;
        IBooleanParameter _isDisplayEvmInPercent;
        IBooleanParameter _isNullSubcarriersDisplayed;
        IBooleanParameter _isPilotSubcarriersDisplayed;
        IBooleanParameter _isPreambleSubcarriersDisplayed;
        IBooleanParameter _isDisplayColorByUserId;
        IBooleanParameter _isDisplaySyncCorrelationInPercent;
        IBooleanParameter _isNormalizeIqTraces;
        IStringParameter _userNames;

        /// <summary>
        /// A region selection enum plus four integer limits for the sync reference and search
        /// interval and offset.
        /// </summary>
        IEnumParameter _syncRegionSelection;
        IIntParameter _syncRefInterval;
        IIntParameter _syncRefOffset;
        IIntParameter _syncSearchInterval;
        IIntParameter _syncSearchOffset;

        /// <summary>
        /// Two enums with defaults of Ofdm and None.
        /// </summary>
        IEnumParameter _modulationScheme;
        IEnumParameter _multipleAccessScheme;

        /// <summary>
        /// Settings for FBMC, NOMA and SCMA. The SCMA integers are bounded between 1 and 8 at most,
        /// and the list defaults here are the longest in the class.
        /// </summary>
        IIntParameter _fbmcFilterOverlapFactor;
        IListParameter _fbmcFreqDomainFilterCoefs;
        IListParameter _nomaQamIdentifierBoostLevels2;
        IListParameter _nomaQamIdentifiers2;
        IIntParameter _scmaCodeWordSize;
        IListParameter _scmaCodeBook;
        IListParameter _scmaEnabledLayers;
        IIntParameter _scmaNumOfLayers;
        IIntParameter _scmaSpreadingFactor;
        #endregion

        #region Constructor
        /// <summary>
        /// The base constructor runs first and receives the name "DemodSetupStateFactory".
        /// CreateParameters runs only after that, so any base-class code that runs during
        /// construction still sees every parameter field as null.
        /// </summary>
        public DemodSetupStateFactory()
            : base("DemodSetupStateFactory")
        {
            CreateParameters();
        }

        /// <summary>
        /// Each block follows the same order: create the object, set Key, set limits when there are
        /// any, set DefaultValue, then assign Value from DefaultValue so the starting value equals
        /// the default. Any new default must lie within the limits set in the same block.
        /// </summary>
        private void CreateParameters()
        {
            // Limits are 4 and 1 << 16 = 65536, and the default is 64. All three are even, which
            // fits the EvenQuantizerRoundDown entry quantizer. Both the step provider and the RPG
            // provider are LinearSequenceProvider instances built with the argument 2.
            _fftLength = new IntParameter();
            _fftLength.Key = "NR5GEvmFFTLen";
            _fftLength.MinValue = 4;
            _fftLength.MaxValue = 1 << 16;
            _fftLength.DefaultValue = 64;
            _fftLength.Value = _fftLength.DefaultValue;
            _fftLength.EntryQuantizer = new EvenQuantizerRoundDown();
            _fftLength.StepProvider = new LinearSequenceProvider(2);
            _fftLength.RpgProvider = new LinearSequenceProvider(2);

            // The default list has a single float entry, 0.25. No limits are set on list
            // parameters in this method.
            _guardIntervalPerSymbol = new SAListParameter<float>();
            _guardIntervalPerSymbol.Key = "NR5GEvmGuardIntPerSym";
            _guardIntervalPerSymbol.DefaultValue = new SAListValue<float>(new float[] { 0.25f });
            _guardIntervalPerSymbol.Value = _guardIntervalPerSymbol.DefaultValue;

            // The minimum and maximum are int.MinValue and int.MaxValue, so no int is outside the
            // range and negative entries are allowed. This differs from _resourceRepeatIndex
            // further down, whose minimum is 0.
            _guardIntervalRepeatIndex = new IntParameter();
            _guardIntervalRepeatIndex.Key = "NR5GEvmGuardIntRepeatIdx";
            _guardIntervalRepeatIndex.MinValue = int.MinValue;
            _guardIntervalRepeatIndex.MaxValue = int.MaxValue;
            _guardIntervalRepeatIndex.DefaultValue = 0;
            _guardIntervalRepeatIndex.Value = _guardIntervalRepeatIndex.DefaultValue;

            // The lower and upper counts share the range 0 to int.MaxValue but have different
            // defaults: 6 for the lower and 5 for the upper. A negative count is below MinValue.
            _guardLowerSubCarriers = new IntParameter();
            _guardLowerSubCarriers.Key = "NR5GEvmGuardSubcarsLower";
            _guardLowerSubCarriers.MinValue = 0;
            _guardLowerSubCarriers.MaxValue = int.MaxValue;
            _guardLowerSubCarriers.DefaultValue = 6;
            _guardLowerSubCarriers.Value = _guardLowerSubCarriers.DefaultValue;

            _guardUpperSubCarriers = new IntParameter();
            _guardUpperSubCarriers.Key = "NR5GEvmGuardSubcarsUpper";
            _guardUpperSubCarriers.MinValue = 0;
            _guardUpperSubCarriers.MaxValue = int.MaxValue;
            _guardUpperSubCarriers.DefaultValue = 5;
            _guardUpperSubCarriers.Value = _guardUpperSubCarriers.DefaultValue;

            // The range runs from 0 to double.MaxValue. The default is 5e6, which is 5 000 000.
            _sampleFrequency = new FrequencyParameter();
            _sampleFrequency.Key = "NR5GEvmSysSmpFreq";
            _sampleFrequency.MinValue = 0;
            _sampleFrequency.MaxValue = double.MaxValue;
            _sampleFrequency.DefaultValue = 5e6;
            _sampleFrequency.Value = _sampleFrequency.DefaultValue;
            // This string is set by hand to match the 5e6 default. If the default changes, this
            // literal must be changed with it, because nothing in this method derives the string
            // from the number.
            _sampleFrequency.FormattedValue = "5.0 MHz";

            // The pilot list and the preamble list below both default to two entries of 1.
            _pilotValues = new SAListParameter<float>();
            _pilotValues.Key = "NR5GEvmPilotVals";
            _pilotValues.DefaultValue = new SAListValue<float>(new float[] { 1, 1 });
            _pilotValues.Value = _pilotValues.DefaultValue;

            _preambleValues = new SAListParameter<float>();
            _preambleValues.Key = "NR5GEvmPmblVals";
            _preambleValues.DefaultValue = new SAListValue<float>(new float[] { 1, 1 });
            _preambleValues.Value = _preambleValues.DefaultValue;

            // The ID list defaults to 0, 1, 2, 3, 4, 5 and the level list below defaults to 0, 1,
            // 2, 4, 6, 8. Both have six entries, so the two defaults line up index by index.
            _qamIds = new SAListParameter<int>();
            _qamIds.Key = "NR5GEvmQAMModID";
            _qamIds.DefaultValue = new SAListValue<int>(new int[] { 0, 1, 2, 3, 4, 5 });
            _qamIds.Value = _qamIds.DefaultValue;

            _qamLvls = new SAListParameter<int>();
            _qamLvls.Key = "NR5GEvmQAMLevel";
            _qamLvls.DefaultValue = new SAListValue<int>(new int[] { 0, 1, 2, 4, 6, 8 });
            _qamLvls.Value = _qamLvls.DefaultValue;

            // The map and the modulation list below each default to a single entry, 1.
            _resourceMap = new SAListParameter<int>();
            _resourceMap.Key = "NR5GEvmRUMap";
            _resourceMap.DefaultValue = new SAListValue<int>(new int[] { 1 });
            _resourceMap.Value = _resourceMap.DefaultValue;

            _resourceModulation = new SAListParameter<int>();
            _resourceModulation.Key = "NR5GEvmRUMod";
            _resourceModulation.DefaultValue = new SAListValue<int>(new int[] { 1 });
            _resourceModulation.Value = _resourceModulation.DefaultValue;

            // The minimum is 0, so unlike the guard interval repeat index, negative values are out
            // of range. The default is 5.
            _resourceRepeatIndex = new IntParameter();
            _resourceRepeatIndex.Key = "NR5GEvmRURepeatIdx";
            _resourceRepeatIndex.MinValue = 0;
            _resourceRepeatIndex.MaxValue = int.MaxValue;
            _resourceRepeatIndex.DefaultValue = 5;
            _resourceRepeatIndex.Value = _resourceRepeatIndex.DefaultValue;

            _isPulseSig = new BooleanParameter();
            _isPulseSig.Key = "NR5GEvmPulseSig";
            _isPulseSig.DefaultValue = true;
            _isPulseSig.Value = _isPulseSig.DefaultValue;

            // The default is an empty int list with zero entries. Code that reads this value must
            // accept an empty list as the starting state.
            _timeGaps = new SAListParameter<int>();
            _timeGaps.Key = "NR5GEvmTimeGaps";
            _timeGaps.DefaultValue = new SAListValue<int>(new int[] { });
            _timeGaps.Value = _timeGaps.DefaultValue;

            // Only the key and a default of 0 are set; this block assigns no minimum or maximum.
            _timeGapsRepeatIndex = new IntParameter();
            _timeGapsRepeatIndex.Key = "NR5GEvmTimeGapsRepeatIdx";
            _timeGapsRepeatIndex.DefaultValue = 0;
            _timeGapsRepeatIndex.Value = _timeGapsRepeatIndex.DefaultValue;

            // Value is assigned before MinValue here, unlike the other blocks. The default of 1
            // equals the minimum of 1, so the starting value is in range either way. No maximum is
            // set in this block.
            _txAntennas = new IntParameter();
            _txAntennas.Key = "NR5GEvmNumTxAnt";
            _txAntennas.DefaultValue = 1;
            _txAntennas.Value = _txAntennas.DefaultValue;
            _txAntennas.MinValue = 1;

            // Bounded to 0 through 1, with a default of 0.005.
            _txWndBeta = new DoubleParameter();
            _txWndBeta.Key = "NR5GEvmWndBeta";
            _txWndBeta.MinValue = 0;
            _txWndBeta.MaxValue = 1;
            _txWndBeta.DefaultValue = 0.005;
            _txWndBeta.Value = _txWndBeta.DefaultValue;

            // The boost list for QAM IDs, the unknown-pilot boost and the user boost list below
            // all default to 1. The two lists default to one entry each, and the double has no
            // limits set here.
            _qamIdsBoostLvl = new SAListParameter<float>();
            _qamIdsBoostLvl.Key = "NR5GEvmBoostQAMModIDs";
            _qamIdsBoostLvl.DefaultValue = new SAListValue<float>(new float[] { 1 });
            _qamIdsBoostLvl.Value = _qamIdsBoostLvl.DefaultValue;

            _unknownPolitsBoostLvl = new DoubleParameter();
            _unknownPolitsBoostLvl.Key = "NR5GEvmBoostUnknownPilots";
            _unknownPolitsBoostLvl.DefaultValue = 1;
            _unknownPolitsBoostLvl.Value = _unknownPolitsBoostLvl.DefaultValue;

            _usersBoostLvl = new SAListParameter<float>();
            _usersBoostLvl.Key = "NR5GEvmBoostUsers";
            _usersBoostLvl.DefaultValue = new SAListValue<float>(new float[] { 1 });
            _usersBoostLvl.Value = _usersBoostLvl.DefaultValue;

            // The default of 60 sits exactly at MaxValue, so the interval can only be lowered from
            // its start. The range is 1 to 60.
            _measInterval = new IntParameter();
            _measInterval.Key = "NR5GEvmMeasInt";
            _measInterval.MinValue = 1;
            _measInterval.MaxValue = 60;
            _measInterval.DefaultValue = 60;
            _measInterval.Value = _measInterval.DefaultValue;

            // Limited to 0 through 700, starting at 0.
            _measOffset = new IntParameter();
            _measOffset.Key = "NR5GEvmMeasOffset";
            _measOffset.MinValue = 0;
            _measOffset.MaxValue = 700;
            _measOffset.DefaultValue = 0;
            _measOffset.Value = _measOffset.DefaultValue;

            // The minimum is 1 and the maximum is int.MaxValue. The default of 60 matches the
            // measurement interval default above, and the selection enum that follows starts at
            // Automatic.
            _resultLength = new IntParameter();
            _resultLength.Key = "NR5GEvmResLen";
            _resultLength.MinValue = 1;
            _resultLength.MaxValue = int.MaxValue;
            _resultLength.DefaultValue = 60;
            _resultLength.Value = _resultLength.DefaultValue;

            _resultLengthSelction = new EnumParameter(typeof(ResultLengthSelection), true);
            _resultLengthSelction.Key = "NR5GEvmResLenSel";
            _resultLengthSelction.DefaultValue = ResultLengthSelection.Automatic;
            _resultLengthSelction.Value = _resultLengthSelction.DefaultValue;

            // Only a minimum of 0 is set; there is no maximum in this block. The default is 0.004.
            _searchLength = new TimeParameter();
            _searchLength.Key = "NR5GEvmSrchLen";
            _searchLength.MinValue = 0;
            _searchLength.DefaultValue = 0.004;
            _searchLength.Value = _searchLength.DefaultValue;

            _isPulseSearchEnabled = new BooleanParameter();
            _isPulseSearchEnabled.Key = "NR5GEvmPulseSrch";
            _isPulseSearchEnabled.DefaultValue = true;
            _isPulseSearchEnabled.Value = _isPulseSearchEnabled.DefaultValue;

            // The threshold-auto flag defaults to true, and the manual threshold below still gets
            // its own range and default of -20.
            _isPulseSearchThreshAuto = new BooleanParameter();
            _isPulseSearchThreshAuto.Key = "NR5GEvmPulseThreshAuto";
            _isPulseSearchThreshAuto.DefaultValue = true;
            _isPulseSearchThreshAuto.Value = _isPulseSearchThreshAuto.DefaultValue;

            // The range is -200 through 0, so a positive threshold is out of range. The default of
            // -20 lies inside it.
            _pulseSearchThresh = new RelativeAmplitudeParameter();
            _pulseSearchThresh.Key = "NR5GEvmPulseThresh";
            _pulseSearchThresh.MinValue = -200;
            _pulseSearchThresh.MaxValue = 0;
            _pulseSearchThresh.DefaultValue = -20;
            _pulseSearchThresh.Value = _pulseSearchThresh.DefaultValue;

            // Of the four equalizer source flags, data and pilots default to false, while the DC
            // pilot and the preamble default to true.
            _isEqUseData = new BooleanParameter();
            _isEqUseData.Key = "NR5GEvmEqUseData";
            _isEqUseData.DefaultValue = false;
            _isEqUseData.Value = _isEqUseData.DefaultValue;

            _isEqUseDcPilot = new BooleanParameter();
            _isEqUseDcPilot.Key = "NR5GEvmEqUseDCPilot";
            _isEqUseDcPilot.DefaultValue = true;
            _isEqUseDcPilot.Value = _isEqUseDcPilot.DefaultValue;

            _isEqUsePilots = new BooleanParameter();
            _isEqUsePilots.Key = "NR5GEvmEqUsePilot";
            _isEqUsePilots.DefaultValue = false;
            _isEqUsePilots.Value = _isEqUsePilots.DefaultValue;

            _isEqUsePreamble = new BooleanParameter();
            _isEqUsePreamble.Key = "NR5GEvmEqUsePmbl";
            _isEqUsePreamble.DefaultValue = true;
            _isEqUsePreamble.Value = _isEqUsePreamble.DefaultValue;

            // The averaging mode starts at EqualWeight.
            _eqAvgMode = new EnumParameter(typeof(EqualizerMode), true);
            _eqAvgMode.Key = "NR5GEvmEqMode";
            _eqAvgMode.DefaultValue = EqualizerMode.EqualWeight;
            _eqAvgMode.Value = _eqAvgMode.DefaultValue;

            // The key ends in "Manual" while the default is Automatic. The key is used exactly as
            // written.
            _initialEqMode = new EnumParameter(typeof(InitialEqualizerMode), true);
            _initialEqMode.Key = "NR5GEvmInitEqModeManual";
            _initialEqMode.DefaultValue = InitialEqualizerMode.Automatic;
            _initialEqMode.Value = _initialEqMode.DefaultValue;

            // The minimum is 1 and no maximum is set, so zero initial symbols is out of range. The
            // default is 1.
            _initialEqSymbols = new IntParameter();
            _initialEqSymbols.Key = "NR5GEvmInitEqModeSymbolIndex";
            _initialEqSymbols.MinValue = 1;
            _initialEqSymbols.DefaultValue = 1;
            _initialEqSymbols.Value = _initialEqSymbols.DefaultValue;

            // Amplitude, phase and timing tracking, in the three blocks from here, all default to
            // true.
            _isTrackAmpltd = new BooleanParameter();
            _isTrackAmpltd.Key = "NR5GEvmTrkAmp";
            _isTrackAmpltd.DefaultValue = true;
            _isTrackAmpltd.Value = _isTrackAmpltd.DefaultValue;

            _isTrackPhase = new BooleanParameter();
            _isTrackPhase.Key = "NR5GEvmTrkPhase";
            _isTrackPhase.DefaultValue = true;
            _isTrackPhase.Value = _isTrackPhase.DefaultValue;

            _isTrackTiming = new BooleanParameter();
            _isTrackTiming.Key = "NR5GEvmTrkTiming";
            _isTrackTiming.DefaultValue = true;
            _isTrackTiming.Value = _isTrackTiming.DefaultValue;

            // The selection starts at None. The filter parameters that follow are created with
            // defaults anyway, so switching the selection later finds them already populated.
            _filterSelection = new EnumParameter(typeof(MulticarrierFilterSelection), true);
            _filterSelection.Key = "NR5GEvmMulticarrierFiltSel";
            _filterSelection.DefaultValue = MulticarrierFilterSelection.None;
            _filterSelection.Value = _filterSelection.DefaultValue;

            // The arbitrary coefficient list defaults to a single 1, and the sample ratio after it
            // defaults to 1 with no limits set.
            _filterArbCoefs = new SAListParameter<float>();
            _filterArbCoefs.Key = "NR5GEvmMulticarrierFiltArbCoefs";
            _filterArbCoefs.DefaultValue = new SAListValue<float>(new float[] { 1 });
            _filterArbCoefs.Value = _filterArbCoefs.DefaultValue;

            _filterArbCoefsSmpRatio = new DoubleParameter();
            _filterArbCoefsSmpRatio.Key = "NR5GEvmMulticarrierFiltArbCoefsSmpRatio";
            _filterArbCoefsSmpRatio.DefaultValue = 1;
            _filterArbCoefsSmpRatio.Value = _filterArbCoefsSmpRatio.DefaultValue;

            // Attenuation is limited to -300 through 0 with a default of -60, so a positive
            // attenuation is out of range.
            _filterRemezAtten = new RelativeAmplitudeParameter();
            _filterRemezAtten.Key = "NR5GEvmMulticarrierFiltRemezAtten";
            _filterRemezAtten.MinValue = -300;
            _filterRemezAtten.MaxValue = 0;
            _filterRemezAtten.DefaultValue = -60;
            _filterRemezAtten.Value = _filterRemezAtten.DefaultValue;

            // The minimum is 0.0001 rather than 0, so zero ripple is out of range. The maximum is
            // 20 and the default is 0.1.
            _filterRemezRipple = new RelativeAmplitudeParameter();
            _filterRemezRipple.Key = "NR5GEvmMulticarrierFiltRemezRipple";
            _filterRemezRipple.MinValue = 0.0001;
            _filterRemezRipple.MaxValue = 20;
            _filterRemezRipple.DefaultValue = 0.1;
            _filterRemezRipple.Value = _filterRemezRipple.DefaultValue;

            // Pass bandwidth and transition bandwidth share the range 0 to 1. Their defaults are
            // 0.8 and 0.1.
            _filterPassBw = new DoubleParameter();
            _filterPassBw.Key = "NR5GEvmMulticarrierFiltPassBW";
            _filterPassBw.MinValue = 0;
            _filterPassBw.MaxValue = 1;
            _filterPassBw.DefaultValue = 0.8;
            _filterPassBw.Value = _filterPassBw.DefaultValue;

            _filterTransBW = new DoubleParameter();
            _filterTransBW.Key = "NR5GEvmMulticarrierFiltTransBW";
            _filterTransBW.MinValue = 0;
            _filterTransBW.MaxValue = 1;
            _filterTransBW.DefaultValue = 0.1;
            _filterTransBW.Value = _filterTransBW.DefaultValue;

            // The auto-length flag is created before the length it governs, although the field
            // list declares them the other way round. The flag defaults to true.
            _filterIsWindowedSincLengthAuto = new BooleanParameter();
            _filterIsWindowedSincLengthAuto.Key = "NR5GEvmMulticarrierFiltWndSincLenAuto";
            _filterIsWindowedSincLengthAuto.DefaultValue = true;
            _filterIsWindowedSincLengthAuto.Value = _filterIsWindowedSincLengthAuto.DefaultValue;

            // The length runs from 1 to 1000 and defaults to 32.
            _filterWindowedSincLength = new IntParameter();
            _filterWindowedSincLength.Key = "NR5GEvmMulticarrierFiltWndSincLen";
            _filterWindowedSincLength.MinValue = 1;
            _filterWindowedSincLength.MaxValue = 1000;
            _filterWindowedSincLength.DefaultValue = 32;
            _filterWindowedSincLength.Value = _filterWindowedSincLength.DefaultValue;

            // The window enum starts at Hanning.
            _filterWindowedSincWindow = new EnumParameter(typeof(MulticarrierFilterWindowedSincWindow), true);
            _filterWindowedSincWindow.Key = "NR5GEvmMulticarrierFiltWndSincWnd";
            _filterWindowedSincWindow.DefaultValue = MulticarrierFilterWindowedSincWindow.Hanning;
            _filterWindowedSincWindow.Value = _filterWindowedSincWindow.DefaultValue;

            // Sample clock compensation defaults to false, and EVM normalization by reference, in
            // the next block, defaults to true.
            _isSampleClockErrCompensated = new BooleanParameter();
            _isSampleClockErrCompensated.Key = "NR5GEvmSampleClockCompensated";
            _isSampleClockErrCompensated.DefaultValue = false;
            _isSampleClockErrCompensated.Value = _isSampleClockErrCompensated.DefaultValue;

            _isEvmNormByReference = new BooleanParameter();
            _isEvmNormByReference.Key = "NR5GEvmEVMNormRef";
            _isEvmNormByReference.DefaultValue = true;
            _isEvmNormByReference.Value = _isEvmNormByReference.DefaultValue;

            // The extended lock range defaults to on. Its width is limited to 1 through 64 and
            // defaults to 10.
            _isExtendedFreqLockRange = new BooleanParameter();
            _isExtendedFreqLockRange.Key = "NR5GEvmExtendFreqLockRange";
            _isExtendedFreqLockRange.DefaultValue = true;
            _isExtendedFreqLockRange.Value = _isExtendedFreqLockRange.DefaultValue;

            _extendedFreqLockRangeWidth = new IntParameter();
            _extendedFreqLockRangeWidth.Key = "NR5GEvmExtendFreqLockRangeWidth";
            _extendedFreqLockRangeWidth.MinValue = 1;
            _extendedFreqLockRangeWidth.MaxValue = 64;
            _extendedFreqLockRangeWidth.DefaultValue = 10;
            _extendedFreqLockRangeWidth.Value = _extendedFreqLockRangeWidth.DefaultValue;

            // Spectrum mirroring starts off.
            _isFreqSpectrumMirrored = new BooleanParameter();
            _isFreqSpectrumMirrored.Key = "NR5GEvmMirrorFreq";
            _isFreqSpectrumMirrored.DefaultValue = false;
            _isFreqSpectrumMirrored.Value = _isFreqSpectrumMirrored.DefaultValue;

            // The range is -25 through 0, so positive adjustments are out of range. The default is
            // -3.125.
            _symbolTimeAdjustment = new DoubleParameter();
            _symbolTimeAdjustment.Key = "NR5GEvmSymTimeAdj";
            _symbolTimeAdjustment.MinValue = -25;
            _symbolTimeAdjustment.MaxValue = 0;
            _symbolTimeAdjustment.DefaultValue = -3.125;
            _symbolTimeAdjustment.Value = _symbolTimeAdjustment.DefaultValue;

            // The synchronization mode starts at TimeCorrelation.
            _syncMode = new EnumParameter(typeof(SynchronizationMode), true);
            _syncMode.Key = "NR5GEvmSyncMode";
            _syncMode.DefaultValue = SynchronizationMode.TimeCorrelation;
            _syncMode.Value = _syncMode.DefaultValue;

            // Of the display flags from here through the IQ normalize flag, data, pilot, preamble
            // and normalize default to true. Null subcarriers, EVM in percent, color by user and
            // sync correlation in percent default to false.
            _isDataSubcarriersDisplayed = new BooleanParameter();
            _isDataSubcarriersDisplayed.Key = "NR5GEvmDisplayData";
            _isDataSubcarriersDisplayed.DefaultValue = true;
            _isDataSubcarriersDisplayed.Value = _isDataSubcarriersDisplayed.DefaultValue;

            _isDisplayEvmInPercent = new BooleanParameter();
            _isDisplayEvmInPercent.Key = "NR5GEvmDisplayEVMPct";
            _isDisplayEvmInPercent.DefaultValue = false;
            _isDisplayEvmInPercent.Value = _isDisplayEvmInPercent.DefaultValue;

            _isNullSubcarriersDisplayed = new BooleanParameter();
            _isNullSubcarriersDisplayed.Key = "NR5GEvmDisplayZero";
            _isNullSubcarriersDisplayed.DefaultValue = false;
            _isNullSubcarriersDisplayed.Value = _isNullSubcarriersDisplayed.DefaultValue;

            _isPilotSubcarriersDisplayed = new BooleanParameter();
            _isPilotSubcarriersDisplayed.Key = "NR5GEvmDisplayPilot";
            _isPilotSubcarriersDisplayed.DefaultValue = true;
            _isPilotSubcarriersDisplayed.Value = _isPilotSubcarriersDisplayed.DefaultValue;

            _isPreambleSubcarriersDisplayed = new BooleanParameter();
            _isPreambleSubcarriersDisplayed.Key = "NR5GEvmDisplayPmbl";
            _isPreambleSubcarriersDisplayed.DefaultValue = true;
            _isPreambleSubcarriersDisplayed.Value = _isPreambleSubcarriersDisplayed.DefaultValue;

            _isDisplayColorByUserId = new BooleanParameter();
            _isDisplayColorByUserId.Key = "NR5GEvmDisplayColorByUser";
            _isDisplayColorByUserId.DefaultValue = false;
            _isDisplayColorByUserId.Value = _isDisplayColorByUserId.DefaultValue;

            _isDisplaySyncCorrelationInPercent = new BooleanParameter();
            _isDisplaySyncCorrelationInPercent.Key = "NR5GEvmDisplaySyncCorrPct";
            _isDisplaySyncCorrelationInPercent.DefaultValue = false;
            _isDisplaySyncCorrelationInPercent.Value = _isDisplaySyncCorrelationInPercent.DefaultValue;

            _isNormalizeIqTraces = new BooleanParameter();
            _isNormalizeIqTraces.Key = "NR5GEvmNormalize";
            _isNormalizeIqTraces.DefaultValue = true;
            _isNormalizeIqTraces.Value = _isNormalizeIqTraces.DefaultValue;

            // The user names string starts as string.Empty.
            _userNames = new StringParameter();
            _userNames.Key = "NR5GEvmUserNames";
            _userNames.DefaultValue = string.Empty;
            _userNames.Value = _userNames.DefaultValue;

            // The region selection starts at Automatic. The four sync interval and offset integers
            // below each get their own upper limit.
            _syncRegionSelection = new EnumParameter(typeof(SynchronizationRegionSelection), true);
            _syncRegionSelection.Key = "NR5GEvmSyncRegSel";
            _syncRegionSelection.DefaultValue = SynchronizationRegionSelection.Automatic;
            _syncRegionSelection.Value = _syncRegionSelection.DefaultValue;

            // The reference interval runs 1 to 158016 and defaults to 10.
            _syncRefInterval = new IntParameter();
            _syncRefInterval.Key = "NR5GEvmSyncRefInterval";
            _syncRefInterval.MinValue = 1;
            _syncRefInterval.MaxValue = 158016;
            _syncRefInterval.DefaultValue = 10;
            _syncRefInterval.Value = _syncRefInterval.DefaultValue;

            // The reference offset runs 0 to 158014 and defaults to 0. Its maximum is 2 below the
            // maximum of the reference interval.
            _syncRefOffset = new IntParameter();
            _syncRefOffset.Key = "NR5GEvmSyncRefOffset";
            _syncRefOffset.MinValue = 0;
            _syncRefOffset.MaxValue = 158014;
            _syncRefOffset.DefaultValue = 0;
            _syncRefOffset.Value = _syncRefOffset.DefaultValue;

            // The search interval and the search offset that follows share the maximum of 158015.
            // The interval has a minimum of 1 and a default of 10.
            _syncSearchInterval = new IntParameter();
            _syncSearchInterval.Key = "NR5GEvmSyncSearchInterval";
            _syncSearchInterval.MinValue = 1;
            _syncSearchInterval.MaxValue = 158015;
            _syncSearchInterval.DefaultValue = 10;
            _syncSearchInterval.Value = _syncSearchInterval.DefaultValue;

            // The offset allows 0, which is also its default.
            _syncSearchOffset = new IntParameter();
            _syncSearchOffset.Key = "NR5GEvmSyncSearchOffset";
            _syncSearchOffset.MinValue = 0;
            _syncSearchOffset.MaxValue = 158015;
            _syncSearchOffset.DefaultValue = 0;
            _syncSearchOffset.Value = _syncSearchOffset.DefaultValue;

            // The modulation scheme starts at Ofdm, and the multiple access scheme in the next
            // block starts at None.
            _modulationScheme = new EnumParameter(typeof(ModulationScheme), true);
            _modulationScheme.Key = "NR5GEvmModScheme";
            _modulationScheme.DefaultValue = ModulationScheme.Ofdm;
            _modulationScheme.Value = _modulationScheme.DefaultValue;

            _multipleAccessScheme = new EnumParameter(typeof(MultipleAccessScheme), true);
            _multipleAccessScheme.Key = "NR5GEvmMultiAccessScheme";
            _multipleAccessScheme.DefaultValue = MultipleAccessScheme.None;
            _multipleAccessScheme.Value = _multipleAccessScheme.DefaultValue;

            // The range is 1 to 1 << 16 = 65536, the same maximum as the FFT length. The default
            // is 4.
            _fbmcFilterOverlapFactor = new IntParameter();
            _fbmcFilterOverlapFactor.Key = "NR5GEvmFbmcFiltOvlpFactor";
            _fbmcFilterOverlapFactor.MinValue = 1;
            _fbmcFilterOverlapFactor.MaxValue = 1 << 16;
            _fbmcFilterOverlapFactor.DefaultValue = 4;
            _fbmcFilterOverlapFactor.Value = _fbmcFilterOverlapFactor.DefaultValue;

            // The default holds four float coefficients, the first being 1.
            _fbmcFreqDomainFilterCoefs = new SAListParameter<float>();
            _fbmcFreqDomainFilterCoefs.Key = "NR5GEvmFbmcFreqFiltCoefs";
            _fbmcFreqDomainFilterCoefs.DefaultValue = new SAListValue<float>(new float[] { 1, 0.9719598f, 0.7071068f, 0.235147f });
            _fbmcFreqDomainFilterCoefs.Value = _fbmcFreqDomainFilterCoefs.DefaultValue;

            // The NOMA boost list defaults to a single 1.
            _nomaQamIdentifierBoostLevels2 = new SAListParameter<float>();
            _nomaQamIdentifierBoostLevels2.Key = "NR5GEvmNomaBoostQAMModIDs2";
            _nomaQamIdentifierBoostLevels2.DefaultValue = new SAListValue<float>(new float[] { 1 });
            _nomaQamIdentifierBoostLevels2.Value = _nomaQamIdentifierBoostLevels2.DefaultValue;

            // The default IDs are 0 through 5, the same six values as the _qamIds default.
            _nomaQamIdentifiers2 = new SAListParameter<int>();
            _nomaQamIdentifiers2.Key = "NR5GEvmNomaQAMModID2"; //Not NR5GEvmNomaQAMModIDs2 -- help support
            _nomaQamIdentifiers2.DefaultValue = new SAListValue<int>(new int[] { 0, 1, 2, 3, 4, 5 });
            _nomaQamIdentifiers2.Value = _nomaQamIdentifiers2.DefaultValue;

            // Limited to 2 through 8, with a default of 4.
            _scmaCodeWordSize = new IntParameter();
            _scmaCodeWordSize.Key = "NR5GEvmScmaCodeWordSize";
            _scmaCodeWordSize.MinValue = 2;
            _scmaCodeWordSize.MaxValue = 8;
            _scmaCodeWordSize.DefaultValue = 4;
            _scmaCodeWordSize.Value = _scmaCodeWordSize.DefaultValue;

            // The default codebook has 32 float entries.
            _scmaCodeBook = new SAListParameter<float>();
            _scmaCodeBook.Key = "NR5GEvmScmaCodebook";
            _scmaCodeBook.DefaultValue = new SAListValue<float>(new float[] { 1, 0, 0, 0, -1, 0, 0, 0, 0, 1, 0, 0, 0, -1, 0, 0, 0, 0, 1, 0, 0, 0, -1, 0, 0, 0, 0, 1, 0, 0, 0, -1 });
            _scmaCodeBook.Value = _scmaCodeBook.DefaultValue;

            // The default is two entries, both true. The layer count default below is also 2, so a
            // change to one of these defaults leaves the list length and the count different
            // unless both are edited.
            _scmaEnabledLayers = new SAListParameter<bool>();
            _scmaEnabledLayers.Key = "NR5GEvmScmaEnabledLayers";
            _scmaEnabledLayers.DefaultValue = new SAListValue<bool>(new bool[] { true, true });
            _scmaEnabledLayers.Value = _scmaEnabledLayers.DefaultValue;

            // The layer count runs from 1 to 8 and defaults to 2.
            _scmaNumOfLayers = new IntParameter();
            _scmaNumOfLayers.Key = "NR5GEvmScmaNumLayers";
            _scmaNumOfLayers.MinValue = 1;
            _scmaNumOfLayers.MaxValue = 8;
            _scmaNumOfLayers.DefaultValue = 2;
            _scmaNumOfLayers.Value = _scmaNumOfLayers.DefaultValue;

            // The spreading factor runs from 1 to 6 and defaults to 2. It is the last parameter
            // created, and after this every field holds a non-null object.
            _scmaSpreadingFactor = new IntParameter();
            _scmaSpreadingFactor.Key = "NR5GEvmScmaSprFactor";
            _scmaSpreadingFactor.MinValue = 1;
            _scmaSpreadingFactor.MaxValue = 6;
            _scmaSpreadingFactor.DefaultValue = 2;
            _scmaSpreadingFactor.Value = _scmaSpreadingFactor.DefaultValue;
        }
        #endregion
    }
}
