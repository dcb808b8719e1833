/*
 * Holds the field state of a partial factory class derived from StateFactoryBase: one reference
 * per configurable setting, each typed by a parameter interface. The interface fixes two things:
 * the kind of value (enumeration, integer, boolean, frequency, time, relative amplitude or
 * double), and whether the field is a single value, an indexed array or a list array. Most
 * settings come in families, where a scalar field and an array field share a name stem. Array
 * fields with a boolean Couple companion also have a same-stem list field, so compare siblings
 * when adding a member to one family. No field has an initializer, so each reads as null until
 * assigned. Four fields are public; all the others are private.
 */
using System.ComponentModel;
using BriroDor.Instrument.Shared;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.Measurements.Lte;
using Agilent.Vsa.Assets.Interop;
using Agilent.Vsa.Measurement.Interop;
using Agilent.Vsa.Steps.Interop;
using Agilent.Vsa.Trace.Interop;
using BriroDor.Dsp;
using IntConstants = BriroDor.Types.IntConstants;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Default settings collection for SMM.
	/// To access this state, add a reference to 'BriroDor.Measurements.LteCevm' and add 'BriroDor.Measurements' to your using statements.
	/// </summary>
	[DesignerCategory("")]
	public partial class LteCevmSetupStateFactory: StateFactoryBase
	{
		private IEnumParameter m_DemodLTEBW;
		/// <summary>
		/// Frequency-typed and paired with the boolean m_InfoBwMode on the next line; they are two
		/// separate objects, so reading this value does not reveal the boolean's state.
		/// </summary>
		private IFrequencyParameter m_InfoBw;
		private IBooleanParameter m_InfoBwMode;
		private ITimeParameter m_CaptureTime;
		/// <summary>
		/// The eMTC fields use an underscore prefix instead of m_, as do the MPDCCH fields below,
		/// _nbiotRBIndexArray and _settings, so search both prefixes when looking for a setting.
		/// </summary>
		private IIntParameter _eMtcConsecutiveSubFrameNum;
		private IIntParameter _eMtcPuschTxSpan;
		private IEnumParameter _eMtcCeModeUplink;
		private IEnumParameter _eMtcGpAutoDetectMode;
	    /// <summary>
	    /// The Pusch and Pdsch AbsSubFrameNum fields form a pair, as do the two TxSpan fields and
	    /// the two CeMode enums. _eMtcConsecutiveSubFrameNum, _eMtcGpAutoDetectMode and
	    /// _eMtcMpdcchStartSymbolNum have no counterpart on the other side.
	    /// </summary>
	    private IIntParameter _eMtcPuschAbsSubFrameNum;
        private IEnumParameter _eMtcCeModeDownlink;
        private IIntParameter _eMtcPdschAbsSubFrameNum;
		private IIntParameter _eMtcPdschTxSpan;
		private IIntParameter _eMtcMpdcchStartSymbolNum;
		/// <summary>
		/// The set-0 and set-1 arrays pair up for TxType, ScramblingSeq, NbIdx, PrbNum and RbIdx.
		/// Only set 1 has an enable array (_mpdcchSet1EnableArray), and there is no set-0
		/// counterpart to it.
		/// </summary>
		private IEnumParameterArray _mpdcchSet0TxTypeArray;
		private IEnumParameterArray _mpdcchSet1TxTypeArray;
		private IIntParameterArray _mpdcchSet0ScramblingSeqArray;
		private IIntParameterArray _mpdcchSet1ScramblingSeqArray;
		private IEnumParameterArray _mpdcchSet0NbIdxArray;
		private IEnumParameterArray _mpdcchSet1NbIdxArray;
		private IEnumParameterArray _mpdcchSet0PrbNumArray;
		private IEnumParameterArray _mpdcchSet1PrbNumArray;
		private IEnumParameterArray _mpdcchSet0RbIdxArray;
		private IEnumParameterArray _mpdcchSet1RbIdxArray;
		private IBooleanParameterArray _mpdcchSet1EnableArray;
		private IBooleanParameterArray _mpdcchActiveArray;
		/// <summary>
		/// Both _mpdcchCount and _selectedMpdcchIndex are int parameters, unlike m_DlUserIndex and
		/// m_UlUserIndex, which are enum parameters, so the MPDCCH index is read through the int
		/// interface.
		/// </summary>
		private IIntParameter _mpdcchCount;
		private IIntParameter _selectedMpdcchIndex;
		private IEnumParameter _mpdcchInclude;
		private IBooleanParameter _pbchRepetitionActive;
		/// <summary>
		/// Single enum values, one per set, sitting beside the enum-typed per-index arrays
		/// _mpdcchSet0RbIdxArray, _mpdcchSet1RbIdxArray and the PrbNum arrays; the selected values
		/// and the array entries are separate objects.
		/// </summary>
		private IEnumParameter _selectedMpdcchSet0RbIndex;
		private IEnumParameter _selectedMpdcchSet1RbIndex;
		private IEnumParameter _selectedMpdcchSet0RbNum;
		private IEnumParameter _selectedMpdcchSet1RbNum;

		// New parameters (no migration support)
		private IEnumParameter m_DLSyncType;
		private IEnumParameter m_PilotPRS;
		/// <summary>
		/// m_CellId and m_ManualCellId are both int parameters and independent objects; the two
		/// mode fields that follow are of different kinds, one enum and one boolean.
		/// </summary>
		private IIntParameter m_CellId;
		private IIntParameter m_ManualCellId;
		private IEnumParameter m_NewCellIdMode; // If new cell ID needed due to inter-site setup
		private IBooleanParameter m_CellIdMode;	// If new cell ID detection is required
		private IEnumParameter m_NumTxAntenna;
		private IEnumParameter m_AntennaPort;	// idx0 = ant 0, idx1 = ant 1, idx2 = ant 2, idx3 = ant 3
		/// <summary>
		/// A boolean held beside the enum m_AntennaPort; the port choice and this flag are stored
		/// separately, so setting one leaves the other as it was.
		/// </summary>
		private IBooleanParameter m_AntennaPortAuto;
		private IRelativeAmplitudeParameter m_AntDetectThreshold;	// Power threshold with regards to highest detected antenna port power for it to be considered present
		private IEnumParameter m_SyncSigAntennaPort;
		private IEnumParameter m_PdschCellSpecificRatio;
		private IEnumParameter m_MimoDecoding;
		private IEnumParameter m_IncludeInactivePaths;
		private IIntParameter m_DlSyncStartSlot;

		/// <summary>
		/// The uplink sync group keeps an enum type and two independent boolean switches; unlike
		/// the downlink side, it has no start-slot field.
		/// </summary>
		private IEnumParameter m_ULSyncType;
		private IBooleanParameter m_ULHalfSubcarShift;
		private IBooleanParameter m_PuschDftSwap;

		/// <summary>
		/// Measurement lengths are held in two units: the slot and symbol intervals and offsets are
		/// separate int parameters rather than one value with a unit.
		/// </summary>
		private IIntParameter m_ResLenInSlots;
		private IIntParameter m_MeasIntInSlots;
		private IIntParameter m_MeasIntInSymbols;		// Desired measurement interval in Symbols
		private IIntParameter m_MeasOffsetInSlots;
		private IIntParameter m_MeasOffsetInSymbols;	// Must be used in conjunction with SlotOffset 
		private IEnumParameter m_AnalysisBoundary;

		/// <summary>
		/// The downlink detection switches are booleans except the mode enum and the int user count
		/// m_DlAutoDecodeUserCount.
		/// </summary>
		private IBooleanParameter m_RbAutoDetectEnabled;
		private IEnumParameter m_NonAllocInclude;
		private IEnumParameter m_DlRbAutoDetectMode;
		private IBooleanParameter m_DlRbAutoDetectPowerLevels;
		private IBooleanParameter m_DlRbAutoDetectPowerLevelsInPowerMode;
		private IBooleanParameter m_DlAutoDetectControlChannelLevels;
		private IIntParameter m_DlAutoDecodeUserCount;

		/// <summary>
		/// One enum include switch per channel or modulation. QAM256 and the PRS, MBSFN-RS and PMCH
		/// switches sit in the same list as the older ones.
		/// </summary>
		private IEnumParameter m_PSSInclude;
		private IEnumParameter m_SSSInclude;
		private IEnumParameter m_PBCHInclude;
		private IEnumParameter m_PCFICHInclude;
		private IEnumParameter m_PHICHInclude;
		private IEnumParameter m_RSInclude;
		private IEnumParameter m_PDCCHInclude;
		/// <summary>
		/// Per-index include enums, one array for listed users and one for auto-decoded users; the
		/// two are indexed independently.
		/// </summary>
		private IEnumParameterArray m_DlUserIncludeArray;
		private IEnumParameterArray m_DlAutoDecodeIncludeArray;
		private IEnumParameter m_QPSKInclude;
		private IEnumParameter m_QAM16Include;
		private IEnumParameter m_QAM64Include;
		private IEnumParameter m_QAM256Include;
		private IEnumParameter m_PRSInclude;
		private IEnumParameter m_MBSFNRSInclude;
		private IEnumParameter m_PMCHInclude;
		private IBooleanParameter m_DlPowerBoostRoundingFlag;
		private IBooleanParameter m_UsePerAntennaEpre;

		/// <summary>
		/// All scale factors are relative-amplitude parameters. Only PDCCH and PHICH have an extra
		/// Incr field beside their scale factor.
		/// </summary>
		private IRelativeAmplitudeParameter m_PssScaleFactor;
		private IRelativeAmplitudeParameter m_SssScaleFactor;
		private IRelativeAmplitudeParameter m_PbchScaleFactor;
		private IRelativeAmplitudeParameter m_PcfichScaleFactor;
		private IRelativeAmplitudeParameter m_RsScaleFactor;
		private IRelativeAmplitudeParameter m_PdcchScaleFactor;
		private IRelativeAmplitudeParameter m_PdcchScaleFactorIncr;
		/// <summary>
		/// PDCCH allocation is held as two boolean flags plus an int array, m_PdcchAlloc.
		/// </summary>
		private IBooleanParameter m_PdcchAllocAutoDetect;
		private IBooleanParameter m_PdcchAllocConst;
		private IIntParameterArray m_PdcchAlloc;

		private IRelativeAmplitudeParameter m_PhichScaleFactor;
		private IRelativeAmplitudeParameter m_PhichScaleFactorIncr;
		private IBooleanParameter m_PhichDespread;
		private IEnumParameter m_PhichAlloc;
		private IEnumParameter m_PhichDuration;

		/// <summary>
		/// The PRS group holds an active flag, a bandwidth enum, a scale factor, an int config
		/// index and an enum m_PrsNprs.
		/// </summary>
		private IBooleanParameter m_PrsActive;
		private IEnumParameter m_PrsBandwidth;
		private IRelativeAmplitudeParameter m_PrsScaleFactor;
		private IIntParameter m_PrsConfigIndex;
		private IEnumParameter m_PrsNprs;

		/// <summary>
		/// MBSFN settings are scalar except the per-index boolean subframe configuration array.
		/// </summary>
		private IBooleanParameter m_MbsfnActive;
		private IIntParameter m_MbsfnAreaId;
		private IIntParameter m_MbsfnRegionLength;
		private IRelativeAmplitudeParameter m_MbsfnScaleFactor;
		private IBooleanParameterArray m_MbsfnSubframeConfigArray;

		/// <summary>
		/// The three PMCH arrays (scale factor, active, mod type) carry parallel per-index values,
		/// so an entry for one index spans all three.
		/// </summary>
		private IRelativeAmplitudeParameterArray m_PmchScaleFactorArray;
		private IBooleanParameterArray m_PmchActiveArray;
		private IEnumParameterArray m_PmchModTypeArray;

		private IIntParameter m_MaxRbIndex;
		/// <summary>
		/// Int count paired with an enum index. The same count-int, index-enum shape repeats for
		/// the allocation and slot arrays below and for m_UlUserCount and m_UlUserIndex.
		/// </summary>
		private IIntParameter m_DlUserCount;
		private IEnumParameter m_DlUserIndex;
		private IEnumParameter m_DlAutoUserIndex;
		/// <summary>
		/// Per-user int counts and per-user enum indexes; the list arrays that follow hold one list
		/// per user.
		/// </summary>
		private IIntParameterArray m_DlAllocCountArray;
		private IEnumParameterArray m_DlAllocIndexArray;
		/// <summary>
		/// List arrays for allocation RB start and end, slot start and end, and per-codeword mod
		/// type, power boost and per-antenna EPRE. Only the last five have a Couple companion among
		/// the user arrays below.
		/// </summary>
		private IListParameterArray m_DlAllocRbStart;
		private IListParameterArray m_DlAllocRbEnd;
		private IListParameterArray m_DlAllocSlotStart;
		private IListParameterArray m_DlAllocSlotEnd;
		private IListParameterArray m_DlAllocCW0ModType;
		private IListParameterArray m_DlAllocCW1ModType;
		private IListParameterArray m_DlAllocCW0PowerBoost;
		private IListParameterArray m_DlAllocCW1PowerBoost;
		private IListParameterArray m_DlAllocPerAntennaEpre;

		/// <summary>
		/// Per-user codeword mod type, power boost and per-antenna EPRE arrays, each with a boolean
		/// Couple array of the same stem; those five stems are exactly the ones with matching
		/// allocation lists above.
		/// </summary>
		private IEnumParameterArray m_DlUserCW0ModTypeArray;
		private IEnumParameterArray m_DlUserCW1ModTypeArray;
		private IBooleanParameterArray m_DlUserCW0ModTypeCoupleArray;
		private IBooleanParameterArray m_DlUserCW1ModTypeCoupleArray;
		private IRelativeAmplitudeParameterArray m_DlUserCW0PowerBoostArray;
		private IRelativeAmplitudeParameterArray m_DlUserCW1PowerBoostArray;
		private IRelativeAmplitudeParameterArray m_DlUserPerAntennaEpreArray;
		private IBooleanParameterArray m_DlUserCW0PowerBoostCoupleArray;
		private IBooleanParameterArray m_DlUserCW1PowerBoostCoupleArray;
		private IBooleanParameterArray m_DlUserPerAntennaEpreCoupleArray;

		/// <summary>
		/// Per-modulation scalar power settings. QPSK, QAM16 and QAM64 each have CW0 and CW1 power
		/// boost and per-antenna EPRE here, with QAM256 declared separately further down.
		/// </summary>
		private IRelativeAmplitudeParameter m_QPSKCW0PowerBoost;
		private IRelativeAmplitudeParameter m_QAM16CW0PowerBoost;
		private IRelativeAmplitudeParameter m_QAM64CW0PowerBoost;
		private IRelativeAmplitudeParameter m_QPSKCW1PowerBoost;
		private IRelativeAmplitudeParameter m_QAM16CW1PowerBoost;
		private IRelativeAmplitudeParameter m_QAM64CW1PowerBoost;
		private IRelativeAmplitudeParameter m_QPSKPerAntennaEpre;
		private IRelativeAmplitudeParameter m_QAM16PerAntennaEpre;
		private IRelativeAmplitudeParameter m_QAM64PerAntennaEpre;

		/// <summary>
		/// Per-user enable flags for the two codewords. Each per-modulation scalar enable field
		/// below corresponds to one of these arrays, without a mod-type field because the
		/// modulation is in the name.
		/// </summary>
		private IBooleanParameterArray m_DlUserCW0EnabledArray;
		private IBooleanParameterArray m_DlUserCW1EnabledArray;
		private IBooleanParameter m_QPSKCW0Enabled;
		private IBooleanParameter m_QAM16CW0Enabled;
		private IBooleanParameter m_QAM64CW0Enabled;
		private IBooleanParameter m_QPSKCW1Enabled;
		private IBooleanParameter m_QAM16CW1Enabled;
		private IBooleanParameter m_QAM64CW1Enabled;

		/// <summary>
		/// The auto-decode arrays cover codeword enable, codeword power boost and EPRE, but have no
		/// mod-type arrays, unlike the listed-user arrays.
		/// </summary>
		private IBooleanParameterArray m_DlAutoDecodeCW0EnabledArray;
		private IBooleanParameterArray m_DlAutoDecodeCW1EnabledArray;
		private IRelativeAmplitudeParameterArray m_DlAutoDecodeCW0PowerBoostArray;
		private IRelativeAmplitudeParameterArray m_DlAutoDecodeCW1PowerBoostArray;
		private IRelativeAmplitudeParameterArray m_DlAutoDecodeEpreArray;
		/// <summary>
		/// Auto-decode precoding scalars (precoding, layers, codewords, cyclic delay diversity,
		/// codebook index) have matching per-user arrays declared just below with the same value
		/// kinds.
		/// </summary>
		private IEnumParameter m_DlAutoPrecoding;
		private IIntParameter m_DlAutoNumLayers;
		private IIntParameter m_DlAutoNumCodeWords;
		private IEnumParameter m_DlAutoCyclicDelayDiversity;
		private IIntParameter m_DlAutoCodeBookIndex;

		private IEnumParameterArray m_DlUserPrecodingTypeArray;
		private IIntParameterArray m_DlUserNumLayersArray;
		private IIntParameterArray m_DlUserNumCodeWordsArray;
		private IEnumParameterArray m_DlUserCDDArray;
		private IIntParameterArray m_DlUserCodeBookIndexArray;

		/// <summary>
		/// Int RNTI scalars per modulation; the QAM256 one is declared in the later block.
		/// </summary>
		private IIntParameter m_QPSKRNTI;
		private IIntParameter m_QAM16RNTI;
		private IIntParameter m_QAM64RNTI;

		/// <summary>
		/// UERS settings per modulation: power boost, include, active, port and NScId. Together
		/// with RNTI that makes six values per modulation, matching the six per-user arrays further
		/// down.
		/// </summary>
		private IRelativeAmplitudeParameter m_QPSKUERSPowerBoost;
		private IRelativeAmplitudeParameter m_QAM16UERSPowerBoost;
		private IRelativeAmplitudeParameter m_QAM64UERSPowerBoost;
		private IEnumParameter m_QPSKUERSInclude;
		private IEnumParameter m_QAM16UERSInclude;
		private IEnumParameter m_QAM64UERSInclude;

		private IBooleanParameter m_QPSKUERSActive;
		private IBooleanParameter m_QAM16UERSActive;
		private IBooleanParameter m_QAM64UERSActive;
		private IEnumParameter m_QPSKUERSTxPortNumber;
		private IEnumParameter m_QAM16UERSTxPortNumber;
		private IEnumParameter m_QAM64UERSTxPortNumber;
		private IIntParameter m_QPSKUERSNScId;
		private IIntParameter m_QAM16UERSNScId;
		private IIntParameter m_QAM64UERSNScId;

		/// <summary>
		/// QAM256 has the same eleven scalar members as each of QPSK, QAM16 and QAM64: two codeword
		/// boosts, EPRE, two enables, RNTI and five UERS fields.
		/// </summary>
		private IRelativeAmplitudeParameter m_QAM256CW0PowerBoost;
		private IRelativeAmplitudeParameter m_QAM256CW1PowerBoost;
		private IRelativeAmplitudeParameter m_QAM256PerAntennaEpre;
		private IBooleanParameter m_QAM256CW0Enabled;
		private IBooleanParameter m_QAM256CW1Enabled;
		private IIntParameter m_QAM256RNTI;
		private IRelativeAmplitudeParameter m_QAM256UERSPowerBoost;
		private IEnumParameter m_QAM256UERSInclude;
		private IBooleanParameter m_QAM256UERSActive;
		private IEnumParameter m_QAM256UERSTxPortNumber;
		private IIntParameter m_QAM256UERSNScId;
	
		/// <summary>
		/// Per-user arrays mirroring the six per-modulation RNTI and UERS scalars. Each array uses
		/// the array form of the matching scalar's kind, for example int for RNTI and NScId and
		/// enum for the port.
		/// </summary>
		private IIntParameterArray m_DlUserRNTIArray;
		private IEnumParameterArray m_DlUserUERSIncludeArray;
		private IBooleanParameterArray m_DlUserUERSActiveArray;
		private IRelativeAmplitudeParameterArray m_DlUserUERSPowerBoostArray;
		private IEnumParameterArray m_DlUserUERSTxPortArray;
		private IIntParameterArray m_DlUserUERSNScIdArray;

		private IBooleanParameter m_UersWeightsCompensateChannelResponse;
		/// <summary>
		/// A double parameter beside an int element count, the only double besides m_SymTimeAdjust.
		/// </summary>
		private IDoubleParameter m_AntennaElementSpacing;
		private IIntParameter m_NumElementsPerAntennaGroup;

		/// <summary>
		/// The CSI-RS group holds include and port enums, an active flag, two int config indexes
		/// and a scale factor.
		/// </summary>
		private IEnumParameter m_CsiRsInclude;
		private IBooleanParameter m_CsiRsActive;
		private IEnumParameter m_CsiRsPortNumber;
		private IIntParameter m_CsiRsConfigIndex;
		private IIntParameter m_CsiRsSubframeConfigIndex;
		private IRelativeAmplitudeParameter m_CsiRsScaleFactor;

		/// <summary>
		/// Two boolean switches and two int values for scheduling across carriers.
		/// </summary>
		private IBooleanParameter m_CrossCarrierSchedulingEnabled;
		private IBooleanParameter m_CIFPresent;
		private IIntParameter m_SchedulingCellId;
		private IIntParameter m_PdschStartSymbol;

		private IIntParameter m_ServingCellId;
		private IBooleanParameter m_IsCarrierAllocated;

		/// <summary>
		/// Six scalar uplink include enums (PUSCH, PUSCH DMRS, PUCCH, PUCCH DMRS, PRACH, SRS), each
		/// matched by a per-user include array below.
		/// </summary>
		private IEnumParameter m_PUSCHAutoInclude;
		private IEnumParameter m_PUSCHAutoDmrsInclude;
		private IEnumParameter m_PUCCHAutoInclude;
		private IEnumParameter m_PUCCHAutoDmrsInclude;
		private IEnumParameter m_PRACHAutoInclude;
		private IEnumParameter m_SRSAutoInclude;
		private IEnumParameterArray m_PUSCHUserIncludeArray;
		private IEnumParameterArray m_PUSCHUserDmrsIncludeArray;
		private IEnumParameterArray m_PUCCHUserIncludeArray;
		private IEnumParameterArray m_PUCCHUserDmrsIncludeArray;
		private IEnumParameterArray m_PRACHUserIncludeArray;
		private IEnumParameterArray m_SRSUserIncludeArray;

		/// <summary>
		/// Common uplink auto values. Cell id, RNTI, system frame number and both hopping flags
		/// have per-user arrays below, but m_UlAutoDetectPowerLevels has none.
		/// </summary>
		private IIntParameter m_UlAutoCellId;
		private IIntParameter m_UlAutoRNTI;
		private IIntParameter m_UlAutoSysFrameNo;
		private IBooleanParameter m_UlAutoGroupHopping;
		private IBooleanParameter m_UlAutoSeqHopping;
		private IBooleanParameter m_UlAutoDetectPowerLevels;

		private IIntParameterArray m_UlUserCellIdArray;
		private IIntParameterArray m_UlUserRNTIArray;
		private IIntParameterArray m_UlUserSysFrameNoArray;
		private IBooleanParameterArray m_UlUserGroupHoppingArray;
		private IBooleanParameterArray m_UlUserSeqHoppingArray;
		/// <summary>
		/// User count is int, user index is enum; the PUSCH and PUCCH slot count and index arrays
		/// repeat that int/enum split per user.
		/// </summary>
		private IIntParameter m_UlUserCount;
		private IEnumParameter m_UlUserIndex;
		private IIntParameterArray m_UlPuschSlotCountArray;
		private IEnumParameterArray m_UlPuschSlotIndexArray;
		private IIntParameterArray m_UlPucchSlotCountArray;
		private IEnumParameterArray m_UlPucchSlotIndexArray;

		/// <summary>
		/// Eighteen PUSCH auto scalars. Each has a per-user array below except that the user side
		/// names the mod type ModType, and the user side adds mirroring, which has no auto scalar.
		/// </summary>
		private IBooleanParameter m_UlAutoPuschActive;
		private IBooleanParameter m_UlAutoPuschUseChParams;
		private IIntParameter m_UlAutoPuschNDmrs1;
		private IIntParameter m_UlAutoPuschNDmrs2;
		private IIntParameter m_UlAutoPuschDeltaSS;
		private IEnumParameter m_UlAutoPuschFreqHopping;
		private IIntParameter m_UlAutoPuschFreqHopOffset;
		private IIntParameter m_UlAutoPuschFreqHopNsb;
		private IIntParameter m_UlAutoPuschSyncSlot;
		private IBooleanParameter m_UlAutoPuschAutoSync;
		private IIntParameter m_UlAutoPuschRBStart;
		private IIntParameter m_UlAutoPuschRBEnd;
		private IRelativeAmplitudeParameter m_UlAutoPuschPowerBoost;
		private IIntParameter m_UlAutoPuschDmrsGroup;
		private IIntParameter m_UlAutoPuschDmrsSeq;
		private IIntParameter m_UlAutoPuschDmrsCyclicShift;
		private IRelativeAmplitudeParameter m_UlAutoPuschDmrsPowerBoost;
		private IEnumParameter m_UlAutoPuschModulationType;

		/// <summary>
		/// Per-user PUSCH arrays. The ten from Active through AutoSync have no Couple companion,
		/// while RB start, RB end, mod type, power boost, the four DMRS values and mirroring each
		/// do.
		/// </summary>
		private IBooleanParameterArray m_UlUserPuschActiveArray;
		private IBooleanParameterArray m_UlUserPuschUseChParamsArray;
		private IIntParameterArray m_UlUserPuschNDmrs1Array;
		private IIntParameterArray m_UlUserPuschNDmrs2Array;
		private IIntParameterArray m_UlUserPuschDeltaSSArray;
		private IEnumParameterArray m_UlUserPuschFreqHoppingArray;
		private IIntParameterArray m_UlUserPuschFreqHopOffsetArray;
		private IIntParameterArray m_UlUserPuschFreqHopNsbArray;
		private IIntParameterArray m_UlUserPuschSyncSlotArray;
		private IBooleanParameterArray m_UlUserPuschAutoSyncArray;
		private IIntParameterArray m_UlUserPuschRBStartArray;
		/// <summary>
		/// Each Couple array here sits right after the value array it shares a stem with; all nine
		/// stems reappear as per-slot list fields below.
		/// </summary>
		private IBooleanParameterArray m_UlUserPuschRBStartCoupleArray;
		private IIntParameterArray m_UlUserPuschRBEndArray;
		private IBooleanParameterArray m_UlUserPuschRBEndCoupleArray;
		private IEnumParameterArray m_UlUserPuschModTypeArray;
		private IBooleanParameterArray m_UlUserPuschModTypeCoupleArray;
		private IRelativeAmplitudeParameterArray m_UlUserPuschPowerBoostArray;
		private IBooleanParameterArray m_UlUserPuschPowerBoostCoupleArray;
		private IIntParameterArray m_UlUserPuschDmrsGroupArray;
		private IBooleanParameterArray m_UlUserPuschDmrsGroupCoupleArray;
		private IIntParameterArray m_UlUserPuschDmrsSeqArray;
		private IBooleanParameterArray m_UlUserPuschDmrsSeqCoupleArray;
		private IIntParameterArray m_UlUserPuschDmrsCyclicShiftArray;
		private IBooleanParameterArray m_UlUserPuschDmrsCyclicShiftCoupleArray;
		private IRelativeAmplitudeParameterArray m_UlUserPuschDmrsPowerBoostArray;
		private IBooleanParameterArray m_UlUserPuschDmrsPowerBoostCoupleArray;
		private IEnumParameterArray m_UlUserPuschMirroringArray;
		private IBooleanParameterArray m_UlUserPuschMirroringCoupleArray;
		
		/// <summary>
		/// Per-slot PUSCH lists. SlotStart is the one list without a Couple array among the user
		/// PUSCH fields; the other nine match them stem for stem.
		/// </summary>
		private IListParameterArray m_UlPuschSlotRbStart;
		private IListParameterArray m_UlPuschSlotRbEnd;
		private IListParameterArray m_UlPuschSlotSlotStart;
		private IListParameterArray m_UlPuschSlotModType;
		private IListParameterArray m_UlPuschSlotPowerBoost;
		private IListParameterArray m_UlPuschSlotDmrsGroup;
		private IListParameterArray m_UlPuschSlotDmrsSeq;
		private IListParameterArray m_UlPuschSlotDmrsCyclicShift;
		private IListParameterArray m_UlPuschSlotDmrsPowerBoost;
		private IListParameterArray m_UlPuschSlotMirroring;
		
		/// <summary>
		/// Four PUSCH auto scalars with four per-user arrays of the same kinds, declared apart from
		/// the main PUSCH group.
		/// </summary>
		private IBooleanParameter m_UlAutoPuschCSFromDci;
		private IIntParameter m_UlAutoPuschCSField;
		private IIntParameter m_UlAutoPuschLayerIndex;
		private IEnumParameter m_UlAutoPuschOcc;
		private IBooleanParameterArray m_UlUserPuschCSFromDciArray;
		private IIntParameterArray m_UlUserPuschCSFieldArray;
		private IIntParameterArray m_UlUserPuschLayerIndexArray;
		private IEnumParameterArray m_UlUserPuschOccArray;

		/// <summary>
		/// Eighteen PUCCH auto scalars. Per-user arrays exist for all but m_UlAutoPucchAutoDetect.
		/// </summary>
		private IBooleanParameter m_UlAutoPucchActive;
		private IBooleanParameter m_UlAutoPucchUseChParams;
		private IIntParameter m_UlAutoPucchNRB2;
		private IIntParameter m_UlAutoPucchNCS1;
		private IIntParameter m_UlAutoPucchN1;
		private IIntParameter m_UlAutoPucchN2;
		private IIntParameter m_UlAutoPucchN3;
		private IIntParameter m_UlAutoPucchDeltaShift;
		private IIntParameter m_UlAutoPucchSyncSlot;
		private IBooleanParameter m_UlAutoPucchAutoSync;
		private IIntParameter m_UlAutoPucchFirstRB;
		private IEnumParameter m_UlAutoPucchFormat;
		private IIntParameter m_UlAutoPucchCyclicShift;
		private IEnumParameter m_UlAutoPucchOS;
		private IRelativeAmplitudeParameter m_UlAutoPucchPowerBoost;
		private IIntParameter m_UlAutoPucchDmrsGroup;
		private IRelativeAmplitudeParameter m_UlAutoPucchDmrsPowerBoost;
		private IBooleanParameter m_UlAutoPucchAutoDetect;

		private IBooleanParameterArray m_UlUserPucchActiveArray;
		private IBooleanParameterArray m_UlUserPucchUseChParamsArray;
		/// <summary>
		/// NRB2, NCS1, N2, DeltaShift, SyncSlot and AutoSync have no Couple array. N1 and N3 do,
		/// and they also appear among the per-slot lists, as do FirstRB, Format, CyclicShift, OS
		/// and the power and DMRS fields.
		/// </summary>
		private IIntParameterArray m_UlUserPucchNRB2Array;
		private IIntParameterArray m_UlUserPucchNCS1Array;
		private IIntParameterArray m_UlUserPucchN1Array;
		private IIntParameterArray m_UlUserPucchN3Array;
		private IBooleanParameterArray m_UlUserPucchN1CoupleArray;
		private IBooleanParameterArray m_UlUserPucchN3CoupleArray;
		private IIntParameterArray m_UlUserPucchN2Array;
		private IIntParameterArray m_UlUserPucchDeltaShiftArray;
		private IIntParameterArray m_UlUserPucchSyncSlotArray;
		private IBooleanParameterArray m_UlUserPucchAutoSyncArray;
		private IIntParameterArray m_UlUserPucchFirstRBArray;
		private IBooleanParameterArray m_UlUserPucchFirstRBCoupleArray;
		private IEnumParameterArray m_UlUserPucchFormatArray;
		private IBooleanParameterArray m_UlUserPucchFormatCoupleArray;
		private IIntParameterArray m_UlUserPucchCyclicShiftArray;
		private IBooleanParameterArray m_UlUserPucchCyclicShiftCoupleArray;
		private IEnumParameterArray m_UlUserPucchOSArray;
		private IBooleanParameterArray m_UlUserPucchOSCoupleArray;
		private IRelativeAmplitudeParameterArray m_UlUserPucchPowerBoostArray;
		private IBooleanParameterArray m_UlUserPucchPowerBoostCoupleArray;
		private IIntParameterArray m_UlUserPucchDmrsGroupArray;
		private IBooleanParameterArray m_UlUserPucchDmrsGroupCoupleArray;
		private IRelativeAmplitudeParameterArray m_UlUserPucchDmrsPowerBoostArray;
		private IBooleanParameterArray m_UlUserPucchDmrsPowerBoostCoupleArray;
		
		/// <summary>
		/// Per-slot PUCCH lists. SlotStart again has no Couple array, and the other nine match the
		/// coupled user arrays.
		/// </summary>
		private IListParameterArray m_UlPucchSlotFirstRb;
		private IListParameterArray m_UlPucchSlotSlotStart;
		private IListParameterArray m_UlPucchSlotFormat;
		private IListParameterArray m_UlPucchSlotCyclicShift;
		private IListParameterArray m_UlPucchSlotOS;
		private IListParameterArray m_UlPucchSlotPowerBoost;
		private IListParameterArray m_UlPucchSlotDmrsGroup;
		private IListParameterArray m_UlPucchSlotDmrsPowerBoost;
		private IListParameterArray m_UlPucchSlotN1;
		private IListParameterArray m_UlPucchSlotN3;

		/// <summary>
		/// Eight PRACH auto scalars and eight per-user arrays of the same kinds; PRACH has no
		/// Couple arrays and no per-slot lists.
		/// </summary>
		private IBooleanParameter m_UlAutoPrachActive;
		private IIntParameter m_UlAutoPrachNRAprb;
		private IIntParameter m_UlAutoPrachConfigIdx;
		private IIntParameter m_UlAutoPrachRootSeqIdx;
		private IEnumParameter m_UlAutoPrachCSSet;
		private IIntParameter m_UlAutoPrachCSConfig;
		private IIntParameter m_UlAutoPrachPreambleID;
		private IRelativeAmplitudeParameter m_UlAutoPrachPowerBoost;
		private IBooleanParameterArray m_UlUserPrachActiveArray;
		private IIntParameterArray m_UlUserPrachNRAprbArray;
		private IIntParameterArray m_UlUserPrachConfigIdxArray;
		private IIntParameterArray m_UlUserPrachRootSeqIdxArray;
		private IEnumParameterArray m_UlUserPrachCSSetArray;
		private IIntParameterArray m_UlUserPrachCSConfigArray;
		private IIntParameterArray m_UlUserPrachPreambleIDArray;
		private IRelativeAmplitudeParameterArray m_UlUserPrachPowerBoostArray;

		/// <summary>
		/// Twelve SRS auto scalars, matched one for one by twelve per-user arrays below; like
		/// PRACH, SRS has no Couple arrays or lists.
		/// </summary>
		private IBooleanParameter m_UlAutoSRSActive;
		private IIntParameter m_UlAutoSRSSyncSlot;
		private IBooleanParameter m_UlAutoSRSAutoSync;
		private IIntParameter m_UlAutoSRSCyclicShift;
		private IIntParameter m_UlAutoSRSBWConfig;
		private IIntParameter m_UlAutoSRSBandwidth;
		private IIntParameter m_UlAutoSRSSubCarrierOffset;
		private IIntParameter m_UlAutoSRSHoppingBW;
		private IIntParameter m_UlAutoSRSFreqDomainPosition;
		private IIntParameter m_UlAutoSRSSubFrameConfig;
		private IRelativeAmplitudeParameter m_UlAutoSRSPowerBoost;
		private IIntParameter m_UlAutoSRSConfigIdx;
		
		private IBooleanParameterArray m_UlUserSRSActiveArray;
		private IIntParameterArray m_UlUserSRSSyncSlotArray;
		private IBooleanParameterArray m_UlUserSRSAutoSyncArray;
		private IIntParameterArray m_UlUserSRSCyclicShiftArray;
		private IIntParameterArray m_UlUserSRSBWConfigArray;
		private IIntParameterArray m_UlUserSRSBandwidthArray;
		private IIntParameterArray m_UlUserSRSSubCarrierOffsetArray;
		private IIntParameterArray m_UlUserSRSHoppingBWArray;
		private IIntParameterArray m_UlUserSRSFreqDomainPositionArray;
		private IIntParameterArray m_UlUserSRSSubFrameConfigArray;
		private IRelativeAmplitudeParameterArray m_UlUserSRSPowerBoostArray;
		private IIntParameterArray m_UlUserSRSConfigIdxArray;

		/// <summary>
		/// Demodulation tuning. Several values come as a mode enum plus a number, such as
		/// m_SymTimeAdjMode with double m_SymTimeAdjust and m_EvmWindowLengthMode with int
		/// m_EvmWindowLengthSamp.
		/// </summary>
		private IEnumParameter m_CpLengthMode;
		private IBooleanParameter m_ExtendFreqLockRange;
		private IEnumParameter m_EqTraining;
		private IBooleanParameter m_EqTrainingMovingAvg;
		private IIntParameter m_EqTrainingMovingAvgLength;
		private IBooleanParameter m_DLEqTrainMimoChFreqNorm;
		private IEnumParameter m_ULEqTrainingMode;
		private IEnumParameter m_SymTimeAdjMode;
		private IDoubleParameter m_SymTimeAdjust;
		private IEnumParameter m_EvmWindowLengthMode;
		private IIntParameter m_EvmWindowLengthSamp;
		private IBooleanParameter m_PowerBoostNormalize;
		/// <summary>
		/// One enum plus five boolean switches, one for each of timing, frequency, amplitude, IQ
		/// offset and IQ imbalance.
		/// </summary>
		private IEnumParameter m_EvmMinimization;
		private IBooleanParameter m_EvmMinimizationTiming;
		private IBooleanParameter m_EvmMinimizationFrequency;
		private IBooleanParameter m_EvmMinimizationAmplitude;
		private IBooleanParameter m_EvmMinimizationIqOffset;
		private IBooleanParameter m_EvmMinimizationIqImb;
		private IBooleanParameter m_IQImbalanceFreqComp;
		private IBooleanParameter m_MultiCarrierFilter;
		/// <summary>
		/// An int parameter rather than an enum, so its allowed values are not carried by an enum
		/// type.
		/// </summary>
		private IIntParameter m_PhaseNoiseOpt;
		private IBooleanParameter m_EvmExcludeTranTime;

		/// <summary>
		/// Public fields rather than properties: any holder of the instance can replace the
		/// parameter reference itself, not only its value, and no accessor runs when that happens.
		/// </summary>
		public IEnumParameter m_ChannelCondition;
				
		/// <summary>
		/// Three public frequency parameters for the uplink center, low and high values; each is a
		/// separate object.
		/// </summary>
		public IFrequencyParameter m_FreqUlCenter;

		public IFrequencyParameter m_FreqUlLow;

		public IFrequencyParameter m_FreqUlHigh;

		private IBooleanParameter m_HOMEnabled;		// If test condition is HOM, meaning primary/secondary channels are same, but cell id can be different
		/// <summary>
		/// An enum, declared beside the int array _nbiotRBIndexArray, which uses the underscore
		/// prefix.
		/// </summary>
		private IEnumParameter m_PdschIqRefGenMode;
        private IIntParameterArray _nbiotRBIndexArray;

		/// <summary>
		/// Two min/max pairs of int parameters, one for the RA RNTI range and one for the TPC RNTI
		/// range. Each bound is its own object, and nothing in these declarations relates a Min to
		/// its Max.
		/// </summary>
		private IIntParameter m_DLDecRaRntiRangeMinVal;
		private IIntParameter m_DLDecRaRntiRangeMaxVal;
		private IIntParameter m_DLDecTpcRntiRangeMinVal;
		private IIntParameter m_DLDecTpcRntiRangeMaxVal;
		/// <summary>
		/// Two enums for DCI format detection and PUSCH decode type, separate from the include
		/// switches above.
		/// </summary>
		private IEnumParameter m_DLDCIFormatDetectInclude;
		private IEnumParameter m_ULPUSCHDecodeType;
		/// <summary>
		/// The only field not typed by a parameter interface; it holds an
		/// LteCevmSetupStateFactorySettings instance alongside the parameters.
		/// </summary>
		private LteCevmSetupStateFactorySettings _settings;
	}
}
