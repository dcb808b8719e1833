/*
 * Rebuilds the MAC's per-carrier acquisition and demodulation lists from the data dictionary. The
 * constructor keeps the MAC, the demod-settings reader, the carrier-settings reader and the
 * boolean array that marks which carriers to measure. Execute walks carrier indices 0 to 7. For
 * each enabled carrier it points the shared demod reader at that carrier's parameter dictionary
 * and the carrier settings at that index, then builds one acquisition config and one demod setting
 * from values read through those readers. The readers are shared and repointed for every carrier,
 * so each carrier's objects must be finished before the loop moves to the next index.
 */
using System.Linq;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.Measurements.Common;
using BriroDor.MAC;
using BriroDor.MAC.Msr;
using BriroDor.Application;

namespace BriroDor.Measurements.CustomOfdm
{
    // This class configures the associated MAC class from the UI data. 
    // It must eschew states (parameters, etc.) but it does have access to the 
    // data dictionary.
    // It is used only by the MAC, not the UI.
    public class CustomOfdmCarrierSetupHelper: MccMeasCarrierSetupHelper
    {
        /// <summary>
        /// The MAC whose AcqConfigs and DemodSettings lists Execute empties and refills on every
        /// call.
        /// </summary>
        private BriroDor.MAC.CustomOfdm _macMeas;
        /// <summary>
        /// The same reader object is passed to the base constructor. SetCcDictionary repoints it
        /// for each carrier, so what it returns depends on the carrier selected most recently.
        /// </summary>
        private CustomOfdmDemodSettings _ofdmDemodSettings;

        public CustomOfdmCarrierSetupHelper(IDataDictionary data,
            BriroDor.MAC.CustomOfdm mac, CustomOfdmDemodSettings demodSettings,
            CustomOfdmComponentCarrierSettings ccSettings)
            : base(data, mac, demodSettings, ccSettings)
        {
            // _data, _ccSettings and _measureCc are not declared in this class, so they are
            // inherited; they are assigned here as well as being handed to the base constructor.
            _data = data;
            _macMeas = mac;
            _ofdmDemodSettings = demodSettings;
            _ccSettings = ccSettings;

            // The MeasureCarrier array is fetched once, here. Execute reads each element's Value
            // each time it runs and indexes elements 0 through 7, so the array needs at least
            // eight entries.
            _measureCc = _data.SafeGet<IBooleanParameterArray>("MeasureCarrier");
        }


        /// <summary>
        /// Called from the MAC to obtain the instrument configuration and other information needed to measure the signal
        /// </summary>
        public override void Execute()
        {
            // Both lists are cleared first so that each call replaces their contents instead of
            // appending. They stay aligned because every enabled carrier adds exactly one entry to
            // each. Example: with only carriers 0 and 3 enabled, each list ends with two entries,
            // and position 1 holds carrier 3.
            _macMeas.AcqConfigs.Clear(); //clear existing list since we are going to regenerate here
            _macMeas.DemodSettings.Clear();
            for (int i = 0; i < 8; i++)
            {
                if (_measureCc[i].Value == true)
                {
                    // The per-carrier dictionary key is the prefix plus the index, for example
                    // "DemodFlexOfdmParamSet3". The explicit cast throws InvalidCastException if
                    // that entry is not an IDataDictionary.
                    IDataDictionary ccDic = (IDataDictionary)_data["DemodFlexOfdmParamSet" + i];
                    // These two calls must come before SetupAcqConfig and SetupDemodSetting,
                    // because both read through the shared readers. Without them, the carrier
                    // would get the previous carrier's values.
                    _ofdmDemodSettings.SetCcDictionary(ccDic);
                    _ccSettings.SetCcIndex(i);
                    IQAcqConfigWithAtten acqConfig = new IQAcqConfigWithAtten();
                    // Fills the new config from the carrier now selected on the shared readers.
                    SetupAcqConfig(acqConfig);
                    _macMeas.AcqConfigs.Add(acqConfig);

                    CustomOfdmDemodSetting demodSetting = new CustomOfdmDemodSetting();
                    // CcNum keeps the true carrier index, because list positions skip disabled
                    // carriers. In the example above, carrier 3 sits at position 1 and has CcNum
                    // 3.
                    demodSetting.CcNum = i;
                    SetupDemodSetting(demodSetting);
                    _macMeas.DemodSettings.Add(demodSetting);
                }
            }
        }

        /// <summary>
        /// Copies every demodulation value for the currently selected carrier from the shared
        /// reader onto the MAC's setting object. Each reader property looks up the dictionary when
        /// it is read, so the values reflect the parameters as they are at the time of the call.
        /// The as cast yields null for any other IMccDemodSetting type, and the first assignment
        /// would then throw NullReferenceException. A few values are converted along the way, such
        /// as booleans stored as 1 or 0.
        /// </summary>
        protected override void SetupDemodSetting(IMccDemodSetting mccDemodSetting)
        {            
            var demodSetting = mccDemodSetting as CustomOfdmDemodSetting;

            demodSetting.FftSize = _ofdmDemodSettings.FftLength;
            demodSetting.GuardIntervalPerSymbol = _ofdmDemodSettings.GuardIntervalPerSymbol;
            demodSetting.GuardIntervalRepeatIndex = _ofdmDemodSettings.GuardIntervalRepeatIndex;
            demodSetting.GuardLowerSubcarriers = _ofdmDemodSettings.GuardLowerSubcarriers;
            demodSetting.GuardUpperSubcarriers = _ofdmDemodSettings.GuardUpperSubcarriers;
            demodSetting.HalfSubcarrierShift = _ofdmDemodSettings.HalfSubcarrierShift;
            demodSetting.OfdmSystemSampleFrequency = _ofdmDemodSettings.OfdmSystemSampleFrequency;
            demodSetting.PilotIqValues = _ofdmDemodSettings.PilotIqValues;
            demodSetting.PreambleIqValues = _ofdmDemodSettings.PreambleIqValues;
            demodSetting.QamIdentifiers = _ofdmDemodSettings.QamIdentifiers;
            demodSetting.QamLevels = _ofdmDemodSettings.QamLevels;
            demodSetting.ResourceMap = _ofdmDemodSettings.ResourceMap;
            demodSetting.ResourceModulation = _ofdmDemodSettings.ResourceModulation;
            demodSetting.ResourceRepeatIndex = _ofdmDemodSettings.ResourceRepeatIndex;
            demodSetting.IsPulsedSignal = _ofdmDemodSettings.IsPulsedSignal;
            demodSetting.TimeGaps = _ofdmDemodSettings.TimeGaps;
            demodSetting.TimeGapRepeatIndex = _ofdmDemodSettings.TimeGapRepeatIndex;
            demodSetting.NumTxAntennas = _ofdmDemodSettings.NumTxAntennas;
            demodSetting.TxWindowBeta = _ofdmDemodSettings.TxWindowBeta;
            demodSetting.QamIdBoostLevels = _ofdmDemodSettings.QamIdBoostLevels;
            demodSetting.UnknownPilotBoostLevel = _ofdmDemodSettings.UnknownPilotBoostLevel;
            demodSetting.UserBoostLevels = _ofdmDemodSettings.UserBoostLevels;

            // From here on, the setting names differ from the reader names, for example
            // IsPulseSearchEnabled is stored as IsPulseSearchOn and EqAvgMode as EqualizerMode.
            demodSetting.MeasInterval = _ofdmDemodSettings.MeasInterval;
            demodSetting.MeasOffset = _ofdmDemodSettings.MeasOffset;
            demodSetting.ResultLength = _ofdmDemodSettings.ResultLength;
            demodSetting.ResultLengthAuto = _ofdmDemodSettings.ResultLengthAuto;
            demodSetting.IsPulseSearchOn = _ofdmDemodSettings.IsPulseSearchEnabled;
            demodSetting.IsPulseSearchThreshAuto = _ofdmDemodSettings.IsPulseSearchThreshAuto;
            demodSetting.PulseSearchThreshold = _ofdmDemodSettings.PulseSearchThresh;
            demodSetting.IsEqUseData = _ofdmDemodSettings.IsEqUseData;
            demodSetting.IsEqUseDcPilot = _ofdmDemodSettings.IsEqUseDcPilot;
            demodSetting.IsEqUsePilot = _ofdmDemodSettings.IsEqUsePilots;
            demodSetting.IsEqUsePreamble = _ofdmDemodSettings.IsEqUsePreamble;
            // EqAvgMode is already reduced to 0 or 1 by the reader, so only that distinction
            // reaches the MAC.
            demodSetting.EqualizerMode = _ofdmDemodSettings.EqAvgMode;
            // The MAC field is an int, so automatic becomes 1 and every other initial equalizer
            // mode becomes 0.
            demodSetting.IsInitEqModeAuto = _ofdmDemodSettings.IsInitEqModeAuto ? (int)1 : (int)0;
            demodSetting.InitEqSymblNum = _ofdmDemodSettings.InitialEqSymbols;
            demodSetting.IsTrackDataSubcarriers = _ofdmDemodSettings.IsTrackDataSubcarr;
            demodSetting.IsTrackAmplitude = _ofdmDemodSettings.IsTrackAmpltd;
            demodSetting.IsTrackPhase = _ofdmDemodSettings.IsTrackPhase;
            demodSetting.IsTrackTiming = _ofdmDemodSettings.IsTrackTiming;
            demodSetting.MultiCarrierFilterSelection = _ofdmDemodSettings.FilterSelection;
            demodSetting.MultiCarrierFilterArbCoefs = _ofdmDemodSettings.FilterArbCoefs;
            demodSetting.MultiCarrierFilterArbCoefsSampFreq = _ofdmDemodSettings.FilterArbCoefsSmpRatio;
            demodSetting.MultiCarrierFilterRemezAtten = _ofdmDemodSettings.FilterRemezAtten;
            demodSetting.MultiCarrierFilterRemezRipple = _ofdmDemodSettings.FilterRemezRipple;
            demodSetting.MultiCarrierFilterPassBw = _ofdmDemodSettings.FilterPassBw;
            demodSetting.MultiCarrierFilterTransBw = _ofdmDemodSettings.FilterTransBw;
            demodSetting.MultiCarrierFilterWndSincLength = _ofdmDemodSettings.FilterWindowedSincLength;
            // Stored as 1 when the windowed-sinc length is automatic and 0 otherwise.
            demodSetting.MultiCarrierFilterWndSincLengthMode = _ofdmDemodSettings.FilterIsWindowedSincLengthAuto ? (int)1 : (int)0;
            demodSetting.MultiCarrierFilterWndSincWnd = _ofdmDemodSettings.FilterWindowedSincWindow;
            demodSetting.CompensateSymClockError = _ofdmDemodSettings.IsSampleClockErrCompensated;
            demodSetting.NormalizeEvmByReference = _ofdmDemodSettings.IsEvmNormByReference;
            demodSetting.IsExtendedFreqLockRange = _ofdmDemodSettings.IsExtendedFreqLockRange;
            demodSetting.ExtendedFreqLockRangeWidth = _ofdmDemodSettings.ExtendedFreqLockRangeWidth;
            demodSetting.IsMirrorFreqSpectrum = _ofdmDemodSettings.IsFreqSpectrumMirrored;
            demodSetting.SymbolTimeAdjust = _ofdmDemodSettings.SymbolTimeAdjustment;
            // This is true only when the sync mode is time correlation; every other mode gives
            // false.
            demodSetting.IsTimeRefSyncOn = _ofdmDemodSettings.IsTimeRefSyncOn;
            demodSetting.DisplayDataSubCarr = _ofdmDemodSettings.IsDataSubcarriersDisplayed;
            demodSetting.DisplayNullSubCarr = _ofdmDemodSettings.IsNullSubcarriersDisplayed;
            demodSetting.DisplayPilotSubCarr = _ofdmDemodSettings.IsPilotSubcarriersDisplayed;
            demodSetting.DisplayPreambleSubCarr = _ofdmDemodSettings.IsPreambleSubcarriersDisplayed;
            demodSetting.DisplaySubCarrColorByUserId = _ofdmDemodSettings.IsDisplayColorByUserId;
            demodSetting.SyncRegionSelection = _ofdmDemodSettings.SyncRegionSelection;
            demodSetting.SyncReferenceInterval = _ofdmDemodSettings.SyncRefInterval;
            demodSetting.SyncReferenceOffset = _ofdmDemodSettings.SyncRefOffset;
            demodSetting.SyncSearchInterval = _ofdmDemodSettings.SyncSearchInterval;
            demodSetting.SyncSearchOffset = _ofdmDemodSettings.SyncSearchOffset;
            //IEEE extordinary parameters
            demodSetting.ModulationScheme = _ofdmDemodSettings.ModulationScheme;
            // The filter-bank, NOMA and SCMA values below are copied whatever scheme is selected,
            // so every carrier's dictionary must hold all of those keys.
            demodSetting.MultiAccessScheme = _ofdmDemodSettings.MultiAccessScheme;
            demodSetting.FilterOverlap = _ofdmDemodSettings.FbmcFilterOverlapFactor;
            demodSetting.FreqDomainFilterCoefs = _ofdmDemodSettings.FbmcFreqDomainFilterCoefs;
            demodSetting.NomaQamModIds = _ofdmDemodSettings.NomaQamIdentifiers;
            demodSetting.NomaQamModIdBoostLvls = _ofdmDemodSettings.NomaQamIdentifierBoostLevels;
            demodSetting.ScmaCodeWordSize = _ofdmDemodSettings.ScmaCodeWordSize;
            demodSetting.ScmaCodeBook = _ofdmDemodSettings.ScmaCodeBook;
            demodSetting.ScmaActiveLayers = _ofdmDemodSettings.ScmaEnabledLayers;
            demodSetting.ScmaLayerNum = _ofdmDemodSettings.ScmaNumOfLayers;
            demodSetting.ScmaSpreadingFactor = _ofdmDemodSettings.ScmaSpreadingFactor;

            // User names pass through as one string; no splitting happens on this side.
            demodSetting.Users = _ofdmDemodSettings.Users;
        }
    }
}
