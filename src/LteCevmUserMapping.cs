/*
 * Adds, deletes and clears the user, allocation and slot tables that a demodulation setup keeps in
 * a shared parameter dictionary, for LTE downlink and uplink, NB-IoT and MPDCCH channels. Each
 * table is a count parameter plus parallel parameter arrays indexed by user or channel. Adding
 * raises a count after a cap check. Deleting lowers the count, shifts every parallel array left
 * over the removed entry and presets or defaults the freed last entry. Uplink slot adds keep the
 * slot-start list ascending by building a permutation and applying it to each companion list, and
 * PUCCH slots are handled as even/odd pairs whose second resource block is mirrored against the
 * bandwidth. Rejected requests throw an instrument exception, and every check runs ahead of the
 * writes, so a rejected call leaves the dictionary as it was.
 */
using System;
using System.Collections.Generic;

using BriroDor.Measurements.Lte;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// All table state is read from and written back to DataDictionary on each call. The fields
    /// only hold the carrier index, the variant flag and fixed lists of parameter names, so an
    /// instance carries no copy of any count or array between calls.
    /// </summary>
    public class LteCevmUserMapping
    {
        /// <summary>
        /// Passed as the single argument to the copy action's callback in CopyAutoToManual. It
        /// stays 0 when the instance is built with the constructor that takes only the dictionary
        /// and flag.
        /// </summary>
        private int m_carrierIndex;
        /// <summary>
        /// Selects which format enum value fills freed entries of the PUCCH format list when pairs
        /// are deleted. The carrier-index constructor always sets it true; the other constructor
        /// defaults it to false.
        /// </summary>
        private bool m_isAdv;

        /// <summary>
        /// Each value is mapped by PostErrorMessage(ErrorType) to a SCPI status number and a fixed
        /// message text before being thrown.
        /// </summary>
        private enum ErrorType
        {
            UserNotDefined,
            MaxUsersDefined,
            AllocNotDefined,
            MaxAllocsDefined,
            SlotNotDefined,
            MaxSlotsDefined,
            SlotInUse,
            MpdcchNotDefined,
            MaxMpdcchDefined,
        }

        /// <summary>
        /// Every per-user downlink array that must move when a user is deleted. It includes the
        /// per-user allocation count array and the per-user allocation lists, so a user's
        /// allocations travel with it to its new index. Each name is shifted on its own, so the
        /// order of this list does not matter, but a per-user array left out of it would keep the
        /// deleted user's values at the old positions.
        /// </summary>
        private List<string> m_DlUserDeletionNames;
        /// <summary>
        /// Uplink counterpart of the downlink list, covering the include flags, per-channel
        /// settings, the PUSCH and PUCCH count arrays and every slot list, so a deleted uplink
        /// user's slot mapping moves with the user.
        /// </summary>
        private List<string> m_UlUserDeletionNames;
        /// <summary>
        /// Per-channel arrays for MPDCCH channels, shifted together by DeleteMpdcchArray. Unlike
        /// the user arrays they are addressed with a zero-based channel index.
        /// </summary>
        private List<string> _mpdcchParamList;

        /// <summary>
        /// The only store this class works on; the private setter fixes it once the constructor has
        /// run.
        /// </summary>
        public IDataDictionary DataDictionary { get; private set; }
        /// <summary>
        /// Chains to the other constructor with the flag set to true before storing the carrier
        /// index, so a carrier-specific instance always uses the advanced PUCCH format default.
        /// </summary>
        public LteCevmUserMapping(IDataDictionary dataDictionary, int carrierIndex)
            : this(dataDictionary, true)
        {
            m_carrierIndex = carrierIndex;
        }
        /// <summary>
        /// Builds the three name lists once per instance. When called directly the carrier index
        /// keeps its default of 0 and the flag defaults to false.
        /// </summary>
        public LteCevmUserMapping(IDataDictionary dataDictionary, bool isAdv = false)
        {
            m_isAdv = isAdv;
            DataDictionary = dataDictionary;
            m_DlUserDeletionNames = new List<string>();
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_Include_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_Count_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_Alloc_RbStart_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_Alloc_RbEnd_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_Alloc_SlotStart_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_Alloc_SlotEnd_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_CW0_Enabled_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_CW1_Enabled_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_ModType_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_ModTypeCpl_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_Alloc_ModType_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_CW1_ModType_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_CW1_ModTypeCpl_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_Alloc_CW1_ModType_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_Boost_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_BoostCpl_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_Alloc_Boost_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_CW1_Boost_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_CW1_BoostCpl_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_Alloc_PerAntennaEPRE_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_PerAntennaEPRE_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_PerAntennaEPRECpl_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_Alloc_CW1_Boost_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_Precoding_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_NumLayers_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_NumCodewords_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_CDD_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_CodebookIdx_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_UERSInclude_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_UERSActive_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_UERSBoost_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_UERSTxPortNo_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_UERSNScId_Array");
            m_DlUserDeletionNames.Add("DemodLTE_DL_U_RNTI_Array");

            m_UlUserDeletionNames = new List<string>();
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_Include_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_IncludeDmrs_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_Include_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_IncludeDmrs_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PRACH_Include_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_SRS_Include_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_CellID_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_RNTI_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_SysFrameNo_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_GroupHop_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_SeqHop_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_Count_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_Count_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_Active_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_UseChParams_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_nDMRS1_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_nDMRS2_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_Delta_ss_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_FreqHopping_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_FreqHopOffset_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_FreqHopNsb_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_SyncSlot_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_AutoSync_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_RbStart_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_RbStartCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_RbEnd_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_RbEndCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_ModType_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_ModTypeCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_Boost_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_BoostCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_DmrsGroup_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_DmrsGroupCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_DmrsSeq_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_DmrsSeqCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_DmrsAlpha_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_DmrsAlphaCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_DmrsPower_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_DmrsPowerCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_Mirroring_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUSCH_MirroringCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUSCH_RbStart_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUSCH_RbEnd_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUSCH_SlotStart_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUSCH_ModType_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUSCH_Boost_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUSCH_DmrsGroup_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUSCH_DmrsSeq_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUSCH_DmrsAlpha_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUSCH_DmrsPower_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUSCH_Mirroring_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_Active_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_UseChParams_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_N_RB2_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_N_CS1_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_N1_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_N1Cpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_N2_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_Delta_shift_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_SyncSlot_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_AutoSync_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_RbStart_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_RbStartCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_PucchFormat_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_PucchFormatCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_Alpha_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_AlphaCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_Os_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_OsCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_Boost_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_BoostCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_DmrsGroup_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_DmrsGroupCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_DmrsPower_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PUCCH_DmrsPowerCpl_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUCCH_RbStart_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUCCH_SlotStart_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUCCH_PucchFormat_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUCCH_Alpha_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUCCH_Os_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUCCH_Boost_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUCCH_DmrsGroup_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUCCH_DmrsPower_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_Slot_PUCCH_N1_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PRACH_Active_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PRACH_FirstRB_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PRACH_ConfigIdx_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PRACH_RootSeqIdx_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PRACH_CSSet_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PRACH_CSConfig_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PRACH_PreambleID_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_PRACH_Boost_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_SRS_Active_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_SRS_SyncSlot_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_SRS_AutoSync_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_SRS_CyclicShift_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_SRS_BWConfig_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_SRS_BW_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_SRS_SubcarOffset_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_SRS_HoppingBW_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_SRS_FreqDomainPos_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_SRS_SubframeConfig_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_SRS_Boost_Array");
            m_UlUserDeletionNames.Add("DemodLTE_UL_U_SRS_ConfigIdx_Array");

            _mpdcchParamList = new List<string>();
            _mpdcchParamList.Add("MpdcchSet0NbIdx");
            _mpdcchParamList.Add("MpdcchSet1NbIdx");
            _mpdcchParamList.Add("MpdcchSet0RbIdx");
            _mpdcchParamList.Add("MpdcchSet1RbIdx");
            _mpdcchParamList.Add("MpdcchSet0PrbNum");
            _mpdcchParamList.Add("MpdcchSet1PrbNum");
            _mpdcchParamList.Add("MpdcchSet1Active");
            _mpdcchParamList.Add("MpdcchSet0ScramblingSeq");
            _mpdcchParamList.Add("MpdcchSet1ScramblingSeq");
            _mpdcchParamList.Add("MpdcchSet0TxType");
            _mpdcchParamList.Add("MpdcchSet1TxType");

        }

        #region DL User Mapping

        #region Include Commands
        /// <summary>
        /// Sets every downlink channel, modulation and per-user include flag to Include through
        /// SetDLIncludeAll.
        /// </summary>
        public void DLIncludeAll()
        {
            SetDLIncludeAll(LteInclude.Include);
        }

        /// <summary>
        /// Sets the same downlink flags to Exclude and, on this path only, also excludes the
        /// non-allocated include flag.
        /// </summary>
        public void DLExcludeAll()
        {
            SetDLIncludeAll(LteInclude.Exclude);
        }

        /// <summary>
        /// Writes one value to the downlink channel flags, the modulation flags, and the include
        /// entries of both the manual and the auto-decode user tables.
        /// </summary>
        private void SetDLIncludeAll(LteInclude setValue)
        {
            DataDictionary.SafeGet<IEnumParameter>("PSSInclude").Value = setValue;
            DataDictionary.SafeGet<IEnumParameter>("SSSInclude").Value = setValue;
            DataDictionary.SafeGet<IEnumParameter>("PBCHInclude").Value = setValue;
            DataDictionary.SafeGet<IEnumParameter>("PCFICHInclude").Value = setValue;
            DataDictionary.SafeGet<IEnumParameter>("PHICHInclude").Value = setValue;
            DataDictionary.SafeGet<IEnumParameter>("RSInclude").Value = setValue;
            DataDictionary.SafeGet<IEnumParameter>("PDCCHInclude").Value = setValue;
            DataDictionary.SafeGet<IEnumParameter>("PRSInclude").Value = setValue;
            DataDictionary.SafeGet<IEnumParameter>("MBSFNRSInclude").Value = setValue;
            DataDictionary.SafeGet<IEnumParameter>("PMCHInclude").Value = setValue;

            DataDictionary.SafeGet<IEnumParameter>("QPSKInclude").Value = setValue;
            DataDictionary.SafeGet<IEnumParameter>("QAM16Include").Value = setValue;
            DataDictionary.SafeGet<IEnumParameter>("QAM64Include").Value = setValue;
            DataDictionary.SafeGet<IEnumParameter>("QAM256Include").Value = setValue;
            DataDictionary.SafeGet<IEnumParameter>("MpdcchInclude").Value = setValue;

            // NonAllocInclude is only touched when excluding, so DLIncludeAll leaves whatever
            // value it held before.
            if (setValue == LteInclude.Exclude)
            {
                DataDictionary.SafeGet<IEnumParameter>("NonAllocInclude").Value = setValue;
            }

            // Only the first DemodLTE_DL_Count entries are written; entries beyond the current
            // count keep their old values and are not changed by a later add.
            int dlUserCount = DataDictionary.SafeGet<IIntParameter>("DemodLTE_DL_Count").Value;
            IEnumParameterArray dlIncludeArray = DataDictionary.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_Include_Array");
            for (int i = 0; i < dlUserCount; i++)
            {
                dlIncludeArray[i].Value = setValue;
            }

            // The auto-decode table has its own count, separate from the manual user count, so
            // each loop is bounded by its own table size.
            int dlAutoDecodeCount = DataDictionary.SafeGet<IIntParameter>("DemodLTE_Auto_Decode_DL_Count").Value;
            IEnumParameterArray dlAutoDecodeIncludeArray = DataDictionary.SafeGet<IEnumParameterArray>("DemodLTE_Auto_Decode_DL_U_Include_Array");
            for (int i = 0; i < dlAutoDecodeCount; i++)
            {
                dlAutoDecodeIncludeArray[i].Value = setValue;
            }
        }
        #endregion Include Commands

        #region Add Commands

        /// <summary>
        /// Adds a new user to the user mapping of the LTE Downlink results. Post an error if the 
        /// maximum user count is already reached.
        /// </summary>
        public void DLAddUser()
        {
            // Caps the downlink user table at 50. Only the count is raised; the new user's entries
            // at the former count position are whatever the arrays hold there, which the delete
            // path leaves preset.
            IIntParameter dlUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodLTE_DL_Count");
            if (dlUserCountParam.Value < 50)
            {
                dlUserCountParam.Value++;
            }
            else
            {
                PostErrorMessage(ErrorType.MaxUsersDefined);
            }
        }

        /// <summary>
        /// Notes the allocations and move them to the correct positions.
        /// </summary>
        /// <param name="userIndex">Index of the user, which is to be deleted.</param>
        public void DLDeleteUser(int userIndex)
        {
            // userIndex is one-based here and stays so: the test accepts 1 through the current
            // count. For example with three users, index 3 passes (2 < 3) and index 4 fails (3 < 3
            // is false), as does index 0.
            IIntParameter dlUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodLTE_DL_Count");
            if(userIndex >0 && userIndex-1 < dlUserCountParam.Value)
            {
                // The count is lowered first so the shift below runs up to the new count and
                // presets the entry at that position, which is the old last user.
                dlUserCountParam.Value--;

                foreach (string name in m_DlUserDeletionNames)
                {
                    ParameterArrayDeleteAction(name, userIndex, dlUserCountParam.Value);
                }
            }
            else
            {
                PostErrorMessage(ErrorType.UserNotDefined);
            }
        }

        /// <summary>
        /// Removes one user from a single parameter array: entries from the deleted position to the
        /// end move down by one and the freed last entry is preset. userIndex is one-based and
        /// userCount is the count after the decrement. Example: three users, delete user 2, so
        /// userCount is 2; the loop runs for index 1 only, copying entry 2 into entry 1, then entry
        /// 2 is preset.
        /// </summary>
        private void ParameterArrayDeleteAction(string paramName, int userIndex, int userCount)
        {
            IParameterArray iPar = DataDictionary.SafeGet<IParameterArray>(paramName);

            for (int index = userIndex - 1; index < userCount; index++)
            {
                iPar[index].Value = iPar[index + 1].Value;
            }
            // Presetting the old last entry means a later add that raises the count exposes preset
            // values rather than a copy of the user that moved down.
            iPar[userCount].Preset();

        }

        /// <summary>
        /// Clears all users from the mapping.
        /// </summary>
        public void DLClearUsers()
        {
            // Empties each user's allocation lists down to the first entry, then deletes every
            // user from the highest index.
            int userCnt = DataDictionary.SafeGet<IIntParameter>("DemodLTE_DL_Count").Value;
            IIntParameterArray userAllocArray = DataDictionary.SafeGet<IIntParameterArray>("DemodLTE_DL_U_Count_Array");

            // The inner loop stops at position 1, so a user's first allocation and a count of 1
            // remain until the user is deleted below, where the count array itself is shifted and
            // preset.
            for (int userIndex = userCnt - 1; userIndex >= 0; userIndex--)
            {
                int allocCount = userAllocArray[userIndex].Value;
                for (int allocIndex = allocCount - 1; allocIndex > 0; allocIndex--)
                {
                    // Because allocIndex equals the count after the decrement, DeleteListElement
                    // has nothing to shift and only writes the default at that position. Example:
                    // 3 allocations; allocIndex 2 sets count 2 and defaults position 2, then
                    // allocIndex 1 sets count 1 and defaults position 1.
                    userAllocArray[userIndex].Value--;
                    int count = userAllocArray[userIndex].Value;
                    DeleteListElement("DemodLTE_DL_U_Alloc_RbStart_Array", userIndex, allocIndex, count, (int)0);
                    DeleteListElement("DemodLTE_DL_U_Alloc_RbEnd_Array", userIndex, allocIndex, count, (int)0);
                    DeleteListElement("DemodLTE_DL_U_Alloc_SlotStart_Array", userIndex, allocIndex, count, (int)0);
                    DeleteListElement("DemodLTE_DL_U_Alloc_SlotEnd_Array", userIndex, allocIndex, count, (int)0);
                    DeleteListElement("DemodLTE_DL_U_Alloc_ModType_Array", userIndex, allocIndex, count, LteModFmt.QPSK);
                    DeleteListElement("DemodLTE_DL_U_Alloc_CW1_ModType_Array", userIndex, allocIndex, count, LteModFmt.QPSK);
                    DeleteListElement("DemodLTE_DL_U_Alloc_Boost_Array", userIndex, allocIndex, count, 1.0);
                    DeleteListElement("DemodLTE_DL_U_Alloc_CW1_Boost_Array", userIndex, allocIndex, count, 1.0);
                    DeleteListElement("DemodLTE_DL_U_Alloc_PerAntennaEPRE_Array", userIndex, allocIndex, count, 1.0);
                }
            }

            // Deleting from the highest index means each DLDeleteUser call deletes the current
            // last user, so its shift loop does not run and it only presets the freed entry.
            for (int userIndex = userCnt; userIndex > 0; userIndex--)
            {
                DLDeleteUser(userIndex);
            }
        }

        /// <summary>
        /// Adds a new allocation to the user mapping.
        /// This function needs further consideration in cases of a mode switch 
        /// (changing the routed alloc for a specific allocation),
        /// if one tries to define a new alloc when the MaxAlloc count is already reached,
        /// or when adding multiple allocations and a realign (separate slot setting command or internal) occurs during this command sequence.
        /// </summary>
        /// <param name="userIndex">The index user identifies a specific LTE user. Note, this index has to defined 1 based.</param>
        public void DLAddAllocation(int userIndex)
        {
            // Converts the caller's one-based user index to a zero-based array index before the
            // range test.
            userIndex--;
            IIntParameter dlUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodLTE_DL_Count");
            if (userIndex>=0 && userIndex<dlUserCountParam.Value)
            {
                IIntParameterArray allocCountArray = DataDictionary.SafeGet<IIntParameterArray>("DemodLTE_DL_U_Count_Array");
                // Allocations per downlink user are capped at 250; as with users, only the count
                // is raised and the list entries at the new position are the ones the delete path
                // filled with defaults.
                if (allocCountArray[userIndex].Value < 250)
                {
                    allocCountArray[userIndex].Value++;
                }
                else
                {
                    PostErrorMessage(ErrorType.MaxAllocsDefined);
                }
            }
            else
            {
                PostErrorMessage(ErrorType.UserNotDefined);
            }
        }

        /// <summary>
        /// Deletes an existing allocation and moves the following allocation index values.
        /// </summary>
        /// <param name="userIndex">The index user identifies a specific LTE user. Note, this index has to defined 1 based.</param>
        /// <param name="allocIndex">The index of the allocation which has to be deleted. Note, this index has to be defined 1 based.</param>
        public void DLDeleteAllocation(int userIndex, int allocIndex)
        {
            // Both indexes arrive one-based; after the decrements, user must be below the user
            // count and allocation below that user's allocation count.
            userIndex--;
            allocIndex--;
            IIntParameter dlUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodLTE_DL_Count");
            if (userIndex >= 0 && userIndex < dlUserCountParam.Value)
            {
                IIntParameterArray allocCountArray = DataDictionary.SafeGet<IIntParameterArray>("DemodLTE_DL_U_Count_Array");
                if (allocIndex >= 0 && allocIndex < allocCountArray[userIndex].Value)
                {
                    // The count is lowered before the shift, so count is the new number of
                    // allocations and serves as the shift limit. Example: 4 allocations, delete
                    // the second, so allocIndex 1 and count 3; positions 2 and 3 move to 1 and 2,
                    // and position 3 gets the default.
                    allocCountArray[userIndex].Value--;
                    int count = allocCountArray[userIndex].Value;
                    DeleteListElement("DemodLTE_DL_U_Alloc_RbStart_Array", userIndex, allocIndex, count, (int)0);
                    DeleteListElement("DemodLTE_DL_U_Alloc_RbEnd_Array", userIndex, allocIndex, count, (int)0);
                    DeleteListElement("DemodLTE_DL_U_Alloc_SlotStart_Array", userIndex, allocIndex, count, (int)0);
                    DeleteListElement("DemodLTE_DL_U_Alloc_SlotEnd_Array", userIndex, allocIndex, count, (int)0);
                    DeleteListElement("DemodLTE_DL_U_Alloc_ModType_Array", userIndex, allocIndex, count, LteModFmt.QPSK);
                    DeleteListElement("DemodLTE_DL_U_Alloc_CW1_ModType_Array", userIndex, allocIndex, count, LteModFmt.QPSK);
                    DeleteListElement("DemodLTE_DL_U_Alloc_Boost_Array", userIndex, allocIndex, count, 1.0);
                    DeleteListElement("DemodLTE_DL_U_Alloc_CW1_Boost_Array", userIndex, allocIndex, count, 1.0);
                    DeleteListElement("DemodLTE_DL_U_Alloc_PerAntennaEPRE_Array", userIndex, allocIndex, count, 1.0);
                }
                else
                {
                    // Reached for an allocation index below 1 or above the user's allocation
                    // count; the user index has already passed its test.
                    PostErrorMessage(ErrorType.AllocNotDefined);
                }
            }
            else
            {
                PostErrorMessage(ErrorType.UserNotDefined);
            }
        }

        /// <summary>
        /// Handles the list deleting/moving of the DL mapping.
        /// </summary>
        /// <param name="doName">Name of the data object.</param>
        /// <param name="userIndex">Index of the user.</param>
        /// <param name="allocIndex">Index of the alloc.</param>
        /// <param name="limit">Declare the original count of LTE DL allocations.</param>
        /// <param name="defaultVal">Newly arising list elements will be filled with this default value.</param>
        /// <see cref="DeleteListElement(string,int,int,int,object,int)"/>
        private void DeleteListElement(string doName, int userIndex, int allocIndex, int limit, object defaultVal)
        {
            // Removes a single element by delegating with a deletion width of 1.
            DeleteListElement(doName, userIndex, allocIndex, limit, defaultVal, 1);
        }

        /// <summary>
        /// Handles the list deleting/moving of the DL mapping.
        /// </summary>
        /// <param name="doName">Name of the data object.</param>
        /// <param name="userIndex">Index of the user.</param>
        /// <param name="allocIndex">Index of the alloc.</param>
        /// <param name="limit">Declare the original count of LTE DL allocations.</param>
        /// <param name="defaultVal">Newly arising list elements will be filled with this default value.</param>
        /// <param name="numOfDeletion">Specific the number of list elements, which has to be deleted.</param>
        private void DeleteListElement(string doName, int userIndex, int allocIndex, int limit, object defaultVal, int numOfDeletion)
        {
            // Shifts one user's list left by numOfDeletion starting at allocIndex and fills the
            // vacated tail with defaultVal. limit is the element count after removal, since
            // callers lower the count first. Example with width 1: list [a,b,c,d], delete position
            // 1, limit 3: positions 1..2 become c,d and position 3 becomes the default, giving
            // [a,c,d,default].
            IListParameterArray listArray = DataDictionary.SafeGet<IListParameterArray>(doName);
            // The list is copied into a working array and written back as a new ListValue in one
            // assignment at the end, so the parameter only ever holds the finished result.
            Array list = listArray[userIndex].Value.ToArray();
            for (int index = allocIndex; index < limit; index++)
            {
                list.SetValue(list.GetValue(index + numOfDeletion), index);
            }
            // With width 2, positions limit and limit + 1 are both defaulted, which is how a PUCCH
            // slot pair is cleared.
            for (int index = 0; index < numOfDeletion; index++)
            {
                list.SetValue(defaultVal, limit + index);
            }

            listArray[userIndex].Value = new ListValue(list);
        }

        /// <summary>
        /// Sorts the list elements for the "SLOT" mapping using an given reference/index array.
        /// </summary>
        /// <param name="name">Name of the data object.</param>
        /// <param name="userIndex">Index of the user.</param>
        /// <param name="refArray">The reference array, which defines the ascending order of the given indexes.</param>
        /// <param name="count">Number of list elements in data object.</param>
        private void SortListElement(string name, int userIndex, int[] refArray, int count)
        {
            // Reorders the first count elements of one user's list so that new position i holds
            // the element that was at refArray[i]. Example: refArray [0,2,1] turns [x,y,z] into
            // [x,z,y]. Elements at or past count keep their places.
            IListParameterArray listArray = DataDictionary.SafeGet<IListParameterArray>(name);
            Array list = listArray[userIndex].Value.ToArray();
            for (int index = 0; index < count; index++)
            {
                // Reads come from the parameter's current value rather than the working array, so
                // writes made earlier in this loop cannot affect later reads.
                list.SetValue(listArray[userIndex].Value[refArray[index]], index);
            }
            listArray[userIndex].Value = new ListValue(list);
        }

        /// <summary>
        /// Creates a special array, that will be used for sorting of the 'SLOT' mapping based on an actual changed SlotStart array.
        /// Next to above description, this function is valid only in the case, when a new element will be inserted,
        /// which is lower than one or more elements -- otherwise, nothing will be sorted.
        /// The indexes of the given source array has to be ordered in "ascending order".
        /// </summary>
        /// <param name="source">The source array, which indicates the actual order of indexes.</param>
        /// <param name="count">Declare the number of elements, which has to be sorted.</param>
        /// <returns>The reference array</returns>
        private int[] ProvideSortRefArray(int[] source, int count)
        {
            // Returns the positions of the first count elements of source listed in ascending
            // order of their values. Candidate values are scanned from 0 up to source.Length - 1,
            // and for each value the first position holding it is appended. If count exceeds
            // source.Length the returned array stays all zeros.
            int[] refList = new int[count];
            if (count <= source.Length)
            {
                // Example: source starts [3,7,5] and count is 3. Scanning values 0,1,2 finds
                // nothing; value 3 is at position 0, value 5 at position 2, value 7 at position 1,
                // so the result is [0,2,1]. The outer loop stops once count positions are filled.
                for (int index = 0, pos = 0; pos < count && index < source.Length; index++)
                {
                    for (int orderIndex = 0; orderIndex < count; orderIndex++)
                    {
                        if (source[orderIndex] == index)
                        {
                            // The break keeps only the first position holding a value; the
                            // callers' in-use checks are what keep each slot value from appearing
                            // twice.
                            refList[pos++] = orderIndex;
                            break;
                        }
                    }
                }
            }
            return refList;
        }

        #endregion Add Commands
        #endregion DL User Mapping

        #region UL User Mapping
        #region INCLUDE Commands
        /// <summary>
        /// Includes PUSCH data and DMRS for the uplink auto flags and every user, while
        /// SetULIncludeAll still excludes the other uplink channels.
        /// </summary>
        public void ULIncludeAll()
        {
            SetULIncludeAll(LteInclude.Include);
        }

        /// <summary>
        /// Excludes the PUSCH flags and the other uplink channels, and on this path also the
        /// non-allocated include flag.
        /// </summary>
        public void ULExcludeAll()
        {
            SetULIncludeAll(LteInclude.Exclude);
        }

        /// <summary>
        /// Only the PUSCH and PUSCH DMRS flags follow setValue. The PUCCH, PUCCH DMRS, PRACH and
        /// SRS flags are set to Exclude whichever value is passed, both in the auto flags and in
        /// each user's entries.
        /// </summary>
        public void SetULIncludeAll(LteInclude setValue)
        {
            DataDictionary.SafeGet<IEnumParameter>("PuschAutoInclude").Value = setValue;
            DataDictionary.SafeGet<IEnumParameter>("PuschDmrsAutoInclude").Value = setValue;
            // Exclude is written here regardless of setValue, so even ULIncludeAll turns these
            // channels off.
            DataDictionary.SafeGet<IEnumParameter>("PucchAutoInclude").Value = LteInclude.Exclude;
            DataDictionary.SafeGet<IEnumParameter>("PucchDmrsAutoInclude").Value = LteInclude.Exclude;
            DataDictionary.SafeGet<IEnumParameter>("PrachAutoInclude").Value = LteInclude.Exclude;
            DataDictionary.SafeGet<IEnumParameter>("SrsAutoInclude").Value = LteInclude.Exclude;

            // As on the downlink side, NonAllocInclude is only written when excluding.
            if (setValue == LteInclude.Exclude)
            {
                DataDictionary.SafeGet<IEnumParameter>("NonAllocInclude").Value = setValue;
            }

            // set array
            int ulUserCount = DataDictionary.SafeGet<IIntParameter>("DemodLTE_UL_Count").Value;

            // pusch
            IEnumParameterArray ulPuschIncludeArray = DataDictionary.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_Include_Array");
            // All six include arrays are fetched once before the loop so each user's entries are
            // set in one pass.
            IEnumParameterArray ulPuschIncludeDmrsArray = DataDictionary.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_IncludeDmrs_Array");

            // pucch
            IEnumParameterArray ulPucchIncludeArray = DataDictionary.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUCCH_Include_Array");
            // The PUCCH pair of include arrays receives Exclude for every user inside the loop.
            IEnumParameterArray ulPucchIncludeDmrsArray = DataDictionary.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUCCH_IncludeDmrs_Array");

            // prach & srs
            IEnumParameterArray ulPrachIncludeArray = DataDictionary.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PRACH_Include_Array");
            // PRACH and SRS include arrays are likewise forced to Exclude per user.
            IEnumParameterArray ulSrsIncludeArray = DataDictionary.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_SRS_Include_Array");


            // loop
            for (int i = 0; i < ulUserCount; i++)
            {
                // pusch
                ulPuschIncludeArray[i].Value = setValue;
                // Only users below DemodLTE_UL_Count are written; entries past the count keep
                // their values.
                ulPuschIncludeDmrsArray[i].Value = setValue;

                // pucch
                ulPucchIncludeArray[i].Value = LteInclude.Exclude;
                ulPucchIncludeDmrsArray[i].Value = LteInclude.Exclude;

                // prach & srs
                ulPrachIncludeArray[i].Value = LteInclude.Exclude;
                ulSrsIncludeArray[i].Value = LteInclude.Exclude;
            }
        }

        #endregion INCLUDE Commands

        #region Add Commands
        /// <summary>
        /// Caps the uplink user table at 50, raising only the count as the downlink add does.
        /// </summary>
        public void ULAddUser()
        {
            IIntParameter ulUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodLTE_UL_Count");
            if (ulUserCountParam.Value < 50)
            {
                ulUserCountParam.Value++;
            }
            else
            {
                PostErrorMessage(ErrorType.MaxUsersDefined);
            }
        }

        /// <summary>
        /// Notes the allocations and move them to the correct positions.
        /// </summary>
        /// <param name="userIndex">Index of the user.</param>
        public void ULDeleteUser(int userIndex)
        {
            // Unlike DLDeleteUser, an index at or above the count is clamped to the count, so it
            // deletes the last user instead of being rejected. Example: with 3 users, index 7
            // becomes 3 and removes user 3. Index 0 or below is still rejected, and with no users
            // every index ends up rejected.
            IIntParameter ulUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodLTE_UL_Count");
            if (userIndex >= ulUserCountParam.Value)
            {
                userIndex = ulUserCountParam.Value;
            }
            if (userIndex > 0 && userIndex - 1 < ulUserCountParam.Value)
            {
                // Lowered first so the shift runs up to the new count and the preset lands on the
                // old last entry.
                ulUserCountParam.Value--;

                foreach (string name in m_UlUserDeletionNames)
                {
                    // Same shift-and-preset step as ParameterArrayDeleteAction, written inline
                    // over every uplink per-user array, including the slot lists, so each user's
                    // slot mapping moves with it.
                    IParameterArray iPar = DataDictionary.SafeGet<IParameterArray>(name);

                    for (int index = userIndex - 1; index < ulUserCountParam.Value; index++)
                    {
                        iPar[index].Value = iPar[index + 1].Value;
                    }
                    iPar[ulUserCountParam.Value].Preset();
                }
            }
            else
            {
                PostErrorMessage(ErrorType.UserNotDefined);
            }
        }

        /// <summary>
        /// Clears all users from the user mapping.
        /// </summary>
        public void ULClearUsers()
        {
            // Clears PUSCH slots, then PUCCH slot pairs, for every user, and finally deletes the
            // users from the highest index.
            int ulUserCount = DataDictionary.SafeGet<IIntParameter>("DemodLTE_UL_Count").Value;

            IIntParameterArray userAllocPuschArray = DataDictionary.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_Count_Array");
            IIntParameterArray userAllocPucchArray = DataDictionary.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_Count_Array");

            // pusch
            for (int userIndex = ulUserCount - 1; userIndex >= 0; userIndex--)
            {
                int puschAllocCount = userAllocPuschArray[userIndex].Value;
                // Like the downlink clear, this stops at position 1, leaving the first PUSCH slot
                // and a count of 1 until ULDeleteUser shifts and presets the user's arrays.
                for (int allocIndex = puschAllocCount - 1; allocIndex > 0; allocIndex--)
                {
                    userAllocPuschArray[userIndex].Value--;
                    int count = userAllocPuschArray[userIndex].Value;
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_RbStart_Array", userIndex, allocIndex, count, (int)0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_RbEnd_Array", userIndex, allocIndex, count, (int)0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_SlotStart_Array", userIndex, allocIndex, count, (int)0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_ModType_Array", userIndex, allocIndex, count, LteModFmt.QPSK);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_Boost_Array", userIndex, allocIndex, count, 0.0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_DmrsGroup_Array", userIndex, allocIndex, count, (int)0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_DmrsSeq_Array", userIndex, allocIndex, count, (int)0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_DmrsAlpha_Array", userIndex, allocIndex, count, (int)0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_DmrsPower_Array", userIndex, allocIndex, count, 0.0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_Mirroring_Array", userIndex, allocIndex, count, LteCurrentTxNbType.Even);
                }
            }

            // pucch
            for (int userIndex = ulUserCount - 1; userIndex >= 0; userIndex--)
            {
                int pucchAllocCount = userAllocPucchArray[userIndex].Value;
                // Steps by two because PUCCH slots are stored in pairs. Example: 6 entries;
                // allocIndex 5 clears positions 4 and 5 with count 4, allocIndex 3 clears 2 and 3
                // with count 2, allocIndex 1 clears 0 and 1 with count 0. An even count is thus
                // cleared fully.
                for (int allocIndex = pucchAllocCount - 1; allocIndex > 0; allocIndex -= 2)
                {
                    userAllocPucchArray[userIndex].Value -= 2;
                    int count = userAllocPucchArray[userIndex].Value;
                    // psss was the specific indexloop therby at nb + 2 (seconds slot) the loop setesp over 2 steps
                    int index = allocIndex / 2 * 2;

                    // allocIndex is odd for an even count, and rounding it down to an even
                    // position makes the width-2 delete hit the start of the pair. After the
                    // decrement count equals that start, so nothing is shifted and both positions
                    // get defaults.
                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_RbStart_Array", userIndex, index, count, (int)0, 2);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_SlotStart_Array", userIndex, index, count, (int)0, 2);
                    // The format list takes a different enum type depending on the variant flag,
                    // and the default written into freed positions must match that type.
                    if (m_isAdv)
                    {
                        DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_PucchFormat_Array", userIndex, index, count, LteAFormatType.Type1, 2);
                    }
                    else
                    {
                        DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_PucchFormat_Array", userIndex, index, count, LteFormatType.Type1, 2);
                    }
                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_Alpha_Array", userIndex, index, count, (int)0, 2);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_Os_Array", userIndex, index, count, LteOsIndexType.Index0, 2);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_Boost_Array", userIndex, index, count, 0.0, 2);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_DmrsGroup_Array", userIndex, index, count, (int)0, 2);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_DmrsPower_Array", userIndex, index, count, 0.0, 2);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_N1_Array", userIndex, index, count, (int)0, 2);
                }
            }

            // Deleting from the last user down means each ULDeleteUser call only presets the freed
            // entry; no user is shifted.
            for (int userIndex = ulUserCount; userIndex > 0; userIndex--)
            {
                ULDeleteUser(userIndex);
            }
        }

        /// <summary>
        /// Adds a new allocation to the user mapping in LTE uplink.
        /// This function needs further handling in cases of a mode switch (changing the routed alloc for a specific allocation),
        /// if one tries to define a new alloc when the MaxAlloc count is already reached,
        /// or when adding multiple allocations and a realign (separate slot setting command or internal) occurs during this command sequence.
        /// </summary>
        /// <param name="userIndex">The index user identifies a specific LTE user. Note, this index has to defined 1 based.</param>
        /// <param name="slotIndex">The slot index of the LTE uplink PUSCH allocation.</param>
        public void ULAddPuschSlot(int userIndex, int slotIndex)
        {
            // Converts the one-based user index; slotIndex is the slot number itself, not a list
            // position.
            userIndex--;
            IIntParameter ulUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodLTE_UL_Count");
            if (userIndex >= 0 && userIndex < ulUserCountParam.Value)
            {
                // pusch alloc
                IIntParameterArray puschAllocCountArray = DataDictionary.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_Count_Array");
                int count = puschAllocCountArray[userIndex].Value;
                // A user can hold at most 20 PUSCH slots, numbered 0 to 19. A slot number outside
                // that range is reported as MaxAllocsDefined, not as an undefined slot.
                if (count < 20 && slotIndex >= 0 && slotIndex < 20)
                {
                    IListParameterArray slotListArray = DataDictionary.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_SlotStart_Array");

                    // the NB id has to be unique in a PSSS alloc
                    for(int loopIndex=0;loopIndex<count;loopIndex++)
                    {
                        // Slot numbers must be unique within a user, so an existing match rejects
                        // the add before anything is written.
                        if((int)slotListArray[userIndex].Value[loopIndex] == slotIndex)
                        {
                            PostErrorMessage(ErrorType.SlotInUse);
                            return;
                        }
                    }

                    Array temp = slotListArray[userIndex].Value.ToArray();
                    // The list is kept ascending, so its last used entry is its largest value; a
                    // new slot above it can be appended without sorting.
                    int lastValue = 0;
                    if (count > 0)
                    {
                        lastValue = (int)temp.GetValue(count - 1);
                    }
                    // first add
                    temp.SetValue(slotIndex, count++);
                    // The count is stored before the companion lists are sorted, and the new
                    // entry's companion values are whatever those lists hold at the new position.
                    puschAllocCountArray[userIndex].Value = count;
                    // Example: slots [3,7] and slotIndex 5. temp becomes [3,7,5] with count 3, and
                    // since 5 < 7 the lists are reordered.
                    if (slotIndex < lastValue)
                    {
                        // For [3,7,5] this gives [0,2,1]. Each companion list then moves its
                        // element from position 2 to position 1, so the new slot's values sit
                        // beside slot 5 once the slot list itself is sorted. The cast requires the
                        // list's backing array to be an int[].
                        int[] refList = ProvideSortRefArray((int[])temp, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUSCH_RbStart_Array", userIndex, refList, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUSCH_RbEnd_Array", userIndex, refList, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUSCH_ModType_Array", userIndex, refList, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUSCH_Boost_Array", userIndex, refList, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUSCH_DmrsGroup_Array", userIndex, refList, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUSCH_DmrsSeq_Array", userIndex, refList, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUSCH_DmrsAlpha_Array", userIndex, refList, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUSCH_DmrsPower_Array", userIndex, refList, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUSCH_Mirroring_Array", userIndex, refList, count);

                        //now sort the NB indexes array by its own
                        int[] resultArray = new int[temp.Length];
                        // The slot list is rebuilt from a copy because temp is both the source and
                        // the target of the reordering. For the example the result is [3,5,7].
                        Array.Copy(temp, resultArray, temp.Length);
                        for (int index = 0; index < count; index++)
                        {
                            temp.SetValue(resultArray[refList[index]], index);
                        }
                    }
                    // Written after the sort so the parameter only ever receives the ascending
                    // list.
                    slotListArray[userIndex].Value = new ListValue(temp);
                }
                else
                {
                    // Used for a full list and for a slot number outside 0 to 19 alike.
                    PostErrorMessage(ErrorType.MaxAllocsDefined);
                }
            }
            else
            {
                PostErrorMessage(ErrorType.UserNotDefined);
            }
        }

        /// <summary>
        /// Deletes an existing allocation and moves the following allocation index values in LTE Uplink.
        /// </summary>
        /// <param name="userIndex">The index user identifies a specific LTE user. Note, this index has to defined 1 based.</param>
        /// <param name="slotIndex">The index of the slot entry which has to be deleted.</param>
        public void ULDeletePuschSlot(int userIndex, int slotIndex)
        {
            // Here slotIndex is a zero-based position in the user's slot list, not a slot number
            // as in ULAddPuschSlot. Example: slots [3,5,7], slotIndex 1 deletes slot 5.
            userIndex--;
            IIntParameter ulUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodLTE_UL_Count");
            if (userIndex >= 0 && userIndex < ulUserCountParam.Value)
            {
                // pusch alloc
                IIntParameterArray puschAllocCountArray = DataDictionary.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_Count_Array");

                // A position past the current count is reported as MaxAllocsDefined rather than as
                // an undefined slot.
                if (slotIndex >= 0 && slotIndex < puschAllocCountArray[userIndex].Value)
                {
                    puschAllocCountArray[userIndex].Value--;
                    int count = puschAllocCountArray[userIndex].Value;
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_RbStart_Array", userIndex, slotIndex, count, (int)0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_RbEnd_Array", userIndex, slotIndex, count, (int)0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_SlotStart_Array", userIndex, slotIndex, count, (int)0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_ModType_Array", userIndex, slotIndex, count, LteModFmt.QPSK);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_Boost_Array", userIndex, slotIndex, count, 0.0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_DmrsGroup_Array", userIndex, slotIndex, count, (int)0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_DmrsSeq_Array", userIndex, slotIndex, count, (int)0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_DmrsAlpha_Array", userIndex, slotIndex, count, (int)0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_DmrsPower_Array", userIndex, slotIndex, count, 0.0);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUSCH_Mirroring_Array", userIndex, slotIndex, count, LteCurrentTxNbType.Even);
                }
                else
                {
                    PostErrorMessage(ErrorType.MaxAllocsDefined);
                }
            }
            else
            {
                PostErrorMessage(ErrorType.UserNotDefined);
            }
        }

        /// <summary>
        /// PUCCH slots are added in pairs: slotIndex is rounded down to an even number, and that
        /// slot and the next are appended, so count grows by two.
        /// </summary>
        public void ULAddPucchSlot(int userIndex, int slotIndex)
        {
            userIndex--;
            IIntParameter ulUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodLTE_UL_Count");
            if (userIndex >= 0 && userIndex < ulUserCountParam.Value)
            {
                // pucch alloc
                IIntParameterArray pucchAllocCountArray = DataDictionary.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_Count_Array");
                int count = pucchAllocCountArray[userIndex].Value;
                // The limit of below 19 lets a pair be added with at most 18 entries present, so
                // the list never exceeds 20.
                if (count < 19 && slotIndex >= 0 && slotIndex < 20)
                {
                    IListParameterArray slotListArray = DataDictionary.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_SlotStart_Array");

                    // the NB id has to be unique in a PSSS alloc
                    for (int loopIndex = 0; loopIndex < count; loopIndex++)
                    {
                        // The exact slot number is compared with every stored entry. Because pairs
                        // store both halves, asking for slot 4 or 5 when the pair 4,5 exists is
                        // rejected.
                        if ((int)slotListArray[userIndex].Value[loopIndex] == slotIndex)
                        {
                            PostErrorMessage(ErrorType.SlotInUse);
                            return;
                        }
                    }

                    Array temp = slotListArray[userIndex].Value.ToArray();
                    int lastValue = 0;
                    if (count > 0)
                    {
                        lastValue = (int)temp.GetValue(count - 1);
                    }

                    // psss was the specific indexloop therby at nb + 2 (seconds slot) the loop setesp over 2 steps
                    int index = slotIndex / 2 * 2;
                    // first add
                    temp.SetValue(index, count++);
                    // Example: slotIndex 3 rounds down to 2, so entries 2 and 3 are appended.
                    temp.SetValue(index + 1, count++);
                    // The new count, two higher, is stored before sorting and before the first
                    // resource blocks are mirrored.
                    pucchAllocCountArray[userIndex].Value = count;

                    // now sort(only necessary when it is inserted under its eqauls)
                    if (slotIndex < lastValue)
                    {
                        // Example: slots [6,7], add slot 3. temp is [6,7,2,3] with count 4, and 3
                        // < 7, so the result is [2,3,0,1] and the slot list becomes [2,3,6,7]. The
                        // test compares the unrounded slotIndex with the last value.
                        int[] refList = ProvideSortRefArray((int[])temp, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUCCH_RbStart_Array", userIndex, refList, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUCCH_PucchFormat_Array", userIndex, refList, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUCCH_Alpha_Array", userIndex, refList, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUCCH_Os_Array", userIndex, refList, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUCCH_Boost_Array", userIndex, refList, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUCCH_DmrsGroup_Array", userIndex, refList, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUCCH_DmrsPower_Array", userIndex, refList, count);
                        SortListElement("DemodLTE_UL_U_Slot_PUCCH_N1_Array", userIndex, refList, count);

                        //now sort the slot indexes array by its own
                        int[] resultArray = new int[temp.Length];
                        Array.Copy(temp, resultArray, temp.Length);
                        for (int listIndex = 0; listIndex < count; listIndex++)
                        {
                            temp.SetValue(resultArray[refList[listIndex]], listIndex);
                        }
                    }
                    slotListArray[userIndex].Value = new ListValue(temp);
                    // Runs after the slot list is stored, with the new count, so each pair's
                    // second resource block reflects the first block already at its even position.
                    ValidatePucchFirstRB(userIndex, count);
                }
                else
                {
                    PostErrorMessage(ErrorType.MaxAllocsDefined);
                }
            }
            else
            {
                PostErrorMessage(ErrorType.UserNotDefined);
            }
        }

        /// <summary>
        /// Check for the pucch first RB should be <RB_bandwidth>-1-RB Used on the opposite side.
        /// </summary>
        /// <param name="userIndex">Index of the user, where the first RB parameter the PUCCH will be located.</param>
        /// <param name="slotCount">Number of slots in the mapping</param>
        private void ValidatePucchFirstRB(int userIndex, int slotCount)
        {
            // Maps the uplink bandwidth setting to a resource block count, then for each pair sets
            // the odd entry to the block mirrored from the even entry's value.
            LteBWType rbBandwidth = DataDictionary.SafeGetValue<LteBWType>("DemodLTEBW");
            // The starting value is always replaced, because the switch has a default branch.
            int maxBandwidth = 25;
            switch (rbBandwidth)
            {
                case LteBWType.LTEBW1_4MHz:
                // Any bandwidth not listed shares the 1.4 MHz count of 6.
                default:
                    maxBandwidth = 6; break;
                case LteBWType.LTEBW3MHz: maxBandwidth = 15; break;
                case LteBWType.LTEBW5MHz: maxBandwidth = 25; break;
                case LteBWType.LTEBW10MHz: maxBandwidth = 50; break;
                case LteBWType.LTEBW15MHz: maxBandwidth = 75; break;
                case LteBWType.LTEBW20MHz: maxBandwidth = 100; break;
            }

            IListParameterArray rbStartArray = DataDictionary.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_RbStart_Array");
            Array temp = rbStartArray[userIndex].Value.ToArray();
            int value = 0;
            // Only even positions are read, since each pair starts at one; slotCount is the total
            // number of entries.
            for (int index = 0; index < slotCount; index += 2)
            {
                value = (int)rbStartArray[userIndex].Value[index];
                if (value < maxBandwidth)
                {
                    temp.SetValue(value, index);
                    // Mirrored value is count minus value minus one. Example: at 10 MHz (50
                    // blocks), a first block of 3 gives a partner of 46. An even entry of 50 or
                    // more leaves its pair unchanged.
                    temp.SetValue(maxBandwidth - value - 1, index + 1);
                }
            }
            rbStartArray[userIndex].Value = new ListValue(temp);
        }

        /// <summary>
        /// Deletes an existing allocation and moves the following allocation index values in LTE Uplink.
        /// </summary>
        /// <param name="userIndex">The index user identifies a specific LTE user. Note, this index has to defined 1 based.</param>
        /// <param name="slotIndex">The index of the slot entry which has to be deleted.</param>
        public void ULDeletePucchSlot(int userIndex, int slotIndex)
        {
            // As in the PUSCH delete, slotIndex is a zero-based list position; it is rounded down
            // so the whole pair is removed.
            userIndex--;
            IIntParameter ulUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodLTE_UL_Count");
            if (userIndex >= 0 && userIndex < ulUserCountParam.Value)
            {
                // pucch alloc
                IIntParameterArray pucchAllocCountArray = DataDictionary.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_Count_Array");

                // The position is tested against the count before it is lowered by two.
                if (slotIndex >= 0 && slotIndex < pucchAllocCountArray[userIndex].Value)
                {
                    // Example: 6 entries, slotIndex 3, so index 2 and count 4. Positions 4 and 5
                    // move to 2 and 3, and positions 4 and 5 get defaults.
                    pucchAllocCountArray[userIndex].Value -= 2;
                    int count = pucchAllocCountArray[userIndex].Value;
                    // psss was the specific indexloop therby at nb + 2 (seconds slot) the loop setesp over 2 steps
                    int index = slotIndex / 2 * 2;

                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_RbStart_Array", userIndex, index, count, (int)0, 2);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_SlotStart_Array", userIndex, index, count, (int)0, 2);
                    // The default for the freed format entries must match the enum type that this
                    // variant's format list holds.
                    if (m_isAdv)
                    {
                        DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_PucchFormat_Array", userIndex, index, count, LteAFormatType.Type1, 2);
                    }
                    else
                    {
                        DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_PucchFormat_Array", userIndex, index, count, LteFormatType.Type1, 2);
                    }
                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_Alpha_Array", userIndex, index, count, (int)0, 2);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_Os_Array", userIndex, index, count, LteOsIndexType.Index0, 2);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_Boost_Array", userIndex, index, count, 0.0, 2);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_DmrsGroup_Array", userIndex, index, count, (int)0, 2);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_DmrsPower_Array", userIndex, index, count, 0.0, 2);
                    DeleteListElement("DemodLTE_UL_U_Slot_PUCCH_N1_Array", userIndex, index, count, (int)0, 2);
                }
                else
                {
                    PostErrorMessage(ErrorType.MaxAllocsDefined);
                }
            }
            else
            {
                PostErrorMessage(ErrorType.UserNotDefined);
            }
        }

        #endregion Add Commands

        #region Other Commands

        /// <summary>
        /// Copies the auto to manual.
        /// </summary>
        public void CopyAutoToManual()
        {
            // The copy is carried out by the dictionary's immediate action, not by this class;
            // this method only forwards the carrier index.
            ImmediateAction copyAction = DataDictionary.SafeGet<ImmediateAction>("CopyAutoToManual");
            // DynamicInvoke is late-bound, so the delegate must take one argument compatible with
            // an int, and exceptions the callback raises arrive wrapped in a
            // TargetInvocationException.
            copyAction.CallbackDelegate.DynamicInvoke(m_carrierIndex);
        }

        #endregion Other Commands
        #endregion UL User Mapping

        #region Error Handling

        /// <summary>
        /// Helper function, which posts error messages based on the COMMAND_ERROR Scpi values.
        /// </summary>
        /// <param name="statusNumber">Exception Error Number</param>
        /// <param name="customMessage">Exception message</param>
        private static void PostErrorMessage(ScpiStatusNumber statusNumber, string customMessage)
        {
            // Always throws, so every caller's PostErrorMessage call ends the command and nothing
            // after it runs.
            throw new InstrumentException(statusNumber, Resources.Custom, new []{ customMessage });
        }

        /// <summary>
        /// Helper function, which identifies a specific LTE error.
        /// </summary>
        /// <param name="errorType">Identifier of the given error.</param>
        private static void PostErrorMessage(ErrorType errorType)
        {
            // Undefined-entry errors mostly map to Data_out_of_range, while cap and in-use errors
            // map to Settings_conflict.
            switch (errorType)
            {
                case ErrorType.UserNotDefined:
                    PostErrorMessage(ScpiStatusNumber.Data_out_of_range, "User not defined");
                    break;
                case ErrorType.MaxUsersDefined:
                    PostErrorMessage(ScpiStatusNumber.Settings_conflict, "Max users defined");
                    break;
                case ErrorType.AllocNotDefined:
                    PostErrorMessage(ScpiStatusNumber.Data_out_of_range, "Allocation not defined");
                    break;
                case ErrorType.MaxAllocsDefined:
                    PostErrorMessage(ScpiStatusNumber.Settings_conflict, "Max allocations defined");
                    break;
                case ErrorType.SlotNotDefined:
                    PostErrorMessage(ScpiStatusNumber.Data_out_of_range, "Slot not defined");
                    break;
                case ErrorType.MaxSlotsDefined:
                    PostErrorMessage(ScpiStatusNumber.Settings_conflict, "Max slots defined");
                    break;
                case ErrorType.SlotInUse:
                    PostErrorMessage(ScpiStatusNumber.Settings_conflict, "Slot in use");
                    break;
                case ErrorType.MaxMpdcchDefined:
                    PostErrorMessage(ScpiStatusNumber.Settings_conflict, "Max MPDCCH channels defined");
                    break;
                // Unlike the other not-defined errors, a missing MPDCCH channel is reported as
                // Settings_conflict.
                case ErrorType.MpdcchNotDefined:
                    PostErrorMessage(ScpiStatusNumber.Settings_conflict, "MPDCCH channel not defined");
                    break;
            }
        }
        #endregion Error Handling
        #region NB-IoT

        #region Add Commands

        /// <summary>
        /// The NB-IoT uplink table holds at most one user, so an add succeeds only while the count
        /// is 0.
        /// </summary>
        public void ULAddUserForNBIoT()
        {
            IIntParameter ulUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodNBIoT_UL_Count");
            if (ulUserCountParam.Value < 1)
            {
                ulUserCountParam.Value++;
            }
            else
            {
                PostErrorMessage(ErrorType.MaxUsersDefined);
            }
        }

        public void ULDeleteUserForNBIoT(int userIndex)
        {
            // The per-user arrays to shift are listed here on each call instead of in a field; any
            // per-user NB-IoT uplink array left out keeps the deleted user's values.
            List<string> rmvPros = new List<string>()
            {
            "DemodNBIoT_UL_U_Pusch_BaseSeq_Index_Array",
            "DemodNBIoT_UL_U_Pusch_DmrsInclude_Array",
            "DemodNBIoT_UL_U_Pusch_Format_Array",
            "DemodNBIoT_UL_U_Pusch_T1_ModType_Array",
            "DemodNBIoT_UL_U_Pusch_GroupAssignment_Array",
            "DemodNBIoT_UL_U_Pusch_GroupHopping_Enabled_Array",
            "DemodNBIoT_UL_U_Pusch_Include_Array",
            "DemodNBIoT_UL_U_RUTones_Type_Array",
            "DemodNBIoT_UL_U_Pusch_SixTones_CyclicShift_Array",
            "DemodNBIoT_UL_U_Pusch_SlotCount_Array",
            "DemodNBIoT_UL_U_Slot_PUSCH_SlotStart_Array",
            "DemodNBIoT_UL_U_Pusch_SubCarrier_IndicationField_Array",
            "DemodNBIoT_UL_U_Pusch_SubCarrier_Offset_Array",
            "DemodNBIoT_UL_U_Pusch_SyncSlot_Array",
            "DemodNBIoT_UL_U_Pusch_ThreeTones_CyclicShift_Array",
            "DemodNBIoT_UL_U_Pusch_SyncSlot_Mode_Array",
            "DemodNBIoT_UL_U_Pusch_AllSymbols_Array",
            "DemodNBIoT_UL_U_CellID_Array",
            "DemodNBIoT_Ul_U_Rnti_Array"
            };

            IIntParameter ulUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodNBIoT_UL_Count");
            // Same one-based test as DLDeleteUser: indexes 1 through the current count pass, and
            // nothing is clamped.
            if (userIndex > 0 && userIndex - 1 < ulUserCountParam.Value)
            {
                ulUserCountParam.Value--;

                foreach (string name in rmvPros)
                {
                    // Each array is shifted down from the deleted user and its old last entry
                    // preset, using the new count.
                    ParameterArrayDeleteAction(name, userIndex, ulUserCountParam.Value);
                }
            }
            else
            {
                PostErrorMessage(ErrorType.UserNotDefined);
            }
        }

        /// <summary>
        /// Appends a slot number to an NB-IoT user's PUSCH slot list after the same range and
        /// uniqueness checks as the LTE version.
        /// </summary>
        public void ULAddPuschSlotForNBIoT(int userIndex, int slotIndex)
        {
            userIndex--;
            IIntParameter ulUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodNBIoT_UL_Count");
            // The count array and slot list are fetched before the user index is tested.
            IIntParameterArray puschAllocCountArray = DataDictionary.SafeGet<IIntParameterArray>("DemodNBIoT_UL_U_Pusch_SlotCount_Array");
            IListParameterArray slotListArray = DataDictionary.SafeGet<IListParameterArray>("DemodNBIoT_UL_U_Slot_PUSCH_SlotStart_Array");
            if (userIndex >= 0 && userIndex < ulUserCountParam.Value)
            {
                // pusch alloc
                int count = puschAllocCountArray[userIndex].Value;
                // At most 20 slots per user, numbered 0 to 19; out-of-range slot numbers are
                // reported as MaxAllocsDefined.
                if (count < 20 && slotIndex >= 0 && slotIndex < 20)
                {
                    // the NB id has to be unique in a PSSS alloc
                    for (int loopIndex = 0; loopIndex < count; loopIndex++)
                    {
                        if ((int)slotListArray[userIndex].Value[loopIndex] == slotIndex)
                        {
                            PostErrorMessage(ErrorType.SlotInUse);
                            return;
                        }
                    }

                    Array temp = slotListArray[userIndex].Value.ToArray();
                    int lastValue = 0;
                    if (count > 0)
                    {
                        lastValue = (int)temp.GetValue(count - 1);
                    }
                    // first add
                    temp.SetValue(slotIndex, count++);
                    // The count is written before the slot list, as in the LTE path.
                    puschAllocCountArray[userIndex].Value = count;
                    // No sorting is done here, so slots stay in the order they were added.
                    slotListArray[userIndex].Value = new ListValue(temp);
                }
                else
                {
                    PostErrorMessage(ErrorType.MaxAllocsDefined);
                }
            }
            else
            {
                PostErrorMessage(ErrorType.UserNotDefined);
            }
        }

        /// <summary>
        /// slotIndex is a zero-based position in the user's slot list, and the user index is
        /// one-based.
        /// </summary>
        public void ULDeletePuschSlotForNBIoT(int userIndex, int slotIndex)
        {
            userIndex--;
            IIntParameter ulUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodNBIoT_UL_Count");
            if (userIndex >= 0 && userIndex < ulUserCountParam.Value)
            {
                // pusch alloc
                IIntParameterArray puschAllocCountArray = DataDictionary.SafeGet<IIntParameterArray>("DemodNBIoT_UL_U_Pusch_SlotCount_Array");

                // Positions past the current count are reported as MaxAllocsDefined.
                if (slotIndex >= 0 && slotIndex < puschAllocCountArray[userIndex].Value)
                {
                    puschAllocCountArray[userIndex].Value--;
                    int count = puschAllocCountArray[userIndex].Value;
                    // Only the slot start list is shifted; the default 0 fills the freed last
                    // position.
                    DeleteListElement("DemodNBIoT_UL_U_Slot_PUSCH_SlotStart_Array", userIndex, slotIndex, count, (int)0);
                }
                else
                {
                    PostErrorMessage(ErrorType.MaxAllocsDefined);
                }
            }
            else
            {
                PostErrorMessage(ErrorType.UserNotDefined);
            }
        }

        #endregion Add Commands

        #endregion NB-IoT

        #region DCI
        #region ClearChannel

        /// <summary>
        /// Adds a new user to the NB-IoT downlink user mapping.
        /// </summary>
        public void DLAddUserForNBIoT()
        {
            // Caps the NB-IoT downlink user table at 50, raising only the count.
            IIntParameter dlUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodNBIoT_DL_Count");
            if (dlUserCountParam.Value < 50)
            {
                dlUserCountParam.Value++;
            }
            else
            {
                PostErrorMessage(ErrorType.MaxUsersDefined);
            }
        }

        /// <summary>
        /// Notes the allocations and move them to the correct positions.
        /// </summary>
        /// <param name="userIndex">Index of the user, which is to be deleted.</param>
        public void DLDeleteUserForNBIoT(int userIndex)
        {
            // One-based user index, accepted from 1 through the current count.
            IIntParameter dlUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodNBIoT_DL_Count");
            if (userIndex > 0 && userIndex - 1 < dlUserCountParam.Value)
            {
                dlUserCountParam.Value--;

                // Four per-user arrays are shifted, including the allocation count and allocation
                // list arrays, so a user's allocations move with it.
                ParameterArrayDeleteAction("DemodNBIoT_DL_U_Include_Array", userIndex, dlUserCountParam.Value);
                ParameterArrayDeleteAction("DemodNBIoT_DL_U_RNTI_Array", userIndex, dlUserCountParam.Value);
                ParameterArrayDeleteAction("DemodNBIoT_DL_U_Count_Array", userIndex, dlUserCountParam.Value);
                ParameterArrayDeleteAction("DemodNBIoT_DL_U_Alloc_Subframe_Array", userIndex, dlUserCountParam.Value);
            }
            else
            {
                PostErrorMessage(ErrorType.UserNotDefined);
            }
        }



        /// <summary>
        /// Adds a new allocation to the user mapping.
        /// This function needs further consideration in cases of a mode switch 
        /// (changing the routed alloc for a specific allocation),
        /// if one tries to define a new alloc when the MaxAlloc count is already reached,
        /// or when adding multiple allocations and a realign (separate slot setting command or internal) occurs during this command sequence.
        /// </summary>
        /// <param name="userIndex">The index user identifies a specific LTE user. Note, this index has to defined 1 based.</param>
        public void DLAddAllocationForNBIoT(int userIndex)
        {
            // Converts the one-based user index before the range test.
            userIndex--;
            IIntParameter dlUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodNBIoT_DL_Count");
            if (userIndex >= 0 && userIndex < dlUserCountParam.Value)
            {
                IIntParameterArray allocCountArray = DataDictionary.SafeGet<IIntParameterArray>("DemodNBIoT_DL_U_Count_Array");
                // Allocations per NB-IoT downlink user are capped at 20.
                if (allocCountArray[userIndex].Value < 20)
                {
                    allocCountArray[userIndex].Value++;
                }
                else
                {
                    PostErrorMessage(ErrorType.MaxAllocsDefined);
                }
            }
            else
            {
                PostErrorMessage(ErrorType.UserNotDefined);
            }
        }

        /// <summary>
        /// Deletes an existing allocation and moves the following allocation index values.
        /// </summary>
        /// <param name="userIndex">The index user identifies a specific LTE user. Note, this index has to defined 1 based.</param>
        /// <param name="allocIndex">The index of the allocation which has to be deleted. Note, this index has to be defined 1 based.</param>
        public void DLDeleteAllocationForNBIoT(int userIndex, int allocIndex)
        {
            // Both indexes arrive one-based and are converted before the range tests.
            userIndex--;
            allocIndex--;
            IIntParameter dlUserCountParam = DataDictionary.SafeGet<IIntParameter>("DemodNBIoT_DL_Count");
            if (userIndex >= 0 && userIndex < dlUserCountParam.Value)
            {
                IIntParameterArray allocCountArray = DataDictionary.SafeGet<IIntParameterArray>("DemodNBIoT_DL_U_Count_Array");
                if (allocIndex >= 0 && allocIndex < allocCountArray[userIndex].Value)
                {
                    allocCountArray[userIndex].Value--;
                    int count = allocCountArray[userIndex].Value;
                    // The subframe list is the only allocation list shifted, with its freed last
                    // position set to 0.
                    DeleteListElement("DemodNBIoT_DL_U_Alloc_Subframe_Array", userIndex, allocIndex, count, (int)0);
                }
                else
                {
                    PostErrorMessage(ErrorType.AllocNotDefined);
                }
            }
            else
            {
                PostErrorMessage(ErrorType.UserNotDefined);
            }
        }
        #endregion

        #region MPDCCH

        /// <summary>
        /// MPDCCH channels are capped at 12; only the count is raised.
        /// </summary>
        public void AddMpdcch()
        {
            IIntParameter mpdcchChanCountParam = DataDictionary.SafeGet<IIntParameter>("MpdcchCount");
            if (mpdcchChanCountParam.Value < 12)
            {
                mpdcchChanCountParam.Value++;
            }
            else
            {
                PostErrorMessage(ErrorType.MaxMpdcchDefined);
            }
        }

        /// <summary>
        /// chanIdx is zero-based, unlike the user indexes elsewhere in this class: 0 through count
        /// - 1 are accepted.
        /// </summary>
        public void DeleteMpdcch(int chanIdx)
        {
            IIntParameter mpdcchChanCountParam = DataDictionary.SafeGet<IIntParameter>("MpdcchCount");
            if (chanIdx >= 0 && chanIdx < mpdcchChanCountParam.Value)
            {
                mpdcchChanCountParam.Value--;
                DeleteMpdcchArray(chanIdx, mpdcchChanCountParam.Value);
            }
            else
            {
                PostErrorMessage(ErrorType.MpdcchNotDefined);
            }
        }

        /// <summary>
        /// Shifts each MPDCCH array down from the given zero-based channel and presets the entry at
        /// the new count, the old last channel. Example: 3 channels, delete channel 0, so userCount
        /// is 2; entries 1 and 2 move to 0 and 1, and entry 2 is preset.
        /// </summary>
        private void DeleteMpdcchArray(int userIndex, int userCount)
        {
            foreach (string paramPiece in _mpdcchParamList)
            {
                IParameterArray iPar = DataDictionary.SafeGet<IParameterArray>(paramPiece);
                // Starts at userIndex itself, not userIndex - 1 as in ParameterArrayDeleteAction,
                // because the channel index is already zero-based.
                for (int index = userIndex; index < userCount; index++)
                {
                    iPar[index].Value = iPar[index + 1].Value;
                }
                // Presetting the freed entry means a later AddMpdcch exposes preset values rather
                // than a copy of the channel that moved down.
                iPar[userCount].Preset();
            }
        }
        #endregion

        #endregion
    }
}
