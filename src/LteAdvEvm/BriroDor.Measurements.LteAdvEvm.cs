/*
 * Defines part of an abstract LTE-Advanced EVM measurement class: an event-args type that holds a
 * CC index limited to 0..31, several UI action delegate shapes, an enum of single-measurement
 * states, factory methods for two-dimensional user allocation index providers, a static list of
 * preset parameter names, and a helper that exposes a boolean parameter array as SCPI list command
 * and query delegates. Provider maps a key to one of five factory methods. Each factory passes the
 * shared ActiveCcProvider, an uplink or downlink user index provider, and a pair of index-array
 * and count-array parameter names to BoundedUserAllocProvider.NewProvider. The SCPI helper looks
 * up its array by name in the data dictionary on every command or query and keeps no copy between
 * calls.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Data;
using BriroDor.FrameworkCore;
using BriroDor.FrameworkPresentation;
using BriroDor.GpsaTypes;
using BriroDor.InstConfiguration;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.InternalSource;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Measurements.VSA;
using BriroDor.Physics;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Vsa.Interfaces;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
#pragma warning disable CS0067, 169, 414, 618

#endregion

namespace BriroDor.Measurements.LteAdvEvm
{
    public abstract partial class LteAdvEvmMeasurement : VsaMeasurementBaseEx, ISAMMeasurement, ILteAdvEvmCommon, ILteaMeasurementDisplay, ILteAdvUserMappingGetter, ILteAdvUserDataProviders, ILteAdvActionHandlers
    {
        /// <summary>
        /// Event payload that carries a single CC index. A value outside 0..31 is never reported;
        /// it is replaced by 0 instead of raising an error.
        /// </summary>
        public class RecomputationEventArgs : EventArgs
        {
            #region Variables

            /// <summary>
            /// Backing store for CCIndex. The setter replaces out-of-range values with 0, so within
            /// this class the field stays in 0..31.
            /// </summary>
            private int _ccIndex;

            #endregion

            #region Constructor

            /// <summary>
            /// Leaves _ccIndex at the int default of 0, which is also the fallback for rejected
            /// values. A new instance therefore reports index 0 until it is set.
            /// </summary>
            public RecomputationEventArgs()
            {
            }

            #endregion

            #region Properties

            /// <summary>
            /// Accepts 0 through 31 inclusive, which is 32 distinct indices. For example, setting
            /// 31 keeps 31, while setting 32, 40 or -1 stores and returns 0, so a bad index maps
            /// silently to index 0.
            /// </summary>
            public int CCIndex
            {
                get
                {
                    // The getter repeats the range test, so even if the field were out of range a
                    // reader would still get 0 rather than the stored value.
                    if ((_ccIndex < 0) || (_ccIndex > 31))
                    {
                        return 0;
                    }
                    return _ccIndex;
                }
                set
                {
                    // The value is stored first and then tested, so an out-of-range assignment
                    // overwrites any earlier valid index with 0 rather than leaving it unchanged.
                    _ccIndex = value;
                    if ((_ccIndex < 0) || (_ccIndex > 31))
                    {
                        _ccIndex = 0;
                    }
                }
            }

            #endregion Properties

        }

        /// <summary>
        /// Shape of a UI action that takes one integer argument and returns nothing.
        /// </summary>
        public delegate void CommandSetDebugUIActionDelegate(int i);

        /// <summary>
        /// Shape of a UI query that takes a CC index and a string parameter and returns its answer
        /// as a string.
        /// </summary>
        public delegate string QueryDictUIActionDelegate(int ccIndex, string sPar);

        /// <summary>
        /// Shape of a UI query that takes no arguments and returns a string.
        /// </summary>
        public delegate string QueryRecompUIActionDelegate();

        /// <summary>
        /// Several members share values. None, Disarmed, NotOnSingle and Idle are all 0.
        /// AbortRestartAllowed is 1, and Armed, which has no explicit value, follows Disarmed and
        /// so is also 1. AbortRestartNotAllowed is 2. A test against Armed therefore also matches
        /// AbortRestartAllowed, and ToString on a shared value may print either name.
        /// </summary>
        public enum SingleMeasState
        {
            None = 0,
            AbortRestartAllowed = 1,
            AbortRestartNotAllowed = 2,
            Disarmed = 0,    // meas is just set to single, waiting SA see first capture done
                             // or recomputation is not completed.
            Armed,           // meas already finish first recomputation, it will only do SA 
                             // operation from there on.
            NotOnSingle = None, // no single measurement running
            /// <summary>
            /// Idle is one more alias of 0. A switch cannot list two aliases of the same value as
            /// separate case labels, because the compiler rejects duplicate case values.
            /// </summary>
            Idle = None
        }

        /// <summary>
        /// Label prefix for dialog traces tied to a CC. It is static and not readonly, so any
        /// assignment changes it for every instance and every derived class.
        /// </summary>
        protected static string DIALOG_TRACE_CC_PREFIX = "CC";

        /// <summary>
        /// Label prefix for dialog traces of the DEMOD kind. Like the CC prefix, it is static and
        /// writable, so it is shared across all instances.
        /// </summary>
        protected static string DIALOG_TRACE_DEMOD_PREFIX = "DEMOD";

        /// <summary>
        /// Builds the PUCCH allocation index provider from the active CC provider, the uplink user
        /// index provider, and the PUCCH index-array and count-array names. Each call invokes
        /// NewProvider again; nothing is cached here.
        /// </summary>
        private IValidUiDataProvider<ITwoDimIndex> PucchIndex()
        {
            return BoundedUserAllocProvider.NewProvider(ActiveCcProvider, UlUserIndexProvider,
                "DemodLTE_UL_U_PUCCH_Index_Array", "DemodLTE_UL_U_PUCCH_Count_Array");
        }

        /// <summary>
        /// Same pairing as the PUCCH case, but it points at the PUSCH index and count arrays, so
        /// PUSCH and PUCCH allocations are bounded by their own counts.
        /// </summary>
        private IValidUiDataProvider<ITwoDimIndex> PuschIndex()
        {
            return BoundedUserAllocProvider.NewProvider(ActiveCcProvider, UlUserIndexProvider,
                "DemodLTE_UL_U_PUSCH_Index_Array", "DemodLTE_UL_U_PUSCH_Count_Array");
        }

        /// <summary>
        /// The downlink case uses DlUserIndexProvider with the downlink user index and count
        /// arrays; the uplink user index provider is not involved.
        /// </summary>
        private IValidUiDataProvider<ITwoDimIndex> PdschIndex()
        {
            return BoundedUserAllocProvider.NewProvider(ActiveCcProvider, DlUserIndexProvider,
                "DemodLTE_DL_U_Index_Array", "DemodLTE_DL_U_Count_Array");
        }

        /// <summary>
        /// The NBIoT PUSCH bound comes from a slot-count array rather than a count array, so the
        /// second index is limited by the per-user slot count.
        /// </summary>
        private IValidUiDataProvider<ITwoDimIndex> NBIoTPuschIndex()
        {
            return BoundedUserAllocProvider.NewProvider(ActiveCcProvider, UlNBIoTUserIndexProvider,
                "DemodNBIoT_UL_U_PUSCH_Index_Array", "DemodNBIoT_UL_U_Pusch_SlotCount_Array");
        }

        /// <summary>
        /// The NBIoT downlink case pairs DlNBIoTUserIndexProvider with the NBIoT downlink index and
        /// count arrays.
        /// </summary>
        private IValidUiDataProvider<ITwoDimIndex> NBIoTPdschIndex()
        {
            return BoundedUserAllocProvider.NewProvider(ActiveCcProvider, DlNBIoTUserIndexProvider,
                "DemodNBIoT_DL_U_Index_Array", "DemodNBIoT_DL_U_Count_Array");
        }

        /// <summary>
        /// Dispatches one of five allocation getter keys to the matching factory and returns a
        /// newly built provider. Each call reruns the factory, so callers that want to reuse a
        /// provider must keep it themselves.
        /// </summary>
        private IValidUiDataProvider<ITwoDimIndex> Provider(Evm.UiDataProviderKey key)
        {
            switch (key)
            {
                case Evm.UiDataProviderKey.PucchAllocGetter: return PucchIndex();
                case Evm.UiDataProviderKey.PuschAllocGetter: return PuschIndex();
                case Evm.UiDataProviderKey.PdschAllocGetter: return PdschIndex();
                case Evm.UiDataProviderKey.PuschNBIoTAllocGetter: return NBIoTPuschIndex();
                case Evm.UiDataProviderKey.PdschNBIoTAllocGetter: return NBIoTPdschIndex();
                // A key without a case, such as a new enum member added without a matching case
                // here, throws ArgumentOutOfRangeException with the parameter name "key" instead
                // of returning null.
                default: throw new ArgumentOutOfRangeException("key");
            }
        }

        #region Preset Value Keys

        /// <summary>
        /// Fixed list of parameter-name strings in source order. Blank lines group them into sync
        /// and antenna settings, per-channel include flags, scale factors, downlink per-user and
        /// auto-user arrays, uplink PUSCH, PUCCH, PRACH and SRS settings, equalizer and EVM
        /// options, result selections, and MPDCCH settings. Exposing it as IReadOnlyList means code
        /// that holds only the list cannot add, remove or replace entries through it.
        /// </summary>
        private static readonly IReadOnlyList<string> PresetKeys = new[]
        {
            #region LteAdvEvm1 Preset Keys
            "DLSyncType",
            "DemodLTEPilotPRS",
            "DemodLTECellId",
            "DemodLTECellIdMode",
            "DemodLTENumTxAntenna",
            "DemodLTEAntennaPort",
            "LTEAntennaAutoLocal",
            "DemodLTEAntDetThresh",
            "DemodLTESyncSigAntennaPort",
            "DemodLTEPDSCHCellSpecificRatio",
            "DemodLTEMIMODecoding",
            "InactiveAntPathInclude",
            "ULSyncType",
            "DemodLTEULHalfSubcarShift",
            "DemodEMTCAnalysis",
            "DemodEmtcConsecutiveSubframeNum",
            "DemodEmtcPuschTxSpan",
            "DemodEmtcPdschTxSpan",
            "DemodEmtcCeModeUplink",
            "DemodEmtcCeModeDownlink",
            "DemodEmtcAutoDetectMode",
            "DemodEmtcPuschAbsSubFrameNum",
            "DemodEmtcPdschAbsSubFrameNum",
            "MpdcchStartSymbolNumber",
            "DemodLTEPuschDftSwap",
            "DemodLTEDlSyncSlot",
            "DemodLTEResLen",
            "DemodLTEMeasIntSlot",
            "DemodLTEMeasIntSym",
            "DemodLTEMeasOffsetSlot",
            "DemodLTEMeasOffsetSym",
            "DemodLTEAnalysisBoundary",
            "DemodLTERbAutoDetectEnabled",
            "NonAllocInclude",
            "DemodLTERbAutoDetectMode",
            "DemodLTEAutoDetectPowerLevels",
            "DemodLTE_Auto_Decode_DL_Count",
            "PSSInclude",
            "SSSInclude",
            "PBCHInclude",
            "PCFICHInclude",
            "PHICHInclude",
            "RSInclude",
            "PDCCHInclude",
            "DemodLTE_DL_U_Include_Array",
            "DemodLTE_Auto_Decode_DL_U_Include_Array",
            "QPSKInclude",
            "QAM16Include",
            "QAM64Include",
            "QAM256Include",
            "PRSInclude",
            "MBSFNRSInclude",
            "PMCHInclude",

            "DemodLTERoundPowerToStd",
            "DemodLTEUsePerAntennaEPRE",
            "DemodLTEPSCHScaleFactor",
            "DemodLTESSCHScaleFactor",
            "DemodLTEPBCHScaleFactor",
            "DemodLTEPCFICHScaleFactor",
            "DemodLTEDLRSScaleFactor",
            "DemodLTEPDCCHScaleFactor",
            "DemodLTEPDCCHScaleFactorIncr",
            "DemodLTEPDCCHAllocAutoDetect",
            "DemodLTEPdcchAllocConst",
            "DemodLTEPDCCHAllocV",

            "DemodLTEPHICHScaleFactor",
            "DemodLTEPHICHScaleFactorIncr",
            "DemodLTEPHICHDespread",
            "DemodLTEPhichAlloc",
            "DemodLTEPhichDurationMode",

            "DemodLTEPRSActive",
            "DemodLTEPRSBandwidth",
            "DemodLTEPRSScaleFactor",
            "DemodLTEPRSConfigIndex",
            "DemodLTEPRSNumSubframes",

            "DemodLTEMBSFNActive",
            "DemodLTEMBSFNAreaId",
            "DemodLTENonMBSFNRegionLength",
            "DemodLTEMBSFNRSScaleFactor",

            "DemodLTEMBSFNSubframeConfigV",

            "DemodLTEPMCHScaleFactorV",
            "DemodLTEPMCHPresentV",
            "DemodLTEPMCHModTypeV",

            "DemodLTE_DL_Count",
            "DemodLTE_DL_U_Count_Array",

            "DemodLTE_DL_U_Alloc_RbStart_Array",
            "DemodLTE_DL_U_Alloc_RbEnd_Array",
            "DemodLTE_DL_U_Alloc_SlotStart_Array",
            "DemodLTE_DL_U_Alloc_SlotEnd_Array",
            "DemodLTE_DL_U_Alloc_ModType_Array",
            "DemodLTE_DL_U_Alloc_CW1_ModType_Array",
            "DemodLTE_DL_U_Alloc_Boost_Array",
            "DemodLTE_DL_U_Alloc_CW1_Boost_Array",
            "DemodLTE_DL_U_Alloc_PerAntennaEPRE_Array",

            "DemodLTE_DL_U_ModType_Array",
            "DemodLTE_DL_U_CW1_ModType_Array",
            "DemodLTE_DL_U_ModTypeCpl_Array",
            "DemodLTE_DL_U_CW1_ModTypeCpl_Array",
            "DemodLTE_DL_U_Boost_Array",
            "DemodLTE_DL_U_CW1_Boost_Array",
            "DemodLTE_DL_U_PerAntennaEPRE_Array",
            "DemodLTE_DL_U_BoostCpl_Array",
            "DemodLTE_DL_U_CW1_BoostCpl_Array",
            "DemodLTE_DL_U_PerAntennaEPRECpl_Array",

            "DemodLTE_Auto_DL_U1_Boost",
            "DemodLTE_Auto_DL_U2_Boost",
            "DemodLTE_Auto_DL_U3_Boost",
            "DemodLTE_Auto_DL_U4_Boost",

            "DemodLTE_Auto_DL_U1_CW1_Boost",
            "DemodLTE_Auto_DL_U2_CW1_Boost",
            "DemodLTE_Auto_DL_U3_CW1_Boost",
            "DemodLTE_Auto_DL_U4_CW1_Boost",

            "DemodLTE_Auto_DL_U1_PerAntennaEPRE",
            "DemodLTE_Auto_DL_U2_PerAntennaEPRE",
            "DemodLTE_Auto_DL_U3_PerAntennaEPRE",
            "DemodLTE_Auto_DL_U4_PerAntennaEPRE",

            "DemodLTE_DL_U_CW0_Enabled_Array",
            "DemodLTE_DL_U_CW1_Enabled_Array",

            "DemodLTE_Auto_DL_U1_CW0_Enabled",
            "DemodLTE_Auto_DL_U2_CW0_Enabled",
            "DemodLTE_Auto_DL_U3_CW0_Enabled",
            "DemodLTE_Auto_DL_U4_CW0_Enabled",

            "DemodLTE_Auto_DL_U1_CW1_Enabled",
            "DemodLTE_Auto_DL_U2_CW1_Enabled",
            "DemodLTE_Auto_DL_U3_CW1_Enabled",
            "DemodLTE_Auto_DL_U4_CW1_Enabled",

            "DemodLTE_Auto_Decode_DL_U_CW0_Enabled_Array",
            "DemodLTE_Auto_Decode_DL_U_CW1_Enabled_Array",
            "DemodLTE_Auto_Decode_DL_U_Boost_Array",
            "DemodLTE_Auto_Decode_DL_U_CW1_Boost_Array",
            "DemodLTE_Auto_Decode_DL_U_PerAntennaEPRE_Array",

            "DemodLTE_Auto_DL_U1_Precoding",
            "DemodLTE_Auto_DL_U1_NumLayers",
            "DemodLTE_Auto_DL_U1_NumCodewords",
            "DemodLTE_Auto_DL_U1_CDD",
            "DemodLTE_Auto_DL_U1_CodebookIdx",

            "DemodLTE_DL_U_Precoding_Array",
            "DemodLTE_DL_U_NumLayers_Array",
            "DemodLTE_DL_U_NumCodewords_Array",
            "DemodLTE_DL_U_CDD_Array",
            "DemodLTE_DL_U_CodebookIdx_Array",

            "DemodLTE_UL_U_PUSCH_Include_Array",
            "DemodLTE_UL_U_PUSCH_IncludeDmrs_Array",
            "DemodLTE_UL_U_PUCCH_Include_Array",
            "DemodLTE_UL_U_PUCCH_IncludeDmrs_Array",
            "DemodLTE_UL_U_PRACH_Include_Array",
            "DemodLTE_UL_U_SRS_Include_Array",

            "PuschAutoInclude",
            "PuschDmrsAutoInclude",
            "PucchAutoInclude",
            "PucchDmrsAutoInclude",
            "PrachAutoInclude",
            "SrsAutoInclude",

            "DemodLTE_UL_U_CellID_Array",
            "DemodLTE_UL_U_RNTI_Array",
            "DemodLTE_UL_U_SysFrameNo_Array",
            "DemodLTE_UL_U_GroupHop_Array",
            "DemodLTE_UL_U_SeqHop_Array",

            "DemodLTE_Auto_UL_U1_CellID",
            "DemodLTE_Auto_UL_U1_RNTI",
            "DemodLTE_Auto_UL_U1_SysFrameNo",
            "DemodLTE_Auto_UL_U1_GroupHop",
            "DemodLTE_Auto_UL_U1_SeqHop",

            "DemodLTEAutoDetectULPowerLevels",
            "DemodLTE_UL_Count",

            "DemodLTE_UL_U_PUSCH_Count_Array",
            "DemodLTE_UL_U_PUCCH_Count_Array",

            "DemodLTE_Auto_UL_U1_PUSCH_Active",
            "DemodLTE_Auto_UL_U1_PUSCH_UseChParams",
            "DemodLTE_Auto_UL_U1_PUSCH_nDMRS1",
            "DemodLTE_Auto_UL_U1_PUSCH_nDMRS2",
            "DemodLTE_Auto_UL_U1_PUSCH_Delta_ss",
            "DemodLTE_Auto_UL_U1_PUSCH_FreqHopping",
            "DemodLTE_Auto_UL_U1_PUSCH_FreqHopOffset",
            "DemodLTE_Auto_UL_U1_PUSCH_FreqHopNsb",
            "DemodLTE_Auto_UL_U1_PUSCH_SyncSlot",
            "DemodLTE_Auto_UL_U1_PUSCH_AutoSync",
            "DemodLTE_Auto_UL_U1_PUSCH_RbStart",
            "DemodLTE_Auto_UL_U1_PUSCH_RbEnd",
            "DemodLTE_Auto_UL_U1_PUSCH_Boost",
            "DemodLTE_Auto_UL_U1_PUSCH_DmrsGroup",
            "DemodLTE_Auto_UL_U1_PUSCH_DmrsSeq",
            "DemodLTE_Auto_UL_U1_PUSCH_DmrsAlpha",
            "DemodLTE_Auto_UL_U1_PUSCH_DmrsPower",

            "DemodLTE_UL_U_PUSCH_Active_Array",
            "DemodLTE_UL_U_PUSCH_UseChParams_Array",
            "DemodLTE_UL_U_PUSCH_nDMRS1_Array",
            "DemodLTE_UL_U_PUSCH_nDMRS2_Array",
            "DemodLTE_UL_U_PUSCH_Delta_ss_Array",
            "DemodLTE_UL_U_PUSCH_FreqHopping_Array",
            "DemodLTE_UL_U_PUSCH_FreqHopOffset_Array",
            "DemodLTE_UL_U_PUSCH_FreqHopNsb_Array",
            "DemodLTE_UL_U_PUSCH_SyncSlot_Array",
            "DemodLTE_UL_U_PUSCH_AutoSync_Array",

            "DemodLTE_UL_U_PUSCH_RbStart_Array",
            "DemodLTE_UL_U_PUSCH_RbStartCpl_Array",
            "DemodLTE_UL_U_PUSCH_RbEnd_Array",
            "DemodLTE_UL_U_PUSCH_RbEndCpl_Array",
            "DemodLTE_UL_U_PUSCH_ModType_Array",
            "DemodLTE_UL_U_PUSCH_ModTypeCpl_Array",
            "DemodLTE_UL_U_PUSCH_Boost_Array",
            "DemodLTE_UL_U_PUSCH_BoostCpl_Array",

            "DemodLTE_UL_U_PUSCH_DmrsGroup_Array",
            "DemodLTE_UL_U_PUSCH_DmrsGroupCpl_Array",
            "DemodLTE_UL_U_PUSCH_DmrsSeq_Array",
            "DemodLTE_UL_U_PUSCH_DmrsSeqCpl_Array",
            "DemodLTE_UL_U_PUSCH_DmrsAlpha_Array",
            "DemodLTE_UL_U_PUSCH_DmrsAlphaCpl_Array",
            "DemodLTE_UL_U_PUSCH_DmrsPower_Array",
            "DemodLTE_UL_U_PUSCH_DmrsPowerCpl_Array",
            "DemodLTE_UL_U_PUSCH_Mirroring_Array",
            "DemodLTE_UL_U_PUSCH_MirroringCpl_Array",

            "DemodLTE_UL_U_Slot_PUSCH_RbStart_Array",
            "DemodLTE_UL_U_Slot_PUSCH_RbEnd_Array",
            "DemodLTE_UL_U_Slot_PUSCH_SlotStart_Array",
            "DemodLTE_UL_U_Slot_PUSCH_ModType_Array",
            "DemodLTE_UL_U_Slot_PUSCH_Boost_Array",
            "DemodLTE_UL_U_Slot_PUSCH_DmrsGroup_Array",
            "DemodLTE_UL_U_Slot_PUSCH_DmrsSeq_Array",
            "DemodLTE_UL_U_Slot_PUSCH_DmrsAlpha_Array",
            "DemodLTE_UL_U_Slot_PUSCH_DmrsPower_Array",
            "DemodLTE_UL_U_Slot_PUSCH_Mirroring_Array",

            "DemodLTE_Auto_UL_U1_PUCCH_Active",
            "DemodLTE_Auto_UL_U1_PUCCH_UseChParams",
            "DemodLTE_Auto_UL_U1_PUCCH_N_RB2",
            "DemodLTE_Auto_UL_U1_PUCCH_N_CS1",
            "DemodLTE_Auto_UL_U1_PUCCH_N1",
            "DemodLTE_Auto_UL_U1_PUCCH_N2",
            "DemodLTE_Auto_UL_U1_PUCCH_Delta_shift",
            "DemodLTE_Auto_UL_U1_PUCCH_SyncSlot",
            "DemodLTE_Auto_UL_U1_PUCCH_AutoSync",
            "DemodLTE_Auto_UL_U1_PUCCH_RbStart",
            "DemodLTE_Auto_UL_U1_PUCCH_PucchFormat",
            "DemodLTE_Auto_UL_U1_PUCCH_Alpha",
            "DemodLTE_Auto_UL_U1_PUCCH_Os",
            "DemodLTE_Auto_UL_U1_PUCCH_Boost",
            "DemodLTE_Auto_UL_U1_PUCCH_DmrsGroup",
            "DemodLTE_Auto_UL_U1_PUCCH_DmrsPower",
            "DemodLTE_Auto_UL_U1_PUCCH_AutoDetectParams",

            "DemodLTE_UL_U_PUCCH_Active_Array",
            "DemodLTE_UL_U_PUCCH_UseChParams_Array",
            "DemodLTE_UL_U_PUCCH_N_RB2_Array",
            "DemodLTE_UL_U_PUCCH_N_CS1_Array",
            "DemodLTE_UL_U_PUCCH_N1_Array",
            "DemodLTE_UL_U_PUCCH_N1Cpl_Array",
            "DemodLTE_UL_U_PUCCH_N2_Array",
            "DemodLTE_UL_U_PUCCH_Delta_shift_Array",
            "DemodLTE_UL_U_PUCCH_SyncSlot_Array",
            "DemodLTE_UL_U_PUCCH_AutoSync_Array",

            "DemodLTE_UL_U_PUCCH_RbStart_Array",
            "DemodLTE_UL_U_PUCCH_RbStartCpl_Array",
            "DemodLTE_UL_U_PUCCH_PucchFormat_Array",
            "DemodLTE_UL_U_PUCCH_PucchFormatCpl_Array",
            "DemodLTE_UL_U_PUCCH_Alpha_Array",
            "DemodLTE_UL_U_PUCCH_AlphaCpl_Array",
            "DemodLTE_UL_U_PUCCH_Os_Array",
            "DemodLTE_UL_U_PUCCH_OsCpl_Array",
            "DemodLTE_UL_U_PUCCH_Boost_Array",
            "DemodLTE_UL_U_PUCCH_BoostCpl_Array",

            "DemodLTE_UL_U_PUCCH_DmrsGroup_Array",
            "DemodLTE_UL_U_PUCCH_DmrsGroupCpl_Array",
            "DemodLTE_UL_U_PUCCH_DmrsPower_Array",
            "DemodLTE_UL_U_PUCCH_DmrsPowerCpl_Array",

            "DemodLTE_UL_U_Slot_PUCCH_RbStart_Array",
            "DemodLTE_UL_U_Slot_PUCCH_SlotStart_Array",
            "DemodLTE_UL_U_Slot_PUCCH_PucchFormat_Array",
            "DemodLTE_UL_U_Slot_PUCCH_Alpha_Array",
            "DemodLTE_UL_U_Slot_PUCCH_Os_Array",
            "DemodLTE_UL_U_Slot_PUCCH_Boost_Array",
            "DemodLTE_UL_U_Slot_PUCCH_DmrsGroup_Array",
            "DemodLTE_UL_U_Slot_PUCCH_DmrsPower_Array",
            "DemodLTE_UL_U_Slot_PUCCH_N1_Array",

            "DemodLTE_Auto_UL_U1_PRACH_Active",
            "DemodLTE_Auto_UL_U1_PRACH_FirstRB",
            "DemodLTE_Auto_UL_U1_PRACH_ConfigIdx",
            "DemodLTE_Auto_UL_U1_PRACH_RootSeqIdx",
            "DemodLTE_Auto_UL_U1_PRACH_CSSet",
            "DemodLTE_Auto_UL_U1_PRACH_CSConfig",
            "DemodLTE_Auto_UL_U1_PRACH_PreambleID",
            "DemodLTE_Auto_UL_U1_PRACH_Boost",

            "DemodLTE_UL_U_PRACH_Active_Array",
            "DemodLTE_UL_U_PRACH_FirstRB_Array",
            "DemodLTE_UL_U_PRACH_ConfigIdx_Array",
            "DemodLTE_UL_U_PRACH_RootSeqIdx_Array",
            "DemodLTE_UL_U_PRACH_CSSet_Array",
            "DemodLTE_UL_U_PRACH_CSConfig_Array",
            "DemodLTE_UL_U_PRACH_PreambleID_Array",
            "DemodLTE_UL_U_PRACH_Boost_Array",

            "DemodLTE_Auto_UL_U1_SRS_Active",
            "DemodLTE_Auto_UL_U1_SRS_SyncSlot",
            "DemodLTE_Auto_UL_U1_SRS_AutoSync",
            "DemodLTE_Auto_UL_U1_SRS_CyclicShift",
            "DemodLTE_Auto_UL_U1_SRS_BWConfig",
            "DemodLTE_Auto_UL_U1_SRS_BW",
            "DemodLTE_Auto_UL_U1_SRS_SubcarOffset",
            "DemodLTE_Auto_UL_U1_SRS_HoppingBW",
            "DemodLTE_Auto_UL_U1_SRS_FreqDomainPos",
            "DemodLTE_Auto_UL_U1_SRS_SubframeConfig",
            "DemodLTE_Auto_UL_U1_SRS_Boost",
            "DemodLTE_Auto_UL_U1_SRS_ConfigIdx",

            "DemodLTE_UL_U_SRS_Active_Array",
            "DemodLTE_UL_U_SRS_SyncSlot_Array",
            "DemodLTE_UL_U_SRS_AutoSync_Array",
            "DemodLTE_UL_U_SRS_CyclicShift_Array",
            "DemodLTE_UL_U_SRS_BWConfig_Array",
            "DemodLTE_UL_U_SRS_BW_Array",
            "DemodLTE_UL_U_SRS_SubcarOffset_Array",
            "DemodLTE_UL_U_SRS_HoppingBW_Array",
            "DemodLTE_UL_U_SRS_FreqDomainPos_Array",
            "DemodLTE_UL_U_SRS_SubframeConfig_Array",
            "DemodLTE_UL_U_SRS_Boost_Array",
            "DemodLTE_UL_U_SRS_ConfigIdx_Array",

            "DemodLTECpLengthMode",
            "DemodLTEExtendFreqLockRange",
            "DemodLTEEqTrainingMovingAvg",
            "DemodLTEEqTrainingMovingAvgLength",
            "DemodLTENormalizeEqChanFreqResp",
            "DemodLTEEqTrainingMode",
            "DemodLTESymTimeAdjMode",
            "DemodLTESymTimeAdjust",
            "DemodLTEEvmWindowLengthMode",
            "DemodLTEEvmWindowLengthSamp",
            "DemodLTEPowerBoostNormalize",
            "DemodLTEEVMMinimization",
            "DemodLTEEVMMinimizationTiming",
            "DemodLTEEVMMinimizationFreq",
            "DemodLTEEVMMinimizationAmp",
            "DemodLTEEVMMinimizationIQOffset",
            "DemodLTEEVMMinimizationIQImb",
            "DemodLTEUseMulticarrierFilter",
            "PhNoiseOpt",
            "DemodLTEEvmTransTimeExclude",

            "DemodLTEChannelCondition",
            "DemodLTEFreqULCenter",
            "DemodLTEFreqULLow",
            "DemodLTEFreqULHigh",

            "DemodLTEPUSCHBitVectorSelect",
            "DemodLTERaRntiRangeMinVal",
            "DemodLTERaRntiRangeMaxVal",
            "DemodLTETpcRntiRangeMinVal",
            "DemodLTETpcRntiRangeMaxVal",
            "DemodLTEDciDetectInclude",
            "LteAdvEvmDlResultSelectionArray",
            "LteAdvEvmUlResultSelectionArray",

            "MpdcchCount",
            "MpdcchSet0NbIdx",
            "MpdcchSet0PrbNum",
            "MpdcchSet0RbIdx",
            "MpdcchSet1NbIdx",
            "MpdcchSet1PrbNum",
            "MpdcchSet1RbIdx",
            "MpdcchSet0TxType",
            "MpdcchSet1TxType",
            "MpdcchSet0ScramblingSeq",
            "MpdcchSet1ScramblingSeq",
            "MpdcchActiveArray",
            "MpdcchInclude",

            "PbchRepetitionActive",
            #endregion
        };
        #endregion
        #region Resultselection UI API Methods

        #region Command/Query delegates

        /// <summary>
        /// This is a delegate for commands and queries that involve either boolean values or arrays of booleans
        /// that represent parts (stages) of a comprehensive multi-stage decoding process.  The contents of the
        /// individual elements of the arrays don't have a direct correspondence, e.g. pair of values to a slot
        /// or user, except as controlled by individual stepping states.
        /// </summary>
        protected class BooleanParameterArrayScpiDelegates
        {
            /// <summary>
            /// Dictionary from which the named boolean array is fetched on every command and query.
            /// The handlers never store the array, so a replaced entry is picked up on the next
            /// call.
            /// </summary>
            private readonly IDataDictionary m_data;
            /// <summary>
            /// Key of the boolean parameter array in m_data. Both handlers use it with SafeGet.
            /// </summary>
            private readonly String m_nameString;

            /// <summary>
            /// Public fields that the constructor fills with the private handlers. Because they are
            /// plain fields, any holder of this object can replace them, and whoever reads them
            /// later gets the replacement.
            /// </summary>
            public ScpiNodeUtility.ListCommandDelegate CommandDelegate;
            public ScpiNodeUtility.ListQueryDelegate QueryDelegate;

            /// <summary>
            /// Binds one dictionary and one parameter name to both handlers. Nothing is looked up
            /// here, so a name that is not yet present only matters when a command or query runs.
            /// </summary>
            public BooleanParameterArrayScpiDelegates(IDataDictionary data, String nameString)
            {
                m_data = data;
                m_nameString = nameString;

                CommandDelegate = BoolStateCommand;
                QueryDelegate = BoolStateQuery;
            }

            /// <summary>
            /// Writes incoming list values into the array element by element, up to the shorter of
            /// the two lengths. For example, 5 values into a size-3 array write indices 0..2 and
            /// drop the last two values. Two values into the same array write indices 0 and 1 and
            /// leave index 2 unchanged.
            /// </summary>
            private void BoolStateCommand(ListValue values)
            {
                // The array is resolved at call time rather than in the constructor, so the
                // command always targets the dictionary's current entry.
                IBooleanParameterArray param = m_data.SafeGet<IBooleanParameterArray>(m_nameString);

                // Taking the minimum keeps the loop from indexing past either the incoming list or
                // the parameter array. An empty list writes nothing.
                int loopEnd = Math.Min(values.Length, param.Size);
                for (int i = 0; i < loopEnd; i++)
                {
                    // Each element goes through ListValue's explicit conversion to bool before
                    // being assigned to that element's Value.
                    param[i].Value = (bool)values[i];
                }
            }

            /// <summary>
            /// Returns the whole array. The incoming list argument is not read, so query arguments
            /// do not change the result.
            /// </summary>
            private ListValue BoolStateQuery(ListValue values)
            {
                IBooleanParameterArray param = m_data.SafeGet<IBooleanParameterArray>(m_nameString);

                // Copies every element's current Value into a plain bool array of the same size. A
                // size-0 parameter yields an empty ListValue.
                bool[] workVals = new bool[param.Size];
                for (int i = 0; i < workVals.Length; i++)
                {
                    workVals[i] = param[i].Value;
                }
                return new ListValue(workVals);
            }
        }

        #endregion
        #endregion
    }
}
