/*
 * Exposes one carrier's NR5G EVM demodulation parameters as typed, read-only properties over the
 * data dictionary _ccDic. Nothing is cached: every getter looks up its key when called, so the
 * results follow whichever carrier dictionary the object currently uses. Scalars come straight
 * from SafeGetValue, and list parameters are turned into arrays. Several enums are reduced to a
 * bool or an int, in the form NR5GEvmCarrierSetupHelper copies into the MAC's demod setting.
 * Property names do not always match the keys they read or the MAC fields they feed.
 */
using System.Linq;
using System.Xml.XPath;
using Agilent.Physics;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NR5GEvm
{
    /// <summary>
    /// Full Support for Demod settings commonly used in V3, V4, and V5.  To be used as an interim transition step - this
    /// layer will decouple older demod setting control points from the core mac parts
    /// </summary>
    public class NR5GEvmDemodSettings : MccMeasDemodSettings
    {
        /// <summary>
        /// / MacParameters Items
        /// </summary>
        public int FftLength
        {
            // The helper copies this value into the MAC setting's FftSize.
            get { return _ccDic.SafeGetValue<int>("NR5GEvmFFTLen");  }
        }
         /// <summary>
         /// Float lists all follow this pattern: the SAListParameter's Value is cast to ListValue,
         /// and the ToArray result is cast to float[]. That result must be a float[] at run time,
         /// or the cast throws.
         /// </summary>
         public float[] GuardIntervalPerSymbol
        {
            get { return (float[]) ((ListValue) _ccDic.SafeGet<SAListParameter<float>>("NR5GEvmGuardIntPerSym").Value).ToArray(); }
        }

        public int GuardIntervalRepeatIndex
        {
            get {  return _ccDic.SafeGetValue<int>("NR5GEvmGuardIntRepeatIdx");  }
        }

        public int GuardLowerSubcarriers
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmGuardSubcarsLower"); }
        }

        public int GuardUpperSubcarriers
        {
            get {  return _ccDic.SafeGetValue<int>("NR5GEvmGuardSubcarsUpper");  }
        }

        public double OfdmSystemSampleFrequency
        {
            get {  return _ccDic.SafeGetValue<double>("NR5GEvmSysSmpFreq");  }
        }

        public float[] PilotIqValues
        {
            get { return (float[]) ((ListValue) _ccDic.SafeGet<SAListParameter<float>>("NR5GEvmPilotVals").Value).ToArray(); }
        }

        public float[] PreambleIqValues
        {
            get { return (float[]) ((ListValue) _ccDic.SafeGet<SAListParameter<float>>("NR5GEvmPmblVals").Value).ToArray(); }
        }

        /// <summary>
        /// Integer lists use ListParameter instead, with the ToArray result cast to int[]; the same
        /// run-time type rule applies.
        /// </summary>
        public int[] QamIdentifiers
        {
            get { return (int[]) _ccDic.SafeGet<ListParameter>("NR5GEvmQAMModID").Value.ToArray(); }
        }
        // AGMD requires int[], which can contain 0-6 indicating NONE, QPSK, QAM16...,  note that this is different from
        // the NR5G_QAM_MOD enum used by the MAC which is { QAM_16, QAM_64, QAM_256, QAM_1024, QPSK_1, QPSK_2, 7 = OFF }

        public int[] QamLevels
        {
            get { return (int[]) _ccDic.SafeGet<ListParameter>("NR5GEvmQAMLevel").Value.ToArray(); }
        }

        public int[] ResourceMap
        {
            get { return (int[]) _ccDic.SafeGet<ListParameter>("NR5GEvmRUMap").Value.ToArray(); }
        }

        public int[] ResourceModulation
        {
            get { return (int[])_ccDic.SafeGet<ListParameter>("NR5GEvmRUMod").Value.ToArray(); }
        }

        public int ResourceRepeatIndex
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmRURepeatIdx"); }
        }

        public bool IsPulsedSignal
        {
            get {  return _ccDic.SafeGetValue<bool>("NR5GEvmPulseSig");  }
        }


        public int[] TimeGaps
        {
            get { return (int[]) _ccDic.SafeGet<ListParameter>("NR5GEvmTimeGaps").Value.ToArray(); }
        }

        public int TimeGapRepeatIndex
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmTimeGapsRepeatIdx"); }
        }


        public int NumTxAntennas
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmNumTxAnt"); }
        }

        public double TxWindowBeta
        {
            get { return _ccDic.SafeGetValue<double>("NR5GEvmWndBeta"); }
        }
        public float[] QamIdBoostLevels
        {
            get { return (float[]) ((ListValue) _ccDic.SafeGet<SAListParameter<float>>("NR5GEvmBoostQAMModIDs").Value).ToArray(); }
        }

        /// <summary>
        /// Unlike the boost lists on either side, this is a single double rather than an array.
        /// </summary>
        public double UnknownPilotBoostLevel
        {
            get { return _ccDic.SafeGetValue<double>("NR5GEvmBoostUnknownPilots"); }
        }

        public float[] UserBoostLevels
        {
            get { return (float[]) ((ListValue) _ccDic.SafeGet<SAListParameter<float>>("NR5GEvmBoostUsers").Value).ToArray(); }
        }


        /// <summary>
        /// Core Settings
        /// </summary>
        public int MeasInterval
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmMeasInt"); }
        }

        public int MeasOffset
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmMeasOffset");}
        }

        public int ResultLength
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmResLen");}
        }

        public bool ResultLengthAuto
        {
            // True only when the selection is Automatic; any other ResultLengthSelection value
            // reads as false.
            get { return _ccDic.SafeGetValue<ResultLengthSelection>("NR5GEvmResLenSel") == ResultLengthSelection.Automatic; }
        }

        public override double SearchLength
        {
            // Overrides the base member, so callers typed as MccMeasDemodSettings get this
            // carrier's NR5GEvmSrchLen value.
            get { return _ccDic.SafeGetValue<double>("NR5GEvmSrchLen");}
        }

        public bool IsPulseSearchEnabled
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmPulseSrch"); }
        }

        public bool IsPulseSearchThreshAuto
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmPulseThreshAuto");}
        }

        public double PulseSearchThresh
        {
            get { return _ccDic.SafeGetValue<double>("NR5GEvmPulseThresh");}
        }

        public bool IsEqUseData
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmEqUseData");}
        }

        public bool IsEqUseDcPilot
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmEqUseDCPilot"); }
        }

        public bool IsEqUsePilots
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmEqUsePilot"); }
        }

        public bool IsEqUsePreamble
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmEqUsePmbl"); }
        }

        /// <summary>
        /// Only EqualWeight maps to 0; every other EqualizerMode value maps to 1.
        /// </summary>
        public int EqAvgMode  // NR_EVM_MEAS_EQ_MODE_TYPE; 0 == NR_EVM_MEAS_EQ_MODE_TYPE_AVERAGE, 1== NR_EVM_MEAS_EQ_MODE_TYPE_ADAPTIVE
        {
            get { return _ccDic.SafeGetValue<EqualizerMode>("NR5GEvmEqMode") == EqualizerMode.EqualWeight ? 0 : 1; }
        }

        /// <summary>
        /// The key name ends in Manual, yet the result is true only when the stored mode is
        /// Automatic; the helper then turns it into 1 or 0.
        /// </summary>
        public bool IsInitEqModeAuto  // NR_EVM_MEAS_INIT_EQ_MODE_TYPE; BOOL? 0 = NR_EVM_MEAS_INIT_EQ_MODE_TYPE_MANUAL, 1 = NR_EVM_MEAS_INIT_EQ_MODE_TYPE_AUTO
        {
            get { return _ccDic.SafeGetValue<InitialEqualizerMode>("NR5GEvmInitEqModeManual") == InitialEqualizerMode.Automatic; }
        }

        public int InitialEqSymbols
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmInitEqModeSymbolIndex");}
        }

        public bool IsTrackAmpltd
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmTrkAmp");}
        }

        public bool IsTrackPhase
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmTrkPhase");}
        }

        public bool IsTrackTiming
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmTrkTiming");}
        }

        /// <summary>
        /// The int is the enum's underlying value, passed on unchanged, so the
        /// MulticarrierFilterSelection numbering must agree with the list noted beside it.
        /// </summary>
        public int FilterSelection  // NR_EVM_MEAS_MULTICARRIER_FILT_TYPE 0 = NONE, 1 = STEEP, 2 = ARB, 3=REMEZ, 4=WINDOWED_SINC
        {
            get { return (int)_ccDic.SafeGetValue<MulticarrierFilterSelection>("NR5GEvmMulticarrierFiltSel");}
        }

        public float[] FilterArbCoefs
        {
            get { return (float[]) ((ListValue) _ccDic.SafeGet<SAListParameter<float>>("NR5GEvmMulticarrierFiltArbCoefs").Value).ToArray();}
        }

        /// <summary>
        /// The helper writes this into MultiCarrierFilterArbCoefsSampFreq; the value is passed on
        /// without any conversion.
        /// </summary>
        public double FilterArbCoefsSmpRatio  // Additional setting double  " MulticarrierFilterArbCoefsSampFreq" 
        {
            get { return _ccDic.SafeGetValue<double>("NR5GEvmMulticarrierFiltArbCoefsSmpRatio"); }
        }

        public double FilterRemezAtten
        {
            get { return _ccDic.SafeGetValue<double>("NR5GEvmMulticarrierFiltRemezAtten");}
        }

        public double FilterRemezRipple
        {
            get { return _ccDic.SafeGetValue<double>("NR5GEvmMulticarrierFiltRemezRipple");}
        }

        public double FilterPassBw
        {
            get { return _ccDic.SafeGetValue<double>("NR5GEvmMulticarrierFiltPassBW");}
        }

        public double FilterTransBw
        {
            get { return _ccDic.SafeGetValue<double>("NR5GEvmMulticarrierFiltTransBW");}
        }

        public int FilterWindowedSincLength
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmMulticarrierFiltWndSincLen"); }
        }

        public bool FilterIsWindowedSincLengthAuto
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmMulticarrierFiltWndSincLenAuto"); }
        }

        /// <summary>
        /// Same underlying-value cast as FilterSelection, so the window enum's numbering is what
        /// reaches the MAC.
        /// </summary>
        public int FilterWindowedSincWindow // NR_EVM_MEAS_MULTICARRIER_FILT_WNDSINC_WND_TYPE  0 = RECTANGULAR, 1= HANN
        {
            get { return (int)_ccDic.SafeGetValue<MulticarrierFilterWindowedSincWindow>("NR5GEvmMulticarrierFiltWndSincWnd"); }
        }

        /// <summary>
        /// Returned as a bool; the helper assigns it to CompensateSymClockError.
        /// </summary>
        public bool IsSampleClockErrCompensated //  float  0 or 1; Enbelt off or on
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmSampleClockCompensated");}
        }

        public bool IsEvmNormByReference
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmEVMNormRef"); }
        }

        public bool IsExtendedFreqLockRange
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmExtendFreqLockRange"); }
        }

        public int ExtendedFreqLockRangeWidth
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmExtendFreqLockRangeWidth"); }
        }

        public bool IsFreqSpectrumMirrored
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmMirrorFreq"); }
        }

        /// <summary>
        /// Returned as stored; this getter does not check the value against the limits noted beside
        /// it.
        /// </summary>
        public double SymbolTimeAdjustment  // sec -33.3e-6 ~ +33.3e-6
        {
            get { return _ccDic.SafeGetValue<double>("NR5GEvmSymTimeAdj");}
        }

        /// <summary>
        /// True only for TimeCorrelation; every other SynchronizationMode value reads as false.
        /// </summary>
        public bool IsTimeRefSyncOn
        {
            get { return _ccDic.SafeGetValue<SynchronizationMode>("NR5GEvmSyncMode") == SynchronizationMode.TimeCorrelation; }
        }

        public bool IsDataSubcarriersDisplayed
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmDisplayData"); }
        }

        public bool IsNullSubcarriersDisplayed
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmDisplayZero"); }
        }

        public bool IsPilotSubcarriersDisplayed
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmDisplayPilot"); }
        }

        public bool IsPreambleSubcarriersDisplayed
        {
            get { return _ccDic.SafeGetValue<bool>("NR5GEvmDisplayPmbl"); }
        }

        public bool IsDisplayColorByUserId
        {
            get {  return _ccDic.SafeGetValue<bool>("NR5GEvmDisplayColorByUser"); }
        }

        /// <summary>
        /// Cast to its underlying int in the same way, so the enum order decides the number the MAC
        /// receives.
        /// </summary>
        public int SyncRegionSelection // NR_EVM_MEAS_SYNC_REG_SEL_TYPE, enum: 0 = TO_SLOT, 1 = TO_SB, 2 = TO_REF, 3 = TO_PMBL
        {
            get { return (int)_ccDic.SafeGetValue<SynchronizationRegionSelection>("NR5GEvmSyncRegSel"); }
        }

        public int SyncRefInterval  // " SyncReferenceInterval" long
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmSyncRefInterval");}
        }

        public int SyncRefOffset    // long "SyncReferenceOffset" long
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmSyncRefOffset");}
        }

        public int SyncSearchInterval   // "SyncSearchInterval"  long
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmSyncSearchInterval");}
        }

        public int SyncSearchOffset      // "SyncSearchOffset"  long
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmSyncSearchOffset");}
        }

        /// <summary>
        /// Underlying enum value again; the helper copies it into ModulationScheme.
        /// </summary>
        public int ModulationScheme  // NR_EVM_MEAS_MODULATION_SCHEME_TYPE 0 = NR_EVM_MEAS_MODULATION_SCHEME_TYPE_5G_OFDM, 1 = NR_EVM_MEAS_MODULATION_SCHEME_TYPE_5G_FBMC
        {
            get { return (int) _ccDic.SafeGetValue<ModulationScheme>("NR5GEvmModScheme");}
        }

        /// <summary>
        /// Underlying enum value again; the helper copies it into MultiAccessScheme.
        /// </summary>
        public int MultiAccessScheme  // NR_EVM_MEAS_MULTIPLE_ACCESS_SCHEME_TYPE; 0 = NR_EVM_MEAS_MULTIPLE_ACCESS_SCHEME_TYPE_OFDMA, 1 = NR_EVM_MEAS_MULTIPLE_ACCESS_SCHEME_TYPE_NOMA, 2 = NR_EVM_MEAS_MULTIPLE_ACCESS_SCHEME_TYPE_SCMA
        {
            get { return (int)_ccDic.SafeGetValue<MultipleAccessScheme>("NR5GEvmMultiAccessScheme");}
        }

        public int    FbmcFilterOverlapFactor  // long NR5GEvmFbmcFiltOvlpFactor;
        {
            get {  return _ccDic.SafeGetValue<int>("NR5GEvmFbmcFiltOvlpFactor");}
        }

         public float[] FbmcFreqDomainFilterCoefs
        {
            get { return (float[]) ((ListValue) _ccDic.SafeGet<SAListParameter<float>>("NR5GEvmFbmcFreqFiltCoefs").Value).ToArray(); }
        }

        /// <summary>
        /// Both NOMA lists read keys ending in 2, not the plain QAM keys used by QamIdentifiers and
        /// QamIdBoostLevels.
        /// </summary>
        public float[] NomaQamIdentifierBoostLevels
        {
            get { return (float[]) ((ListValue) _ccDic.SafeGet<SAListParameter<float>>("NR5GEvmNomaBoostQAMModIDs2").Value).ToArray(); }
        }

        public int[] NomaQamIdentifiers
        {
            get { return (int[]) _ccDic.SafeGet<ListParameter>("NR5GEvmNomaQAMModID2").Value.ToArray(); }
        }

        /// <summary>
        /// The SCMA values below feed the helper's Scma fields; ScmaNumOfLayers becomes
        /// ScmaLayerNum, and ScmaEnabledLayers becomes ScmaActiveLayers.
        /// </summary>
        public int ScmaCodeWordSize //  long NR5GEvmScmaCodeWordSize;
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmScmaCodeWordSize"); }
        }
         public float[] ScmaCodeBook
        {
            get { return (float[]) ((ListValue) _ccDic.SafeGet<SAListParameter<float>>("NR5GEvmScmaCodebook").Value).ToArray(); }
        }

        /// <summary>
        /// Bool lists also use ListParameter; here the ToArray result must be a bool[] at run time.
        /// </summary>
        public bool[] ScmaEnabledLayers
        {
            get { return  (bool[])_ccDic.SafeGet<ListParameter>("NR5GEvmScmaEnabledLayers").Value.ToArray(); }
        }
        public int ScmaNumOfLayers
        {
            get { return _ccDic.SafeGetValue<int>("NR5GEvmScmaNumLayers"); }
        }
         public int ScmaSpreadingFactor
        {
            get { return  _ccDic.SafeGetValue<int>("NR5GEvmScmaSprFactor"); }
        }

        /// <summary>
        /// Only hands the carrier dictionary to the base class; nothing is read or stored here.
        /// </summary>
        public NR5GEvmDemodSettings(IDataDictionary ccDic) : base(ccDic)
        {
        }
    }
}
