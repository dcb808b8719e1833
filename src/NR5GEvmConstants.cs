namespace BriroDor.Measurements
{
    /// <summary>
    /// Defines constants for subframe durations.
    /// </summary>
    public class NR5GEvmConstants
    {
        /// <summary>
        /// Specifies number of users
        /// </summary>
        public const int NUMBER_OF_USERS = 50;

        /// <summary>
        /// Specifies number of user in each direction in AUTO mode
        /// </summary>
        public const int NUMBER_OF_DL_AUTO_USERS = 4;
        /// <summary>
        /// Specifies number of user in each direction in AUTO mode
        /// </summary>
        public const int NUMBER_OF_UL_AUTO_USERS = 1;

        /// <summary>
        /// Specifies number of allocations
        /// </summary>
        public const int NUMBER_OF_ALLOCATIONS = 250;

        /// <summary>
        /// Specifies number of slots
        /// </summary>
        public const int NUMBER_OF_SLOTS = 20;

        /// <summary>
        /// Specifies number of alloc subframes
        /// </summary>
        public const int NUMBER_OF_ALLOC_SUBFRAMES = NUMBER_OF_SLOTS / 2;

        /// <summary>
        /// Specifies the duration of a slot in seconds.
        /// </summary>
        public const double _SLOT_DURATION = 0.5E-3;

        /// <summary>
        /// Specifies the duration of a subframe in seconds.
        /// </summary>
        public const double _SUBFRAME_DURATION = 1.0E-3;

        /// <summary>
        /// Specifies the duration of a half frame in seconds.
        /// </summary>
        public const double _HALFFRAME_DURATION = 5.0E-3;

        /// <summary>
        /// Specifies the duration of a frame in seconds.
        /// </summary>
        public const double _FRAME_DURATION = 10.0E-3;

        /// <summary>
        /// Specifies the duration of two frames in seconds for NBIoT.
        /// </summary>
        public const double NBIoT_TWOFRAMES_DURATION = 20.0E-3;

        /// <summary>
        /// Max IF BW for NR
        /// </summary>
        public const double MAX_IFBW = 49.152E+6;

        // NBIoT related constants
        /// <summary>
        /// Number of NBIoT Ul Users
        /// </summary>
        public const int NUMBER_OF_NBIoT_UL_USERS = 1;

        /// <summary>
        /// Specifies num of NBIoT UL auto users.
        /// </summary>
        public const int NUMBER_OF_NBIoT_UL_AUTO_USERS = 1;

        /// <summary>
        /// Number of NBIoT UL Alloc
        /// </summary>
        public const int NUMBER_OF_NBIoT_UL_AUTO_ALLOC = 1;

        /// <summary>
        /// Number of NBIoT UL Channels
        /// </summary>
        public const int NUMBER_OF_NBIoT_UL_CHANNELS = 2;

        /// <summary>
        /// Number of NBIoT DL Channels
        /// </summary>
        public const int NUMBER_OF_NBIoT_DL_CHANNELS = 5;

        /// <summary>
        /// Number of NBIoT DL Subframes
        /// </summary>
        public const int NUMBER_OF_NBIoT_DL_SUBFRAMES = 20;

        /// <summary>
        /// Number of NBIoT DL Auto Users
        /// </summary>
        public const int NUMBER_OF_NBIoT_DL_AUTO_USERS = 1;

        /// <summary>
        /// Number of NBIoT DL Allocations
        /// </summary>
        public const int NUMBER_OF_NBIoT_DL_ALLOCATIONS = 20;

        /// <summary>
        /// Specifies the duration of a slot in seconds for NBIoT S3K75.
        /// </summary>
        public const double NBIOT_S3K75_SLOT_DURATION = 2.0E-3;

        /// <summary>
        /// Number of bandwidth per RB
        /// </summary>
        public const double BANDWIDTH_PER_RB = 180000;

        /// <summary>
        /// Bandwidth of half of a subcarrier -
        /// used for calculating the start/end frequencies of RBs
        /// </summary>
        public const double BANDWIDTH_HALF_SUB_CARRIER = 7500;

    }
    /// <summary>
    /// Names used in the EVM code.
    /// </summary>
    public static class NR5GEvmNameStrings
    {
        #region constants

        /// <summary>
        /// Name of the parameter set
        /// </summary>
        public const string NR5GParamSetName = "NR5GParamSetName";

        /// <summary>
        /// NR 5G Average Number
        /// </summary>
        public const string NR5GAverageNumber = "NR5G Avg/Hold Number";

        /// <summary>
        /// NR 5G Average State
        /// </summary>
        public const string NR5GAverageState = "NR5G Avg/Hold State";

        /// <summary>
        /// EVM Copy To Component Carrier.
        /// </summary>
        public const string CopyToComponentCarrier = "EvmCopyToComponentCarrier";

        /// <summary>
        /// Mirror spectrum or not.
        /// </summary>
        public const string MirrorSpectrum = "MirrorSpectrum";

        /// <summary>
        /// Fixed EQ mode
        /// </summary>
        public const string FixedEQMode = "FixedEQMode";

        /// <summary>
        /// Specifies the enable category for the SAMM Chart.
        /// </summary>
        public const string SammGeneralCategoryEnable = "NR5GEvmSammGeneralCategoryEnable";

        /// <summary>
        /// Specifies the enable category for the SAMM Chart.
        /// </summary>
        public const string SammGeneralMeasEnable = "NR5GEvmSammGeneralMeasEnable";

        /// <summary>
        /// Parameter name to store the possible result array selection value.
        /// </summary>
        public const string DlResultSelectionArray = "NR5GEvmDlResultSelectionArray";
        /// <summary>
        /// Parameter name to store the possible result array selection value.
        /// </summary>
        public const string UlResultSelectionArray = "NR5GEvmUlResultSelectionArray";

        /// <summary>
        /// Parameter name to store the progress percentage value.
        /// </summary>
        public const string ProgressPercentage = "NR5GEvmProgressPercentage";

        /// <summary>
        /// Parameter name to store the number of averages.
        /// </summary>
        public const string NumberOfAverages = "NR5GEvmNumberOfAverages";

        /// <summary>
        /// Parameter name to store the selected component carrier
        /// </summary>
        public const string EvmSelectedComponentCarrier = "SelectedComponentCarrier";

        /// <summary>
        /// Avg Type
        /// </summary>
        public const string AvgType = "NR5GEvmAvgType";

        /// <summary>
        /// Avg Enable
        /// </summary>
        public const string AvgEnable = "NR5GEvmAvgEnable";

        /// <summary>
        /// The mode: Avg or Hold
        /// </summary>
        public const string AvgMode = "NR5GEvmAvgMode";

        /// <summary>
        /// Is simulating VSA
        /// </summary>
        public const string IsSimulatingVsa = "IsSimulatingVsa";

        /// <summary>
        /// IsRangeInDbmTouched
        /// </summary>
        public const string IsRangeInDbmTouched = "IsRangeInDbmTouched";

        /// <summary>
        /// NumberOfComponentCarriersDepInfo
        /// </summary>
        public const string NumberOfComponentCarriersDepInfo = "NumberOfComponentCarriersDepInfo";

        /// <summary>
        /// CcForAllTraces
        /// </summary>
        public const string CcForAllTraces = "CcForAllTraces";

        /// <summary>
        /// EVMSPAN
        /// </summary>
        public const string EvmSpanDepInfo = "EvmSpanDepInfo";

        /// <summary>
        /// Auto range for CC
        /// </summary>
        public const string AutoRangeForCC = "Auto Range For CC";

        /// <summary>
        /// CellIdModeDepinfo
        /// </summary>
        public const string CellIdModeDepInfo = "CellIdModeDepInfo";

        /// <summary>
        /// IF Path Selection Scheme
        /// </summary>
        public const string IfPathSelectionScheme = "IfPathSelectionScheme";

        /// <summary>
        /// NR5G acquisition mode
        /// </summary>
        public const string NR5GAcquisitionMode = "NR5GAcquisitionMode";

        /// <summary>
        /// NR5G EVM aggregated bandwidth
        /// </summary>
        public const string NR5GEvmAggregatedBW = "NR5GEvmAggregatedBW";
        /// <summary>
        /// NR5G EVM aggregated bandwidth mode
        /// </summary>
        public const string NR5GEvmAggregatedBWMode = "NR5GEvmAggregatedBWMode";

        #region DL/UL Auto and User constants

        /// <summary>
        /// Description for DL auto user frame index key
        /// </summary>
        public const string DlAllocFrameIndex = "Demod_DL_U_Alloc_FrameIndex_Array";

        /// <summary>
        /// Description for DL user frame index key
        /// </summary>
        public const string DlUserFrameIndexArray = "Demod_DL_U_FrameIndex_Array";

        /// <summary>
        /// Description for DL user frame index couple key
        /// </summary>
        public const string DlUserFrameIndexCoupleArray = "Demod_DL_U_FrameIndexCpl_Array";

        /// <summary>
        /// Description for UL auto PRACH Sync Resource key
        /// </summary>
        public const string UlAutoPrachSyncResource = "Demod_Auto_UL_U1_PRACH_SyncResource";

        /// <summary>
        /// Description for UL user PRACH Sync Resource key
        /// </summary>
        public const string UlUserPrachSyncResourceArray = "Demod_UL_U_PRACH_SyncResource_Array";

        /// <summary>
        /// Description for UL auto SRS MaxUpPTS key.
        /// </summary>
        public const string UlAutoSRSMaxUpPTS = "Demod_Auto_UL_U1_SRS_MaxUpPTS";

        /// <summary>
        /// Description for UL user MaxUpPTS key.
        /// </summary>
        public const string UlUserSRSMaxUpPTSArray = "Demod_UL_U_SRS_MaxUpPTS_Array";

        /// <summary>
        /// Description for UL auto NraS1 key.
        /// </summary>
        public const string UlAutoSRSNraS1 = "Demod_Auto_UL_U1_SRS_NraS1";

        /// <summary>
        /// Description for UL user NraS1 key.
        /// </summary>
        public const string UlUserSRSNraS1Array = "Demod_UL_U_SRS_NraS1_Array";

        /// <summary>
        /// Description for UL auto NraS6 key.
        /// </summary>
        public const string UlAutoSRSNraS6 = "Demod_Auto_UL_U1_SRS_NraS6";

        /// <summary>
        /// Description for UL user NraS6 key.
        /// </summary>
        public const string UlUserSRSNraS6Array = "Demod_UL_U_SRS_NraS6_Array";

        #endregion


        #endregion

        /// <summary>
        /// Defines the parameter sets for NR5G EVM module.
        /// </summary>
        public static readonly string[] NR5GParamSet =
        {
            "NR5GParamSet0",
            "NR5GParamSet1",
            "NR5GParamSet2",
            "NR5GParamSet3",
            "NR5GParamSet4",
        };
    }
}
