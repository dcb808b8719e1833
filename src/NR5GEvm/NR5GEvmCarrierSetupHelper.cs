/*
 * Fills the NR5G EVM MAC object with one acquisition configuration and one demodulation setting
 * for each component carrier whose MeasureCarrier flag is set. Execute first empties both MAC
 * lists. It then walks carrier indexes 0 to 15, and for each enabled carrier it points the shared
 * demod-settings and component-carrier-settings objects at that carrier's parameter set and index.
 * Only after that does it build and append the two entries. SetupDemodSetting copies the demod
 * values from NR5GEvmDemodSettings into the MAC's NR5GEvmDemodSetting, so its output depends on
 * which carrier was selected just before it ran, and the two MAC lists grow in step in ascending
 * carrier order.
 */
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.Msr;
using BriroDor.Measurements.Common;
using Keysight.SA.Data;

    namespace BriroDor.Measurements.NR5GEvm
{
    
    /// <summary>
    /// The constructor passes its arguments to the base helper and also keeps the NR-specific MAC
    /// and demod settings in typed fields, so Execute and SetupDemodSetting can reach NR5GEvm
    /// members without casting.
    /// </summary>
    public class NR5GEvmCarrierSetupHelper : MccMeasCarrierSetupHelper
    {
        private BriroDor.MAC.NR5GEvm _macMeas;
        /// <summary>
        /// Execute reuses this one object for every carrier and points it at each carrier's
        /// dictionary in turn, so its values belong to whichever carrier was selected last.
        /// </summary>
        private NR5GEvmDemodSettings _nrdemodSettings;

        public NR5GEvmCarrierSetupHelper(IDataDictionary data, BriroDor.MAC.NR5GEvm mac, NR5GEvmDemodSettings demodSettings, 
            NR5GEvmComponentCarrierSettings ccSettings) : base(data,mac,demodSettings,ccSettings)
        {
            _data = data;
            _macMeas = mac;
            _nrdemodSettings = demodSettings;
            _ccSettings = ccSettings;
            // Execute reads this array at indexes 0 through 15, so the MeasureCarrier parameter
            // array is expected to hold at least 16 entries.
            _measureCc = _data.SafeGet<IBooleanParameterArray>("MeasureCarrier");
        }

        public override void Execute()
        {
            // Both lists are cleared first so a repeated call does not append to entries left from
            // an earlier run; position k in one list then matches position k in the other.
            _macMeas.AcqConfigs.Clear();
            _macMeas.DemodSettings.Clear();

            // Example: with flags set only at 0 and 3, each list ends with two entries, carrier 0
            // first and carrier 3 second, and the second demod setting has CcNum 3.
            for (int i = 0; i < 16; i++)
            {
                if (_measureCc[i].Value)
                {
                    // Each carrier's parameters are kept in a sub-dictionary keyed MccMeasParamSet
                    // plus the index, for example MccMeasParamSet3; the explicit cast throws if
                    // that entry is not an IDataDictionary.
                    IDataDictionary nrDdic = (IDataDictionary) _data["MccMeasParamSet" + i];
                    // These two calls select carrier i on the shared settings objects and must
                    // come before the setup calls below, which read from those objects.
                    _nrdemodSettings.SetCcDictionary(nrDdic);
                    _ccSettings.SetCcIndex(i);

                    // A new object is made for each carrier, so no two list entries share one
                    // instance; SetupAcqConfig is inherited from the base helper.
                    IQAcqConfigWithAtten acqConfig = new IQAcqConfigWithAtten();
                    SetupAcqConfig(acqConfig);
                    _macMeas.AcqConfigs.Add(acqConfig);

                    NR5GEvmDemodSetting nrEvmDemodSetting = new NR5GEvmDemodSetting();
                    // CcNum holds the carrier index, not the list position, because disabled
                    // carriers leave gaps in the index sequence.
                    nrEvmDemodSetting.CcNum = i;
                    SetupDemodSetting(nrEvmDemodSetting);
                    _macMeas.DemodSettings.Add(nrEvmDemodSetting);
                }
            }
        }

        /// <summary>
        /// Expects an NR5GEvmDemodSetting: the as-cast gives null for any other IMccDemodSetting
        /// type, and the first assignment would then throw.
        /// </summary>
        protected override void SetupDemodSetting(IMccDemodSetting demodSetting)
        {
            NR5GEvmDemodSetting nrDemodSetting = demodSetting as NR5GEvmDemodSetting;
            // Frame-structure values; each getter reads the currently selected carrier dictionary
            // at the moment it is called, and the list-valued ones arrive as arrays built with
            // ToArray.
            nrDemodSetting.FftSize = _nrdemodSettings.FftLength;
            nrDemodSetting.GuardIntervalPerSymbol = _nrdemodSettings.GuardIntervalPerSymbol;
            nrDemodSetting.GuardIntervalRepeatIndex = _nrdemodSettings.GuardIntervalRepeatIndex;
            nrDemodSetting.GuardLowerSubcarriers = _nrdemodSettings.GuardLowerSubcarriers;
            nrDemodSetting.GuardUpperSubcarriers = _nrdemodSettings.GuardUpperSubcarriers;
            nrDemodSetting.OfdmSystemSampleFrequency = _nrdemodSettings.OfdmSystemSampleFrequency;
            nrDemodSetting.PilotIqValues = _nrdemodSettings.PilotIqValues;
            nrDemodSetting.PreambleIqValues = _nrdemodSettings.PreambleIqValues;
            nrDemodSetting.QamIdentifiers = _nrdemodSettings.QamIdentifiers;
            nrDemodSetting.QamLevels = _nrdemodSettings.QamLevels;
            nrDemodSetting.ResourceMap = _nrdemodSettings.ResourceMap;
            nrDemodSetting.ResourceModulation = _nrdemodSettings.ResourceModulation;
            nrDemodSetting.ResourceRepeatIndex = _nrdemodSettings.ResourceRepeatIndex;
            nrDemodSetting.IsPulsedSignal = _nrdemodSettings.IsPulsedSignal;
            nrDemodSetting.TimeGaps = _nrdemodSettings.TimeGaps;
            nrDemodSetting.TimeGapRepeatIndex = _nrdemodSettings.TimeGapRepeatIndex;
            nrDemodSetting.NumTxAntennas = _nrdemodSettings.NumTxAntennas;
            nrDemodSetting.TxWindowBeta = _nrdemodSettings.TxWindowBeta;
            nrDemodSetting.QamIdBoostLevels = _nrdemodSettings.QamIdBoostLevels;
            nrDemodSetting.UnknownPilotBoostLevel = _nrdemodSettings.UnknownPilotBoostLevel;
            nrDemodSetting.UserBoostLevels = _nrdemodSettings.UserBoostLevels;
            
            // Measurement-region and pulse-search values; ResultLengthAuto is already reduced to a
            // bool by the settings class.
            nrDemodSetting.MeasInterval = _nrdemodSettings.MeasInterval;
            nrDemodSetting.MeasOffset = _nrdemodSettings.MeasOffset;
            nrDemodSetting.ResultLength = _nrdemodSettings.ResultLength;
            nrDemodSetting.ResultLengthAuto = _nrdemodSettings.ResultLengthAuto;
            nrDemodSetting.IsPulseSearchOn = _nrdemodSettings.IsPulseSearchEnabled;
            nrDemodSetting.IsPulseSearchThreshAuto = _nrdemodSettings.IsPulseSearchThreshAuto;
            nrDemodSetting.PulseSearchThreshold = _nrdemodSettings.PulseSearchThresh;

            // Equalizer options: EqualizerMode receives 0 or 1, and the auto flag for the initial
            // equalizer mode becomes the integer 1 for automatic or 0 for manual.
            nrDemodSetting.IsEqUseData = _nrdemodSettings.IsEqUseData;
            nrDemodSetting.IsEqUseDcPilot = _nrdemodSettings.IsEqUseDcPilot;
            nrDemodSetting.IsEqUsePilot = _nrdemodSettings.IsEqUsePilots;
            nrDemodSetting.IsEqUsePreamble = _nrdemodSettings.IsEqUsePreamble;
            nrDemodSetting.EqualizerMode = _nrdemodSettings.EqAvgMode;
            nrDemodSetting.IsInitEqModeAuto = _nrdemodSettings.IsInitEqModeAuto ? 1 : 0;
            nrDemodSetting.InitEqSymblNum = _nrdemodSettings.InitialEqSymbols;

            nrDemodSetting.IsTrackAmplitude = _nrdemodSettings.IsTrackAmpltd;
            nrDemodSetting.IsTrackPhase = _nrdemodSettings.IsTrackPhase;
            nrDemodSetting.IsTrackTiming = _nrdemodSettings.IsTrackTiming;
            nrDemodSetting.MultiCarrierFilterSelection = _nrdemodSettings.FilterSelection;
            nrDemodSetting.MultiCarrierFilterArbCoefs = _nrdemodSettings.FilterArbCoefs;
            nrDemodSetting.MultiCarrierFilterArbCoefsSampFreq = _nrdemodSettings.FilterArbCoefsSmpRatio;
            nrDemodSetting.MultiCarrierFilterRemezAtten = _nrdemodSettings.FilterRemezAtten;
            nrDemodSetting.MultiCarrierFilterRemezRipple = _nrdemodSettings.FilterRemezRipple;
            nrDemodSetting.MultiCarrierFilterPassBw = _nrdemodSettings.FilterPassBw;
            nrDemodSetting.MultiCarrierFilterTransBw = _nrdemodSettings.FilterTransBw;
            nrDemodSetting.MultiCarrierFilterWndSincLength = _nrdemodSettings.FilterWindowedSincLength;
            // Same bool-to-integer mapping: 1 when the windowed-sinc length is automatic, 0 when
            // it is set by hand.
            nrDemodSetting.MultiCarrierFilterWndSincLengthMode = _nrdemodSettings.FilterIsWindowedSincLengthAuto ? 1 : 0;
            nrDemodSetting.MultiCarrierFilterWndSincWnd = _nrdemodSettings.FilterWindowedSincWindow;
            nrDemodSetting.CompensateSymClockError = _nrdemodSettings.IsSampleClockErrCompensated;
            nrDemodSetting.NormalizeEvmByReference = _nrdemodSettings.IsEvmNormByReference;
            nrDemodSetting.IsExtendedFreqLockRange = _nrdemodSettings.IsExtendedFreqLockRange;
            nrDemodSetting.ExtendedFreqLockRangeWidth = _nrdemodSettings.ExtendedFreqLockRangeWidth;
            nrDemodSetting.IsMirrorFreqSpectrum = _nrdemodSettings.IsFreqSpectrumMirrored;
            nrDemodSetting.SymbolTimeAdjust = _nrdemodSettings.SymbolTimeAdjustment;
            nrDemodSetting.IsTimeRefSyncOn = _nrdemodSettings.IsTimeRefSyncOn;
            nrDemodSetting.DisplayDataSubCarr = _nrdemodSettings.IsDataSubcarriersDisplayed;
            nrDemodSetting.DisplayNullSubCarr = _nrdemodSettings.IsNullSubcarriersDisplayed;
            nrDemodSetting.DisplayPilotSubCarr = _nrdemodSettings.IsPilotSubcarriersDisplayed;
            nrDemodSetting.DisplayPreambleSubCarr = _nrdemodSettings.IsPreambleSubcarriersDisplayed;
            nrDemodSetting.DisplaySubCarrColorByUserId = _nrdemodSettings.IsDisplayColorByUserId;

            // Synchronization, modulation and multiple-access values arrive as the underlying
            // integers of their enums, so the MAC receives the enum numbering exactly as declared.
            nrDemodSetting.SyncRegionSelection = _nrdemodSettings.SyncRegionSelection;
            nrDemodSetting.SyncReferenceInterval = _nrdemodSettings.SyncRefInterval;
            nrDemodSetting.SyncReferenceOffset = _nrdemodSettings.SyncRefOffset;
            nrDemodSetting.SyncSearchInterval = _nrdemodSettings.SyncSearchInterval;
            nrDemodSetting.SyncSearchOffset = _nrdemodSettings.SyncSearchOffset;
            nrDemodSetting.ModulationScheme = _nrdemodSettings.ModulationScheme;
            nrDemodSetting.MultiAccessScheme = _nrdemodSettings.MultiAccessScheme;
            nrDemodSetting.FilterOverlap = _nrdemodSettings.FbmcFilterOverlapFactor;
            nrDemodSetting.FreqDomainFilterCoefs = _nrdemodSettings.FbmcFreqDomainFilterCoefs;
            nrDemodSetting.NomaQamModIds = _nrdemodSettings.NomaQamIdentifiers;
            nrDemodSetting.NomaQamModIdBoostLvls = _nrdemodSettings.NomaQamIdentifierBoostLevels;
            nrDemodSetting.ScmaCodeWordSize = _nrdemodSettings.ScmaCodeWordSize;
            nrDemodSetting.ScmaCodeBook = _nrdemodSettings.ScmaCodeBook;
            nrDemodSetting.ScmaActiveLayers = _nrdemodSettings.ScmaEnabledLayers;
            nrDemodSetting.ScmaLayerNum = _nrdemodSettings.ScmaNumOfLayers;
            nrDemodSetting.ScmaSpreadingFactor = _nrdemodSettings.ScmaSpreadingFactor;
        }

    }
    
}
