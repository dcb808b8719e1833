/*
 * Defines the setup parameters for an NB-IoT modulation analysis. It covers the analysis boundary,
 * downlink channel inclusion and per-user downlink allocations, per-user uplink NPUSCH settings
 * with a scalar "auto" counterpart for each, NRS and in-band options, NPRACH, and the downlink and
 * uplink sync signal choice. The constructor runs three steps in a fixed order. First, every
 * parameter object is created through static helpers on LteCevmSetupStateFactory. Next, selected
 * defaults and enum menu entries are adjusted on those objects. Last, when asked, each parameter
 * is bound to a SCPI command path built under a caller-supplied root.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Lte;
using BriroDor.Types;
using Agilent.TMFrameworkInternal;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using System;
using System.ComponentModel;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Every field below is assigned once in DefineDataObjects. No field is usable before the
    /// constructor has run that method.
    /// </summary>
    [DesignerCategory("")]
    public class NBIoTEvmSetupStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Read-only access to the _scpiExtender field; the property has no setter.
        /// </summary>
        public ScpiExtender ScpiExtender => _scpiExtender;

        /// <summary>
        /// Created with TwoFrames as its default value.
        /// </summary>
        IEnumParameter _nAnalysisBoundary;
        /// <summary>
        /// Per-user uplink arrays from here down are each created with a length argument of 1. Most
        /// have a scalar _nAuto... field further down that sets the same property for the automatic
        /// uplink user.
        /// </summary>
        IBooleanParameterArray _nPuschActiveArray;
        IEnumParameterArray _nPuschIncludeArray;
        IEnumParameterArray _nPuschDmrsIncludeArray;
        IEnumParameterArray _nPuschRuToneArray;
        IEnumParameterArray _nUlSubCarrierSpacing;
        IIntParameterArray _nUlUserRntiArray;
        IIntParameterArray _nUlUserCellIdArray;
        IEnumParameterArray _nPuschFormatArray;
        IEnumParameterArray _nPuschT1ModTypeArray;
        IBooleanParameterArray _nPuschAllSymbolsArray;
        IIntParameterArray _nPuschThreeTonesCyclicShiftArray;
        IIntParameterArray _nPuschSixTonesCyclicShiftArray;
        IIntParameterArray _nPuschGroupAssignmentArray;
        IBooleanParameterArray _nPuschGroupHoppingEnabledArray;
        IBooleanParameterArray _nPuschAutoSyncArray;
        IIntParameterArray _nPuschSyncSlotArray;
        IBooleanParameterArray _nPuschBaseSeqStateArray;
        IIntParameterArray _nPuschBaseSeqIndexArray;
        IIntParameterArray _nPuschSubCarrierIndFieldArray;
        IIntParameterArray _nPuschSubCarrierOffsetArray;
        /// <summary>
        /// Uplink user count, created with the numeric arguments 0, 50, 0, 1, the same as the
        /// downlink user count.
        /// </summary>
        IIntParameter _nUlUserCount;
        IEnumParameter _nUlUserIndex;
        IEnumParameterArray _nPuschSlotIndexArray;
        IIntParameterArray _nPuschSlotCountArray;
        /// <summary>
        /// List-valued per-user array whose element template is the tmpSlotElement parameter shared
        /// with the downlink allocation list array.
        /// </summary>
        IListParameterArray _nPuschSlotSlotStartArray;
        IIntParameter _nAutoUlCellId;
        IIntParameter _nAutoUlUserRnti;
        IBooleanParameter _nAutoPuschActive;
        IEnumParameter _nAutoPuschInclude;
        IEnumParameter _nAutoPuschDmrsInclude;
        IEnumParameter _nAutoUlRuTone;
        IEnumParameter _nAutoUlSubCarrierSpacing;
        IEnumParameter _nAutoPuschFormat;
        IEnumParameter _nAutoPuschT1ModType;
        IBooleanParameter _nAutoPuschAllSymbols;
        IIntParameter _nAutoPuschThreeTonesCyclicShift;
        IIntParameter _nAutoPuschSixTonesCyclicShift;
        IIntParameter _nAutoPuschGroupAssignment;
        IBooleanParameter _nAutoPuschGroupHoppingEnabled;
        IBooleanParameter _nAutoPuschAutoSync;
        IIntParameter _nAutoPuschSyncSlot;
        IBooleanParameter _nAutoPuschBaseSeqState;
        IIntParameter _nAutoPuschBaseSeqIndex;
        IIntParameter _nAutoPuschSubCarrierIndField;
        IIntParameter _nAutoPuschSubCarrierOffset;
        IBooleanParameter _nExcludeLteREsState; // separate LTE REs from Donwlink Burst
        IBooleanParameter _nHalfSubCarrierShiftState;
        /// <summary>
        /// One entry per subframe, 20 entries in all. Construction leaves every entry at NPDSCH,
        /// and ConfigureParamsDefaultValues then overrides subframes 0, 1, 5, 9, 10 and 15.
        /// </summary>
        IEnumParameterArray _nChanTypePerSubframeArray;
        IEnumParameter _nPSSInclude;
        IEnumParameter _nSSSInclude;
        IEnumParameter _nPBCHInclude;
        IEnumParameter _nRSInclude;
        IEnumParameter _nPDCCHInclude;
        IEnumParameterArray _nDlUserIncludeArray;
        IIntParameter _nDlUserCount;
        IEnumParameter _nDlUserIndex;
        IIntParameterArray _nDlUserRNTIArray;
        /// <summary>
        /// List-valued per-user array whose elements are shaped by the same tmpSlotElement template
        /// used for the uplink slot start lists.
        /// </summary>
        IListParameterArray _nDlAllocSubframeArray;
        IIntParameterArray _nDlAllocCountArray;
        IEnumParameterArray _nDlAllocIndexArray;
        IEnumParameter _nDlAutoUserIndex;
        IEnumParameter _nAutoQPSKInclude;
        IIntParameter _nAutoQPSKRNTI;
        IIntParameter _nDLAutoDecodeUserCount;
        IEnumParameterArray _nPuschRUCountArray;
        IEnumParameterArray _nPuschRepetitionArray;
        IEnumParameter _nAutoPuschRUCount;
        IEnumParameter _nAutoPuschRepetition;
        IEnumParameter _nNumNrsPorts;
        IEnumParameter _nAntennaPort;
        IBooleanParameter _nAntennaPortAuto;
        IRelativeAmplitudeParameter _nAntDetectThreshold;
        IEnumParameter _nSyncSigAntennaPort;
        IEnumParameter _nInBandRefCC;
        IEnumParameter _nInBandControlRegionSize;
        IBooleanParameter _nCarrierFreqOffsetAutoCalc;
        IIntParameter _nInBandRBOffset;
        IBooleanParameter _nNarrowerFilterStopBand;
        /// <summary>
        /// The downlink and uplink sync selectors share the NBIoTSyncType enum. Each one has some
        /// members switched off in ConfigureParamsDefaultValues, so the two menus differ.
        /// </summary>
        IEnumParameter _nDlSyncType;
        IEnumParameter _nUlSyncType;
        IBooleanParameter _nPrachActive;
        IEnumParameter _nPrachInclude;
        IEnumParameter _nPrachPreambleFormat;
        IEnumParameter _nPrachNumSubcarriers;
        IEnumParameter _nPrachSubcarrierOffset;
        IEnumParameter _nPrachNumReps;
        #region Constructor -------------------------------------------------------
        /// <summary>
        /// Order matters. Both later steps dereference the fields, so DefineDataObjects must run
        /// first; calling either earlier would hit null fields.
        /// </summary>
        public NBIoTEvmSetupStateFactory(IDataDictionary data, string scpiRoot, bool setScpi) : base("NBIoTEvmSetupStateFactory")
        {
            DefineDataObjects(data);
            ConfigureParamsDefaultValues();
            // With setScpi false, the parameters still exist and carry the adjusted defaults, but
            // no SCPI commands are registered for them.
            if (setScpi)
            {
                SetScpi(scpiRoot);
            }
        }

        /// <summary>
        /// Runs only after DefineDataObjects has populated the fields. It rewrites default subframe
        /// channel types and restricts the sync type menus.
        /// </summary>
        void ConfigureParamsDefaultValues()
        {
            // DLChannelType parameters
            for (int i = 0; i < 20; i++)
            {
                // The loop bound of 20 matches the 20-entry length given when the array is
                // created. If either number changes alone, the loop will index past the end or
                // leave entries unvisited. For example, i = 5 takes this branch and becomes Other,
                // while i = 3 skips it and keeps NPDSCH from creation.
                if (i == 0 ||
                    i == 5 ||
                    i == 9 ||
                    i == 10 ||
                    i == 15)
                {
                    // Value and DefaultValue are both written so that the live value and the
                    // stored default agree on Other.
                    _nChanTypePerSubframeArray[i].Value = NBIoTDLChannelType.Other;
                    _nChanTypePerSubframeArray[i].DefaultValue = NBIoTDLChannelType.Other;
                }
            }
            // Subframe 1 is not in the loop's index set, so placing this assignment after the loop
            // does not conflict with it. The resulting default layout is Other at 0, 5, 9, 10 and
            // 15, NPDCCH at 1, and NPDSCH everywhere else.
            _nChanTypePerSubframeArray[1].Value = NBIoTDLChannelType.NPDCCH;
            _nChanTypePerSubframeArray[1].DefaultValue = NBIoTDLChannelType.NPDCCH;

            // Disable NPRACH and NRS for DL Sync
            _nDlSyncType.GetEnumMemberInfo(NBIoTSyncType.NPRACH).Enabled = false;
            // Enabled and DefaultEnableState are both cleared so that NPRACH is off now and also
            // in the member's default enable state. The DL default of NPSS, set at creation, is
            // not one of the members disabled here.
            _nDlSyncType.GetEnumMemberInfo(NBIoTSyncType.NPRACH).DefaultEnableState = false;
            _nDlSyncType.GetEnumMemberInfo(NBIoTSyncType.NRS).Enabled = false;
            // NRS is handled the same way, which leaves NPSS as the enabled member the DL default
            // relies on.
            _nDlSyncType.GetEnumMemberInfo(NBIoTSyncType.NRS).DefaultEnableState = false;

            //Remove NPSS from UL Sync
            _nUlSyncType.GetEnumMemberInfo(NBIoTSyncType.NPSS).Enabled = false;
            // For uplink only NPSS is switched off, so the UL default of NRS set at creation
            // remains an enabled choice.
            _nUlSyncType.GetEnumMemberInfo(NBIoTSyncType.NPSS).DefaultEnableState = false;
        }

        /// <summary>
        /// Each call passes an internal name and a display label to a static
        /// LteCevmSetupStateFactory helper, then the element count where it is an array, then
        /// numeric or enum defaults. Integer parameters take four numbers; for example, the
        /// downlink user count passes 0, 50, 0, 1.
        /// </summary>
        void DefineDataObjects(IDataDictionary data)
        {
            //Boundary
            _nAnalysisBoundary = LteCevmSetupStateFactory.CreateEnumParam<NBIoTAnalysisBound>("DemodNBIoTAnalysisBoundary", "NB-IoT, Analysis Boundary", NBIoTAnalysisBound.TwoFrames);

            //DL 
            _nExcludeLteREsState = LteCevmSetupStateFactory.CreateBooleanParam("DemodNBIoTExcludeLteREs", "NB-IoT, DL Exclude LTE REs in in-band Mode", false);
            // Unlike the exclude-LTE-REs flag above it, this flag is created as true.
            _nHalfSubCarrierShiftState = LteCevmSetupStateFactory.CreateBooleanParam("DemodNBIoTHalfSubCarrierShift", "NB-IoT, DL Half Sub-Carrier Shift", true);
            _nPSSInclude = LteCevmSetupStateFactory.CreateEnumParam("NPSSInclude", "NB-IoT, DL Include NPSS", LteInclude.Include);
            _nSSSInclude = LteCevmSetupStateFactory.CreateEnumParam("NSSSInclude", "NB-IoT, DL Include NSSS", LteInclude.Include);
            _nPBCHInclude = LteCevmSetupStateFactory.CreateEnumParam("NPBCHInclude", "NB-IoT, DL Include NPBCH", LteInclude.Include);
            _nRSInclude = LteCevmSetupStateFactory.CreateEnumParam("NRSInclude", "NB-IoT, DL Include NRS", LteInclude.Include);
            _nPDCCHInclude = LteCevmSetupStateFactory.CreateEnumParam("NPDCCHInclude", "NB-IoT, DL Include NPDCCH", LteInclude.Include);
            // Downlink per-user arrays are created with 50 elements. That matches the USER<50>
            // suffix used for them in SetScpi.
            _nDlUserIncludeArray = LteCevmSetupStateFactory.CreateEnumParamArray<LteInclude>("DemodNBIoT_DL_U_Include_Array", "NB-IoT, DL User Include NPDSCH", 50, LteInclude.Exclude);
            // Created with 20 entries defaulting to NPDSCH. ConfigureParamsDefaultValues later
            // indexes entries 0 to 19, so this length must stay at 20 or more.
            _nChanTypePerSubframeArray = LteCevmSetupStateFactory.CreateEnumParamArray<NBIoTDLChannelType>("DemodNBIoTChanTypePerSubframe", "NB-IoT, DL Channel Type Per Subframe", 20, NBIoTDLChannelType.NPDSCH);
            _nDlUserCount = LteCevmSetupStateFactory.CreateIntParam("DemodNBIoT_DL_Count", "NB-IoT, DL Number of Users", 0, 50, 0, 1);
            _nDlUserRNTIArray = LteCevmSetupStateFactory.CreateIntParamArray("DemodNBIoT_DL_U_RNTI_Array", "NB-IoT, DL User RNTI", 50, 0, 65535, 1, 1);
            // A single int parameter created with 0, 19, 0, 1 acts as the element template for
            // both list arrays. It is passed to the DL allocation list here and to the UL slot
            // start list further down.
            IIntParameter tmpSlotElement = LteCevmSetupStateFactory.CreateIntParam("tmpSlotElement", "", 0, 19, 0, 1);
            // new int[20] is zero-filled, so the initial list value for the DL allocation lists is
            // twenty zeros.
            ListValue tmpSlotElementListValue = new ListValue((Array)new int[20]);
            _nDlAllocSubframeArray = LteCevmSetupStateFactory.CreateListParameterArray("DemodNBIoT_DL_U_Alloc_Subframe_Array", "NB-IoT, DL User Alloc Subframe", 50, tmpSlotElement, tmpSlotElementListValue);
            // Per-user allocation counts are created with the numeric arguments 0, 20, 0, 1. The
            // 20 matches the 20-entry list value given to the allocation subframe lists.
            _nDlAllocCountArray = LteCevmSetupStateFactory.CreateIntParamArray("DemodNBIoT_DL_U_Count_Array", "NB-IoT, DL User Num of NPDSCH Allocation", 50, 0, 20, 0, 1);
            _nDlUserIndex = LteCevmSetupStateFactory.CreateEnumParam<UserChannelIndex>("DemodNBIoT_DL_Index", "NB-IoT DL User Index", UserChannelIndex.User01);
            _nDlAllocIndexArray = LteCevmSetupStateFactory.CreateEnumParamArray<AllocationIndex>("DemodNBIoT_DL_U_Index_Array", "NB-IoT, DL User Index of NPDSCH Allocation", 50, AllocationIndex.Alloc001);
            _nDlAutoUserIndex = LteCevmSetupStateFactory.CreateEnumParam<UserChannelIndex>("DemodNBIoT_DL_Auto_Index", "NB-IoT,DL Index of Auto User", UserChannelIndex.User01);
            // Created with a default argument of 1, whereas the manual downlink user count above
            // uses 0.
            _nDLAutoDecodeUserCount = LteCevmSetupStateFactory.CreateIntParam("DemodNBIoT_Auto_Decode_DL_Count", "NB-IoT, DL Auto Det # Users", 0, 50, 1, 1);
            _nAutoQPSKRNTI = LteCevmSetupStateFactory.CreateIntParam("DemodNBIoT_Auto_DL_U1_RNTI", "NB-IoT, DL Auto QPSK RNTI", 0, 65535, 1, 1);
            _nAutoQPSKInclude = LteCevmSetupStateFactory.CreateEnumParam("DemodNBIoT_QPSKInclude", "NB-IoT, DL Auto QPSK RNTI", LteInclude.Include); 
            _nNumNrsPorts = LteCevmSetupStateFactory.CreateEnumParam<NBIoTNumTxAntenna>("DemodNBIoTNumNrsPorts", "NBIoT, DL Nummber of C-RS Ports", NBIoTNumTxAntenna.One);
            _nAntennaPort = LteCevmSetupStateFactory.CreateEnumParam<NBIoTAntennaPort>("DemodNBIoTAntennaPort", "NBIoT, DL Ref C-RS Port", NBIoTAntennaPort.Zero);
            _nAntennaPortAuto = LteCevmSetupStateFactory.CreateBooleanParam("NBIoTAntennaAutoLocal", "NBIoT, DL Ref C-RS Port Auto", true);
            // Created with the values -100, 100 and -10. Its Accuracy is then fixed at 2
            // immediately, before any SCPI binding takes place.
            _nAntDetectThreshold = LteCevmSetupStateFactory.CreateRelativeAmplitudeParam("DemodNBIoTAntDetThresh", "NBIoT, DL Ant Detector Thres", -100, 100, -10);
            _nAntDetectThreshold.Accuracy = AccuracyFactory.Fixed(2);
            _nSyncSigAntennaPort = LteCevmSetupStateFactory.CreateEnumParam<NBIoTSyncSigAntennaPort>("DemodNBIoTSyncSigAntennaPort", "NBIoT, DL Sync Signal Antenna Port", NBIoTSyncSigAntennaPort.Zero);
            _nInBandRefCC = LteCevmSetupStateFactory.CreateEnumParam<LteAdvComponentCarrier>("DemodNBIoT_ReferenceCC", "NB-IoT,DL In-Band Reference E-UTRA Carrier", LteAdvComponentCarrier.CC0);
            // Created with the integer arguments 0, 24, 0, 1.
            _nInBandRBOffset = LteCevmSetupStateFactory.CreateIntParam("DemodNBIoT_RBOffsetInCC", "NB-IoT,DL In-Band RB Offset", 0, 24, 0, 1);
            _nInBandControlRegionSize = LteCevmSetupStateFactory.CreateEnumParam<NBIoTControlRegionSize>("DemodNBIoT_Eutra_ControlRegionSize", "NB-IoT,DL In-Band E-UTRA Control Region Size", NBIoTControlRegionSize.S3);
            _nCarrierFreqOffsetAutoCalc = LteCevmSetupStateFactory.CreateBooleanParam("DemodNBIoT_CarrierFreqOffset_AutoCalc", "NB-IoT,DL In-Band Carrier Freq Offset Auto Calc", false);
            _nNarrowerFilterStopBand = LteCevmSetupStateFactory.CreateBooleanParam("DemodNBIoT_NarrowerFilterStopBand", "NBIoT, DL Narrower Filter Stop Band", false);

            //PUSCH Users List
            _nPuschActiveArray = LteCevmSetupStateFactory.CreateBoolParamArray("DemodNBIoT_UL_U_PUSCH_Active_Array", "NB-IoT, UL NPUSCH Active", 1, false);
            _nPuschIncludeArray = LteCevmSetupStateFactory.CreateEnumParamArray<LteInclude>("DemodNBIoT_UL_U_Pusch_Include_Array", "NB-IoT, UL Include NPUSCH", 1, LteInclude.Exclude);
            _nPuschDmrsIncludeArray = LteCevmSetupStateFactory.CreateEnumParamArray<LteInclude>("DemodNBIoT_UL_U_Pusch_DmrsInclude_Array", "NB-IoT, UL Include NPUSCH DMRS", 1, LteInclude.Exclude);
            _nPuschRuToneArray = LteCevmSetupStateFactory.CreateEnumParamArray<NBIoTRUTonesType>("DemodNBIoT_UL_U_RUTones_Type_Array", "NB-IoT, UL Number of Tones in RU", 1, NBIoTRUTonesType.T12);
            _nUlSubCarrierSpacing = LteCevmSetupStateFactory.CreateEnumParamArray<NBIoTSubCarrierSpacingMode>("DemodNBIoT_UL_U_SubCar_Spacing_Array", "NB-IoT, UL Sub-Carrier Spacing", 1, NBIoTSubCarrierSpacingMode.S15K);
            _nUlUserRntiArray = LteCevmSetupStateFactory.CreateIntParamArray("DemodNBIoT_Ul_U_Rnti_Array", "NB-IoT, UL User RNTI", 1, 0, 65535, 1, 1);
            // Created with 0, 503, 1, 1, the same numeric arguments as the auto user's cell ID
            // further down.
            _nUlUserCellIdArray = LteCevmSetupStateFactory.CreateIntParamArray("DemodNBIoT_UL_U_CellID_Array", "NB-IoT, UL User, Cell ID", 1, 0, 503, 1, 1);
            _nPuschFormatArray = LteCevmSetupStateFactory.CreateEnumParamArray<NBIoTPuschFormat>("DemodNBIoT_UL_U_Pusch_Format_Array", "NB-IoT, UL NPUSCH Format", 1, NBIoTPuschFormat.Fmt1);
            _nPuschT1ModTypeArray = LteCevmSetupStateFactory.CreateEnumParamArray<NBIoTPuschModType>("DemodNBIoT_UL_U_Pusch_T1_ModType_Array", "NB-IoT, UL Single Tone NPUSCH Mod Type", 1, NBIoTPuschModType.QPSK);
            _nPuschThreeTonesCyclicShiftArray = LteCevmSetupStateFactory.CreateIntParamArray("DemodNBIoT_UL_U_Pusch_ThreeTones_CyclicShift_Array", "NB-IoT, UL NPUSCH 3 Tones DMRS CShift", 1, 0, 2, 0, 1);
            _nPuschSixTonesCyclicShiftArray = LteCevmSetupStateFactory.CreateIntParamArray("DemodNBIoT_UL_U_Pusch_SixTones_CyclicShift_Array", "NB-IoT, UL NPUSCH 6 Tones DMRS CShift", 1, 0, 3, 0, 1);
            _nPuschAllSymbolsArray = LteCevmSetupStateFactory.CreateBoolParamArray("DemodNBIoT_UL_U_Pusch_AllSymbols_Array", "NB-IoT, UL NPUSCH All Symbols", 1, true);
            _nPuschGroupHoppingEnabledArray = LteCevmSetupStateFactory.CreateBoolParamArray("DemodNBIoT_UL_U_Pusch_GroupHopping_Enabled_Array", "NB-IoT, UL NPUSCH Group Hopping", 1, false);
            _nPuschGroupAssignmentArray = LteCevmSetupStateFactory.CreateIntParamArray("DemodNBIoT_UL_U_Pusch_GroupAssignment_Array", "NB-IoT, UL NPUSCH Group Assignment", 1, 0, 29, 0, 1);
            _nPuschAutoSyncArray = LteCevmSetupStateFactory.CreateBoolParamArray("DemodNBIoT_UL_U_Pusch_SyncSlot_Mode_Array", "NB-IoT, UL NPUSCH Sync Slot Mode", 1, true);
            _nPuschSyncSlotArray = LteCevmSetupStateFactory.CreateIntParamArray("DemodNBIoT_UL_U_Pusch_SyncSlot_Array", "NB-IoT, UL NPUSCH Sync Slot", 1, 0, 99, 0, 1);
            _nPuschBaseSeqStateArray = LteCevmSetupStateFactory.CreateBoolParamArray("DemodNBIoT_UL_U_Pusch_BaseSeq_State_Array", "NB-IoT, UL NPUSCH Base SEQ Auto", 1, true);
            _nPuschBaseSeqIndexArray = LteCevmSetupStateFactory.CreateIntParamArray("DemodNBIoT_UL_U_Pusch_BaseSeq_Index_Array", "NB-IoT, UL NPUSCH Base SEQ Index", 1, 0, 29, 1, 1);
            // Created with a default argument of 18, which the auto user's sub-carrier indication
            // field repeats.
            _nPuschSubCarrierIndFieldArray = LteCevmSetupStateFactory.CreateIntParamArray("DemodNBIoT_UL_U_Pusch_SubCarrier_IndicationField_Array", "NB-IoT, UL NPUSCH Sub-Carrier Ind. Field", 1, 0, 47, 18, 1);
            _nPuschSubCarrierOffsetArray = LteCevmSetupStateFactory.CreateIntParamArray("DemodNBIoT_UL_U_Pusch_SubCarrier_Offset_Array", "NB-IoT, UL NPUSCH Sub-Carrier Offset In RB", 1, 0, 47, 0, 1);

            //PUSCH Slots List
            _nUlUserCount = LteCevmSetupStateFactory.CreateIntParam("DemodNBIoT_UL_Count", "NB-IoT, UL User Count", 0, 50, 0, 1);
            _nUlUserIndex = LteCevmSetupStateFactory.CreateEnumParam<UserChannelIndex>("DemodNBIoT_UL_Index", "NB-IoT, UL User Index", UserChannelIndex.User01);
            _nPuschSlotIndexArray = LteCevmSetupStateFactory.CreateEnumParamArray<SlotIndex>("DemodNBIoT_UL_U_PUSCH_Index_Array", "NB-IoT, UL NPUSCH Slot Index", 1, SlotIndex.Alloc01);
            _nPuschSlotCountArray = LteCevmSetupStateFactory.CreateIntParamArray("DemodNBIoT_UL_U_Pusch_SlotCount_Array", "NB-IoT, UL NPUSCH Slot Count", 1, 0, 20, 0, 1);
            // A separate zero-filled 20-int array, so the UL slot start lists start from their own
            // list value rather than the DL one.
            ListValue tmpSlotListValue = new ListValue((Array)new int[20]);
            // Reuses tmpSlotElement from the DL section as its element template, with a length
            // argument of 1 like the other UL per-user arrays.
            _nPuschSlotSlotStartArray = LteCevmSetupStateFactory.CreateListParameterArray("DemodNBIoT_UL_U_Slot_PUSCH_SlotStart_Array", "NB-IoT, UL NPUSCH Alloc Start Slot", 1, tmpSlotElement, tmpSlotListValue);

            //Auto UL User
            _nAutoPuschInclude = LteCevmSetupStateFactory.CreateEnumParam("DemodNBIoT_UL_U1_PUSCH_Include", "NB-IoT, UL Auto Include NPUSCH", LteInclude.Include);
            _nAutoPuschDmrsInclude = LteCevmSetupStateFactory.CreateEnumParam("DemodNBIoT_UL_U1_PUSCHDmrs_Include", "NB-IoT, UL Auto Include NPUSCH DMRS", LteInclude.Include);
            _nAutoPuschActive = LteCevmSetupStateFactory.CreateBooleanParam("DemodNBIoT_UL_U1_PUSCH_Active", "NB-IoT, UL Auto NPUSCH Active", true);
            _nAutoUlRuTone = LteCevmSetupStateFactory.CreateEnumParam<NBIoTRUTonesType>("DemodNBIoT_Auto_UL_U1_RUTones_Type", "NB-IoT, UL Auto, Number of Tones in RU", NBIoTRUTonesType.T12);
            _nAutoUlSubCarrierSpacing = LteCevmSetupStateFactory.CreateEnumParam<NBIoTSubCarrierSpacingMode>("DemodNBIoT_Auto_UL_U1_SubCar_Spacing", "NB-IoT, UL Auto, Sub-Carrier Spacing", NBIoTSubCarrierSpacingMode.S15K);
            _nAutoUlCellId = LteCevmSetupStateFactory.CreateIntParam("DemodNBIoT_Auto_UL_U1_CellID", "NB-IoT,UL Auto, Cell ID", 0, 503, 1, 1);
            _nAutoUlUserRnti = LteCevmSetupStateFactory.CreateIntParam("DemodNBIoT_Auto_UL_U1_RNTI", "NB-IoT, UL Auto, User RNTI", 0, 65535, 1, 1);
            _nAutoPuschFormat = LteCevmSetupStateFactory.CreateEnumParam<NBIoTPuschFormat>("DemodNBIoT_Auto_UL_U1_Pusch_Format", "NB-IoT, UL Auto NPUSCH Format ", NBIoTPuschFormat.Fmt1);
            _nAutoPuschT1ModType = LteCevmSetupStateFactory.CreateEnumParam<NBIoTPuschModType>("DemodNBIoT_Auto_UL_U1_Pusch_T1_ModType", "NB-IoT, UL Auto Single Tone NPUSCH Mod Type", NBIoTPuschModType.QPSK);
            _nAutoPuschThreeTonesCyclicShift = LteCevmSetupStateFactory.CreateIntParam("DemodNBIoT_Auto_UL_U1_Pusch_ThreeTones_CyclicShift ", "NB-IoT, UL Auto NPUSCH 3 Tones DMRS CShift", 0, 2, 0, 1);
            _nAutoPuschSixTonesCyclicShift = LteCevmSetupStateFactory.CreateIntParam("DemodNBIoT_Auto_UL_U1__Pusch_SixTones_CyclicShift ", "NB-IoT, UL Auto NPUSCH 6 Tones DMRS CShift", 0, 3, 0, 1);
            _nAutoPuschAllSymbols = LteCevmSetupStateFactory.CreateBooleanParam("DemodNBIoT_Auto_UL_U1_Pusch_AllSymbols", "NB-IoT, UL Auto NPUSCH All Symbols", true);
            _nAutoPuschGroupHoppingEnabled = LteCevmSetupStateFactory.CreateBooleanParam("DemodNBIoT_Auto_UL_U1_Pusch_GroupHopping_Enabled", "NB-IoT, UL Auto NPUSCH Group Hopping", false);
            _nAutoPuschGroupAssignment = LteCevmSetupStateFactory.CreateIntParam("DemodNBIoT_Auto_UL_U1_Pusch_GroupAssignment", "NB-IoT, UL Auto NPUSCH Group Assignment", 0, 29, 0, 1);
            _nAutoPuschAutoSync = LteCevmSetupStateFactory.CreateBooleanParam("DemodNBIoT_Auto_UL_U1_Pusch_SyncSlot_Mode", "NB-IoT, UL Auto NPUSCH Sync Slot Mode", true);
            _nAutoPuschSyncSlot = LteCevmSetupStateFactory.CreateIntParam("DemodNBIoT_Auto_UL_U1_PuschSyncSlot", "NB-IoT, UL Auto NPUSCH Sync Slot", 0, 99, 0, 1);
            _nAutoPuschBaseSeqState = LteCevmSetupStateFactory.CreateBooleanParam("DemodNBIoT_Auto_UL_U1_Pusch_BaseSeq_State", "NB-IoT, UL Auto NPUSCH Base SEQ Auto", true);
            _nAutoPuschBaseSeqIndex = LteCevmSetupStateFactory.CreateIntParam("DemodNBIoT_Auto_UL_U1_Pusch_BaseSeq_Index", "NB-IoT, UL Auto NPUSCH Base SEQ Index", 0, 29, 1, 1);
            _nAutoPuschSubCarrierIndField = LteCevmSetupStateFactory.CreateIntParam("DemodNBIoT_Auto_UL_U1_Pusch_SubCarrier_IndicationField", "NB-IoT, UL Auto NPUSCH Sub-carrier Ind. Field", 0, 47, 18, 1);
            _nAutoPuschSubCarrierOffset = LteCevmSetupStateFactory.CreateIntParam("DemodNBIoT_Auto_UL_U1_Pusch_SubCarrier_Offset", "NB-IoT, UL Auto NPUSCH Sub-carrier Offset in RB", 0, 47, 0, 1);

            // RU count and repetition follow the same pairing, with a 1-element array and a scalar
            // auto parameter. Both the array and the auto parameter default to C1 and R1
            // respectively.
            _nPuschRUCountArray = LteCevmSetupStateFactory.CreateEnumParamArray<NBIoTPuschRUCount>("DemodNBIoT_UL_U_PUSCH_RU_Count_Array", "NB-IoT, UL NPUSCH RU Count", 1, NBIoTPuschRUCount.C1);
            _nPuschRepetitionArray = LteCevmSetupStateFactory.CreateEnumParamArray<NBIoTUlRepetition>("DemodNBIoT_UL_U_PUSCH_Repetition_Array", "NB-IoT,UL PUSCH Repetitions", 1, NBIoTUlRepetition.R1);
            _nAutoPuschRUCount = LteCevmSetupStateFactory.CreateEnumParam<NBIoTPuschRUCount>("DemodNBIoT_UL_U1_PUSCH_RU_Count", "NB-IoT, UL Auto NPUSCH RU Count", NBIoTPuschRUCount.C1);
            _nAutoPuschRepetition = LteCevmSetupStateFactory.CreateEnumParam<NBIoTUlRepetition>("DemodNBIoT_UL_U1_PUSCH_Repetition", "NB-IoT, UL Auto NPUSCH Repetitions", NBIoTUlRepetition.R1);
            // The DL sync type defaults to NPSS and the UL sync type defaults to NRS.
            // ConfigureParamsDefaultValues disables other members and relies on these defaults not
            // being among them.
            _nDlSyncType = LteCevmSetupStateFactory.CreateEnumParam<NBIoTSyncType>("DemodNBIoT_DL_Sync_Type", "NBIoT DL Sync Type", NBIoTSyncType.NPSS);
            _nUlSyncType = LteCevmSetupStateFactory.CreateEnumParam<NBIoTSyncType>("DemodNBIoT_UL_Sync_Type", "NBIoT UL Sync Type", NBIoTSyncType.NRS);

            // NPRACH
            _nPrachActive = LteCevmSetupStateFactory.CreateBooleanParam("DemodNBIoT_PRACH_Active", "NBIoT NPRACH Active", false);
            _nPrachInclude = LteCevmSetupStateFactory.CreateEnumParam("DemodNBIoT_PRACH_Include", "NBIoT NPRACH Include", LteInclude.Exclude);
            _nPrachPreambleFormat = LteCevmSetupStateFactory.CreateEnumParam<NBIoTPrachPreambleFormat>("DemodNBIoT_PRACH_Preamble_Format", "NBIoT NPRACH Preamble Format", NBIoTPrachPreambleFormat.Fmt0);
            _nPrachNumSubcarriers = LteCevmSetupStateFactory.CreateEnumParam<NBIoTPrachNumSubcarriers>("DemodNBIoT_PRACH_Number_Subcarriers", "NBIoT NPRACH Number of Subcarriers", NBIoTPrachNumSubcarriers.C12);
            _nPrachSubcarrierOffset = LteCevmSetupStateFactory.CreateEnumParam<NBIoTPrachSubCarrierOffset>("DemodNBIoT_PRACH_Subcarrier_Offset", "NBIoT NPRACH Subcarrier Offset", NBIoTPrachSubCarrierOffset.S0);
            _nPrachNumReps = LteCevmSetupStateFactory.CreateEnumParam<NBIoTUlRepetition>("DemodNBIoT_PRACH_Number_Repetitions", "NBIoT,NPRACH Number of Repetitions", NBIoTUlRepetition.R8);
        }

        /// <summary>
        /// Registers a SCPI command path for parameters by joining fixed suffixes onto four
        /// prefixes built from scpiRoot. Called only when the constructor's setScpi flag is true,
        /// after every field exists.
        /// </summary>
        void SetScpi(string scpiRoot)
        {
            // The leading [:SENSe] is an optional node in SCPI syntax. For example, with scpiRoot
            // "R", dlons becomes "[:SENSe]:R:DLINk:PROFile", and the NPSS include binding becomes
            // "[:SENSe]:R:DLINk:PROFile:PSS".
            String sensScpi = "[:SENSe]:" + scpiRoot;
            String dlons = sensScpi + ":DLINk:PROFile";
            String ulons = sensScpi + ":ULINk:PROFile";
            // The per-user uplink prefix ends in USER<1>, matching the 1-element length of the
            // uplink per-user arrays. Automatic-user commands use ulons plus ":AUTO" instead.
            String uOns = sensScpi + ":ULINk:PROFile:USER<1>";

            //Boundary
            SetScpiCommand(_nAnalysisBoundary, sensScpi + ":TIME:ASBoundary");

            // DL
            SetScpiCommand(_nExcludeLteREsState, sensScpi + ":DLINk:EXCLude:LTE:RES[:STATe]");
            SetScpiCommand(_nHalfSubCarrierShiftState, sensScpi + ":DLINk:SUBCarrier:SHIFt[:STATe]");
            // SUBFrame<0,19> spans the 20 entries of the per-subframe channel type array. Like the
            // other array bindings, it passes an extra false argument that scalar bindings omit.
            SetScpiCommand(_nChanTypePerSubframeArray, dlons + ":SUBFrame<0,19>:CHANnel:TYPE", false);
            SetScpiCommand(_nPSSInclude, dlons + ":PSS");
            SetScpiCommand(_nSSSInclude, dlons + ":SSS");
            SetScpiCommand(_nPBCHInclude, dlons + ":PBCH");
            SetScpiCommand(_nRSInclude, dlons + ":RS");
            SetScpiCommand(_nPDCCHInclude, dlons + ":PDCCh");
            // USER<50> lines up with the 50-element downlink per-user arrays created in
            // DefineDataObjects.
            SetScpiCommand(_nDlUserIncludeArray, dlons + ":USER<50>:PDSCh", false);
            SetScpiCommand(_nDlUserRNTIArray, dlons + ":USER<50>:RNTI", false);
            // Count parameters are bound with additional boolean arguments that the other bindings
            // do not pass. The allocation count array below adds a third such argument.
            SetScpiCommand(_nDlUserCount, dlons + ":COUNt", false, true);
            SetScpiCommand(_nDlAllocCountArray, dlons + ":USER<50>:PDSCh:COUNt", false, true, false);
            SetScpiCommand(_nAutoQPSKRNTI, dlons + ":QPSK:RNTI");

            // UL
            SetScpiCommand(_nUlUserCellIdArray, uOns + ":CID", false);
            SetScpiCommand(_nUlUserRntiArray, uOns + ":RNTI", false);
            SetScpiCommand(_nPuschActiveArray, uOns + ":PUSCh:ACTive", false);
            SetScpiCommand(_nPuschIncludeArray, uOns + ":PUSCh", false);
            SetScpiCommand(_nPuschDmrsIncludeArray, uOns + ":PUSCh:DMRS", false);
            SetScpiCommand(_nPuschRuToneArray, uOns + ":RU:TONE", false);
            SetScpiCommand(_nUlSubCarrierSpacing, uOns + ":SUBCarrier:SPACing", false);
            SetScpiCommand(_nPuschFormatArray, uOns + ":PUSCh:FORMat", false);
            SetScpiCommand(_nPuschT1ModTypeArray, uOns + ":PUSCh:T1:MODulation:TYPE", false);
            SetScpiCommand(_nPuschAllSymbolsArray, uOns + ":PUSCh:SYMBols[:STATe]", false);
            SetScpiCommand(_nPuschThreeTonesCyclicShiftArray, uOns + ":PUSCh:DMRS:T3:CSHift", false);
            SetScpiCommand(_nPuschSixTonesCyclicShiftArray, uOns + ":PUSCh:DMRS:T6:CSHift", false);
            SetScpiCommand(_nPuschGroupAssignmentArray, uOns + ":PUSCh:GHOPping:ASSignment", false);
            SetScpiCommand(_nPuschGroupHoppingEnabledArray, uOns + ":PUSCh:GHOPping[:STATe]", false);
            // The NPUSCH slot count uses the same three trailing boolean arguments as the downlink
            // allocation count array.
            SetScpiCommand(_nPuschSlotCountArray, uOns + ":PUSCh:COUNt", false, true, false);
            SetScpiCommand(_nPuschBaseSeqStateArray, uOns + ":PUSCh:BSEQuence:AUTO", false);
            SetScpiCommand(_nPuschBaseSeqIndexArray, uOns + ":PUSCh:BSEQuence:INDex", false);
            SetScpiCommand(_nPuschSubCarrierIndFieldArray, uOns + ":PUSCh:SUBCarrier:INUMber", false);
            SetScpiCommand(_nPuschSubCarrierOffsetArray, uOns + ":PUSCh:SUBCarrier:OFFSet", false);

            // Automatic uplink user settings go under ulons with an ":AUTO" node. Each mirrors the
            // path tail of its per-user counterpart; for example, ":PUSCh:FORMat" appears in both
            // forms.
            SetScpiCommand(_nAutoUlCellId, ulons + ":AUTO:CID");
            SetScpiCommand(_nAutoUlUserRnti, ulons + ":AUTO:RNTI");
            SetScpiCommand(_nAutoPuschActive, ulons + ":AUTO:PUSCh:ACTive");
            SetScpiCommand(_nAutoPuschInclude, ulons + ":AUTO:PUSCh");
            SetScpiCommand(_nAutoPuschDmrsInclude, ulons + ":AUTO:PUSCh:DMRS");
            SetScpiCommand(_nAutoUlRuTone, ulons + ":AUTO:RU:TONE");
            SetScpiCommand(_nAutoUlSubCarrierSpacing, ulons + ":AUTO:SUBCarrier:SPACing");
            SetScpiCommand(_nAutoPuschFormat, ulons + ":AUTO:PUSCh:FORMat");
            SetScpiCommand(_nAutoPuschT1ModType, ulons + ":AUTO:PUSCh:T1:MODulation:TYPE");
            SetScpiCommand(_nAutoPuschAllSymbols, ulons + ":AUTO:PUSCh:SYMBols[:STATe]");
            SetScpiCommand(_nAutoPuschThreeTonesCyclicShift, ulons + ":AUTO:PUSCh:DMRS:T3:CSHift");
            SetScpiCommand(_nAutoPuschSixTonesCyclicShift, ulons + ":AUTO:PUSCh:DMRS:T6:CSHift");
            SetScpiCommand(_nAutoPuschGroupAssignment, ulons + ":AUTO:PUSCh:GHOPping:ASSignment");
            SetScpiCommand(_nAutoPuschGroupHoppingEnabled, ulons + ":AUTO:PUSCh:GHOPping[:STATe]");
            SetScpiCommand(_nAutoPuschBaseSeqState, ulons + ":AUTO:PUSCh:BSEQuence:AUTO");
            SetScpiCommand(_nAutoPuschBaseSeqIndex, ulons + ":AUTO:PUSCh:BSEQuence:INDex");
            SetScpiCommand(_nAutoPuschSubCarrierIndField, ulons + ":AUTO:PUSCh:SUBCarrier:INUMber");
            SetScpiCommand(_nAutoPuschSubCarrierOffset, ulons + ":AUTO:PUSCh:SUBCarrier:OFFSet");
            // RU count and repetition bind the per-user array under uOns and the auto value under
            // ulons:AUTO, keeping the same path tail for each pair.
            SetScpiCommand(_nPuschRUCountArray, uOns + ":PUSCh:RU:COUNt", false);
            SetScpiCommand(_nAutoPuschRUCount, ulons + ":AUTO:PUSCh:RU:COUNt");
            SetScpiCommand(_nPuschRepetitionArray, uOns + ":PUSCh:REPetition", false);
            SetScpiCommand(_nAutoPuschRepetition, ulons + ":AUTO:PUSCh:REPetition");

            // NRS
            SetScpiCommand(_nNumNrsPorts, sensScpi + ":DLINk:SYNC:ANTenna:NUMBer");
            SetScpiCommand(_nAntennaPort, sensScpi + ":DLINk:SYNC:ANTenna:PORT");
            SetScpiCommand(_nAntennaPortAuto, sensScpi + ":DLINk:SYNC:ANTenna:PORT:AUTO");
            SetScpiCommand(_nSyncSigAntennaPort, sensScpi + ":DLINk:SYNC:SS:ANTenna:PORT");
            SetScpiCommand(_nAntDetectThreshold, sensScpi + ":DLINk:SYNC:ANTenna:DETect:THReshold");
            SetScpiCommand(_nInBandRefCC, sensScpi + ":DLINk:INBand:REFerence");
            SetScpiCommand(_nInBandRBOffset, sensScpi + ":DLINk:INBand:RB:OFFSet");
            SetScpiCommand(_nInBandControlRegionSize, sensScpi + ":DLINk:INBand:EUTRa:CRSize");
            SetScpiCommand(_nCarrierFreqOffsetAutoCalc, sensScpi + ":DLINk:INBand:FOFFset:CALCulate[:STATe]");
            SetScpiCommand(_nNarrowerFilterStopBand, sensScpi + ":DLINk:MCFilter:NSBand[:STATe]");

            // NPRACH
            SetScpiCommand(_nPrachActive, ulons + ":PRACh:ACTive");
            SetScpiCommand(_nPrachInclude, ulons + ":PRACh");
            SetScpiCommand(_nPrachPreambleFormat, ulons + ":PRACh:PFORmat");
            SetScpiCommand(_nPrachNumSubcarriers, ulons + ":PRACh:SUBCarrier:COUNt");
            SetScpiCommand(_nPrachSubcarrierOffset, ulons + ":PRACh:SUBCarrier:OFFSet");
            SetScpiCommand(_nPrachNumReps, ulons + ":PRACh:REPetition");

            // Sync Signal Selection
            SetScpiCommand(_nDlSyncType, sensScpi + ":DLINk:SYNC:TYPE");
            SetScpiCommand(_nUlSyncType, sensScpi + ":ULINk:SYNC:TYPE");
        }
        #endregion

    }
}
