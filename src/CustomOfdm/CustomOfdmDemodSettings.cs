/*
 * Presents one OFDM carrier's demodulation parameters as typed, read-only properties, each looking
 * up a named entry in the inherited _ccDic dictionary. Nothing is cached, so each read returns the
 * current value from whichever dictionary the object holds at that moment; the setup helper calls
 * SetCcDictionary for each carrier before reading. Scalars are read directly with SafeGetValue.
 * List parameters are converted to int, bool or float arrays. Several enum selections are reduced
 * to ints or booleans before the MAC sees them.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Utils;
using BriroDor.MAC;
using BriroDor.Measurements.Common;

namespace BriroDor.Measurements.CustomOfdm
{
    public class CustomOfdmDemodSettings : MccMeasDemodSettings
    {
        //FFT Length
        public int FftLength
        {
            // Returned as stored; no range or power-of-two check is made here.
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmFFTLen"); }
        }

        //Guard Interval per symbol
        public float[] GuardIntervalPerSymbol
        {
            // GetFloatArray narrows the stored double list to floats.
            get { return GetFloatArray("DemodFlexOfdmGuardIntPerSym"); }
        }

        //Guard interval repeat index
        public int GuardIntervalRepeatIndex
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmGuardIntRepeatIdx"); }
        }

        //Guard lower subcarriers
        public int GuardLowerSubcarriers
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmGuardSubcarsLower"); }
        }

        //Guard Upper subcarriers
        public int GuardUpperSubcarriers
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmGuardSubcarsUpper"); }
        }

        //Half subcarrier shift
        public bool HalfSubcarrierShift
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmEnableHalfSubcarrierShift"); }
        }

        //OFDM System sample freq
        public double OfdmSystemSampleFrequency
        {
            get { return _ccDic.SafeGetValue<double>("DemodFlexOfdmSysSmpFreq"); }
        }

        //Get Pilot IQ vals
        public float[] PilotIqValues
        {
            get { return GetFloatArray("DemodFlexOfdmPilotVals"); }
        }

        //Get preamble IQ vals
        public float[] PreambleIqValues
        {
            get { return GetFloatArray("DemodFlexOfdmPmblVals"); }
        }

        //Get QAM Identifiers
        public int[] QamIdentifiers
        {
            get 
            {
                ListParameter temp = _ccDic.SafeGet<ListParameter>("DemodFlexOfdmQAMModID");
                // The cast through object is checked at run time. It succeeds only if ToArray
                // returns an array compatible with int[], and otherwise throws
                // InvalidCastException, for example when the list stores doubles.
                return (int[])(object)temp.Value.ToArray();
            }
        }

        //Get QAM Levels
        public int[] QamLevels
        {
            get
            {
                ListParameter temp = _ccDic.SafeGet<ListParameter>("DemodFlexOfdmQAMLevel");
                // This uses the same runtime int[] cast as QamIdentifiers, so it needs the list to
                // hold integers.
                return (int[])(object)temp.Value.ToArray();
            }
        }

        //Get Resource Map
        public int[] ResourceMap
        {
            get
            {
                ListParameter temp = _ccDic.SafeGet<ListParameter>("DemodFlexOfdmRUMap");
                // Again an int[] cast at run time, which throws if the list element type differs.
                return (int[])(object)temp.Value.ToArray();
            }
        }

        //Get Resource Modulation
        public int[] ResourceModulation
        {
            get
            {
                ListParameter temp = _ccDic.SafeGet<ListParameter>("DemodFlexOfdmRUMod");
                // This uses the same runtime int[] cast, which throws if the list element type
                // differs.
                return (int[])(object)temp.Value.ToArray();
            }
        }

        //Resource Repeat Index
        public int ResourceRepeatIndex
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmRURepeatIdx"); }
        }

        //Enable Pulsed Signal
        public bool IsPulsedSignal
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmPulseSig"); }
        }

        //Time Gaps
        public int[] TimeGaps
        {
            get
            {
                ListParameter temp = _ccDic.SafeGet<ListParameter>("DemodFlexOfdmTimeGaps");
                // This uses the same runtime int[] cast, which throws if the list element type
                // differs.
                return (int[])(object)temp.Value.ToArray();
            }
        }

        //Time Gap Repeat Index
        public int TimeGapRepeatIndex
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmTimeGapsRepeatIdx"); }
        }

        //Number of antenas
        public int NumTxAntennas
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmNumTxAnt"); }
        }

        //Tx Window Beta
        public double TxWindowBeta
        {
            get { return _ccDic.SafeGetValue<double>("DemodFlexOfdmWndBeta"); }
        }

        //QAM order boost levels
        public float[] QamIdBoostLevels
        {
            // Each boost level is narrowed from double to float by GetFloatArray.
            get { return GetFloatArray("DemodFlexOfdmBoostQAMModIDs"); }
        }

        //Unknown pilot boost level
        public double UnknownPilotBoostLevel
        {
            get { return _ccDic.SafeGetValue<double>("DemodFlexOfdmBoostUnknownPilots"); }
        }

        //User Boost Levels
        public float[] UserBoostLevels
        {
            get { return GetFloatArray("DemodFlexOfdmBoostUsers"); }
        }
   
        //Meas Interval
        public int MeasInterval
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmMeasInt"); }
        }

        //Meas offset
        public int MeasOffset
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmMeasOffset"); }
        }

        //Get Result Length
        public int ResultLength
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmResLen"); }
        }

        //Result Length Auto set
        public bool ResultLengthAuto
        {
            get 
            {
                // Both sides are compared as ints. Only Automatic gives true, and any other
                // selection counts as not automatic.
                int resultLength = ((int)_ccDic.SafeGetValue<ResultLengthSelection>("DemodFlexOfdmResLenSel"));
                return resultLength == ((int)ResultLengthSelection.Automatic);
            }
        }

        // Search Len 
        public override double SearchLength
        {
            // Overrides the base search length with this carrier's own value.
            get { return _ccDic.SafeGetValue<double>("DemodFlexOfdmSrchLen"); }
        }

        //Is Pulse search on
        public bool IsPulseSearchEnabled
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmPulseSrch"); }
        }

        //Pulse search thresh auto
        public bool IsPulseSearchThreshAuto
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmPulseThreshAuto"); }
        }

        //Pulse search thresh
        public double PulseSearchThresh
        {
            get { return _ccDic.SafeGetValue<double>("DemodFlexOfdmPulseThresh"); }
        }

        //Is equilizer using data
        public bool IsEqUseData
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmEqUseData"); }
        }

        //Is Equalizer using DC pilot
        public bool IsEqUseDcPilot
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmEqUseDCPilot"); }
        }

        //Is equalizer using pilots
        public bool IsEqUsePilots
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmEqUsePilot"); }
        }

        //Is equalizer using preamble
        public bool IsEqUsePreamble
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmEqUsePmbl"); }
        }

        //Eq Averaging mode - 0 for the first equalizer mode, 1 otherwise
        public int EqAvgMode
        {
            get 
            {
                // Example: a mode with underlying value 0 gives 0, and values 1 and 3 both give 1,
                // so the MAC can tell only the zero mode apart from all the others.
                int eqMode = (int)_ccDic.SafeGetValue<EqualizerMode>("DemodFlexOfdmEqMode");
                return(eqMode == 0 ? 0 : 1);
            }
        }

        //Initial EqMode
        public bool IsInitEqModeAuto
        {
            get 
            {
                // The result is true only when the stored value equals
                // InitialEqualizerMode.Automatic, whatever the key name says.
                InitialEqualizerMode initEqModeManual = _ccDic.SafeGetValue<InitialEqualizerMode>("DemodFlexOfdmInitEqModeManual");
                return  (initEqModeManual == InitialEqualizerMode.Automatic);
            }
        }

        //Initial equilizer number of symbols
        public int InitialEqSymbols
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmInitEqModeSymbolIndex"); }
        }

        //Track Data Subcarriers
        public bool IsTrackDataSubcarr 
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmTrkData"); }
        }
        
        //Track amplitude
        public bool IsTrackAmpltd
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmTrkAmp"); }
        }

        //Track phase
        public bool IsTrackPhase
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmTrkPhase"); }
        }

        //Track Timing
        public bool IsTrackTiming
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmTrkTiming"); }
        }
        
        //Filter Selection
        public int FilterSelection
        {
            // The enum is passed on as its underlying integer, so the MAC must use the same
            // numbering.
            get { return ((int)_ccDic.SafeGetValue<MulticarrierFilterSelection>("DemodFlexOfdmMulticarrierFiltSel")); }
        }

        //Filter arb coefs
        public float[] FilterArbCoefs
        {
            get { return GetFloatArray("DemodFlexOfdmMulticarrierFiltArbCoefs"); }
        }

        //Arb Coefs SR
        public double FilterArbCoefsSmpRatio
        {
            get { return _ccDic.SafeGetValue<double>("DemodFlexOfdmMulticarrierFiltArbCoefsSmpRatio"); }
        }

        //Filter Remez Atten
        public double FilterRemezAtten 
        {
            get { return _ccDic.SafeGetValue<double>("DemodFlexOfdmMulticarrierFiltRemezAtten"); }
        }

        //Filter Remez Ripple
        public double FilterRemezRipple
        {
            get { return _ccDic.SafeGetValue<double>("DemodFlexOfdmMulticarrierFiltRemezRipple"); }
        }

        //Filter Pass BW
        public double FilterPassBw
        {
            get { return _ccDic.SafeGetValue<double>("DemodFlexOfdmMulticarrierFiltPassBW"); }
        }

        //Filter Trans BW
        public double FilterTransBw
        {
            get { return _ccDic.SafeGetValue<double>("DemodFlexOfdmMulticarrierFiltTransBW"); }
        }

        //Windowed Sinc Length
        public int FilterWindowedSincLength
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmMulticarrierFiltWndSincLen"); }
        }

        //Is WS Length Auto
        public bool FilterIsWindowedSincLengthAuto
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmMulticarrierFiltWndSincLenAuto"); }
        }

        //Filter windowed sinc window
        public int FilterWindowedSincWindow
        {
            // The window enum is passed on as its underlying integer.
            get { return ((int)_ccDic.SafeGetValue<MulticarrierFilterWindowedSincWindow>("DemodFlexOfdmMulticarrierFiltWndSincWnd")); }
        }

        //Is Sample Clock err compensated
        public bool IsSampleClockErrCompensated
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmSampleClockCompensated"); }
        }

        //Is EVM normalized by ref data
        public bool IsEvmNormByReference
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmEVMNormRef"); }
        }

        //Extended freq lock range
        public bool IsExtendedFreqLockRange
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmExtendFreqLockRange"); }
        }

        //Extended freq lock range width
        public int ExtendedFreqLockRangeWidth
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmExtendFreqLockRangeWidth"); }
        }

        //Frequency spectrum mirrored
        public bool IsFreqSpectrumMirrored
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmMirrorFreq"); }
        }

        //Symbol time adjustment
        public double SymbolTimeAdjustment
        {
            get { return _ccDic.SafeGetValue<double>("DemodFlexOfdmSymTimeAdj"); }
        }

        //Is time Ref sync on
        public bool IsTimeRefSyncOn
        {
            get 
            {
                SynchronizationMode sync = _ccDic.SafeGetValue<SynchronizationMode>("DemodFlexOfdmSyncMode");
                // Only TimeCorrelation gives true; every other synchronization mode gives false.
                return (sync == SynchronizationMode.TimeCorrelation);
            }
        }

        //Display data subcarriers
        public bool IsDataSubcarriersDisplayed
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmDisplayData"); }
        }

        //Display Null subcarriers
        public bool IsNullSubcarriersDisplayed
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmDisplayZero"); }
        }

        //Display Pilot Subcarriers
        public bool IsPilotSubcarriersDisplayed
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmDisplayPilot"); }
        }

        //Display Preamble Subcarriers
        public bool IsPreambleSubcarriersDisplayed
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmDisplayPmbl"); }
        }

        //Display subcarrier color by UserId
        public bool IsDisplayColorByUserId
        {
            get { return _ccDic.SafeGetValue<bool>("DemodFlexOfdmDisplayColorByUser"); }
        }

        //Sync Region
        public int SyncRegionSelection
        {
            // The region enum is passed on as its underlying integer.
            get { return ((int)(_ccDic.SafeGetValue<SynchronizationRegionSelection>("DemodFlexOfdmSyncRegSel"))); }
        }

        //Sync Ref Interval
        public int SyncRefInterval
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmSyncRefInterval"); }
        }

        //Sync Ref Offset
        public int SyncRefOffset
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmSyncRefOffset"); }
        }

        //Sync Search Interval
        public int SyncSearchInterval
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmSyncSearchInterval"); }
        }

        //Sync Search Offset
        public int SyncSearchOffset
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmSyncSearchOffset"); }
        }

        #region IEEE extordinary parameters   
        //Modulation Scheme
        public int ModulationScheme
        {
            // The scheme enum is passed on as its underlying integer.
            get { return ((int)(_ccDic.SafeGetValue<ModulationScheme>("DemodFlexOfdmModScheme"))); }
        }

        //Multiple Access Scheme
        public int MultiAccessScheme
        {
            get { return (int)(_ccDic.SafeGetValue<MultipleAccessScheme>("DemodFlexOfdmMultiAccessScheme")); }
        }

        //FBMC Filter overlap
        public int FbmcFilterOverlapFactor
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmFbmcFiltOvlpFactor"); }
        }

        //FBMC Freq Domain Filter Coefs
        public float[] FbmcFreqDomainFilterCoefs
        {
            get { return GetFloatArray("DemodFlexOfdmFbmcFreqFiltCoefs"); }
        }

        //NOMA Qam Modulation Boost Levels
        public float[] NomaQamIdentifierBoostLevels
        {
            get { return GetFloatArray("DemodFlexOfdmNomaBoostQAMModIDs2"); }
        }

        //NOMA QAM Identifier
        public int[] NomaQamIdentifiers
        {
            get
            {
                ListParameter temp = _ccDic.SafeGet<ListParameter>("DemodFlexOfdmNomaQAMModID2");
                // This runtime int[] cast throws InvalidCastException if the list is not
                // integer-typed.
                return (int[])(object)temp.Value.ToArray();
            }
        }

        //Scma Code Word Size
        public int ScmaCodeWordSize
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmScmaCodeWordSize"); }
        }

        //SCMA Code Book
        public float[] ScmaCodeBook
        {
            get { return GetFloatArray("DemodFlexOfdmScmaCodebook"); }
        }

        //Scma Enabled Layers
        public bool[] ScmaEnabledLayers
        {
            get 
            {
                ListParameter temp = _ccDic.SafeGet<ListParameter>("DemodFlexOfdmScmaEnabledLayers");
                // The cast to bool[] succeeds only if ToArray returns a bool array; otherwise it
                // throws InvalidCastException.
                return (bool[])(object)temp.Value.ToArray();
            }
        }

        //Scma Num of Layers
        public int ScmaNumOfLayers
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmScmaNumLayers"); }
        }

        //Scma Spreading Factor
        public int ScmaSpreadingFactor
        {
            get { return _ccDic.SafeGetValue<int>("DemodFlexOfdmScmaSprFactor"); }
        }

        #endregion

        //User Names
        public string Users
        {
            // The names come back as one string, exactly as stored.
            get { return _ccDic.SafeGetValue<string>("DemodFlexOfdmUserNames"); }
        }

        /// <summary>
        /// The constructor adds no state of its own; the starting dictionary goes to the base
        /// class.
        /// </summary>
        public CustomOfdmDemodSettings(IDataDictionary ccDic)
            : base(ccDic)
        {
        }

        /// <summary>
        /// Converts a double-valued list parameter into a float array. It fetches the entry as
        /// IListParameter, casts it to IParameter&lt;ListValue&gt; to reach Value, and expects
        /// ToArray to return double[]; any other element type makes the cast throw
        /// InvalidCastException. Convert.ToSingle narrows each element, so precision can be lost:
        /// 0.1 becomes the nearest float, about 0.100000001. Values beyond float range become
        /// infinity.
        /// </summary>
        private float[] GetFloatArray(string listParamKey)
        {
            IListParameter listParameter = _ccDic.SafeGet<IListParameter>(listParamKey);
            return Array.ConvertAll((double[])(object)((IParameter<ListValue>)listParameter).Value.ToArray(), Convert.ToSingle);
        }
    }
}
