using System;

namespace BriroDor.Measurements
{
    //******************************************************************************
    // This class contains constants only
    //******************************************************************************
    public class LteCevmConstants
    {

        /// <summary>
        /// Note: The below numbers are defined in the LTE spec
        /// </summary>
        public const int NUMBER_OF_USERS = 50;
        /// <summary>
        /// Downlink auto setup uses 4 users while uplink uses 1, both within the NUMBER_OF_USERS
        /// limit of 50.
        /// </summary>
        public const int NUMBER_OF_DL_AUTO_USERS = 4;
        public const int NUMBER_OF_UL_AUTO_USERS = 1;

        /// <summary>
        /// TDD and FDD allocation tables share the same size of 250 entries.
        /// </summary>
        public const int NUMBER_OF_ALLOCATIONS_TDD = 250;
        public const int NUMBER_OF_ALLOCATIONS_FDD = 250;
        /// <summary>
        /// Follows from the durations below: 20 slots of 0.5 ms make one 10 ms frame.
        /// </summary>
        public const int NUMBER_OF_SLOTS = 20;
        public const int NUMBER_OF_ALLOC_SUBFRAMES = 10;
        public const int NUMBER_OF_MPDCCH = 12;

        /// <summary>
        /// Durations are in seconds; 2 slots make a subframe, 5 subframes make a half frame and 10
        /// subframes make a frame.
        /// </summary>
        public const double LTE_SLOT_DURATION = 0.0005; // each slot is 0.5 ms
        public const double LTE_SUBFRAME_DURATION = 0.001; // each subframe is 1 ms
        public const double LTE_HALFFRAME_DURATION = 0.005; // half frame is 5 ms
        public const double LTE_FRAME_DURATION = 0.01; // each frame is 10 ms

        /// <summary>
        /// Value and unit are as given; nothing here ties it to BANDWIDTH_PER_RB.
        /// </summary>
        public const int NUMBER_OF_MAX_RBS_IN_LTE_CARRIER = 4;

        // Maximum IF bandwidth for LTE TDD/FDD measurement
        public const double MAX_IFBW = 49152000;

        //NB-IoT
        public const double NBIoT_TWOFRAMES_DURATION = 0.02; // each two frames is 20 ms
        /// <summary>
        /// NB-IoT uplink uses a single user, a single auto user and a single auto allocation.
        /// </summary>
        public const int NUMBER_OF_NBIoT_UL_USERS = 1;
        public const int NUMBER_OF_NBIoT_UL_AUTO_USERS = 1;
        public const int NUMBER_OF_NBIoT_UL_AUTO_ALLOC = 1;             // For NB IoT UL Setup Auto




        public const int NUMBER_OF_NBIoT_UL_CHANNELS = 3;

        //NBIoT D/L
        public const int NUMBER_OF_NBIoT_DL_CHANNELS = 5;
        /// <summary>
        /// NB-IoT downlink covers 20 subframes, the same number as its allocations, which spans
        /// NBIoT_TWOFRAMES_DURATION of 20 ms.
        /// </summary>
        public const int NUMBER_OF_NBIoT_DL_SUBFRAMES = 20;
        public const int NUMBER_OF_NBIoT_DL_AUTO_USERS = 1;

        public const int NUMBER_OF_NBIoT_DL_ALLOCATIONS = 20; // Measurement Specific -- For other Purpose it may be 100

        /// <summary>
        /// Four times the 0.5 ms LTE slot.
        /// </summary>
        public const double NBIOT_S3K75_SLOT_DURATION = 0.002; //Slot duration is 2 ms for NBIOT with Subcarrier Spacing 3.75 kHZ

        /// <summary>
        /// Values in Hz; 7500 is half of a 15 kHz subcarrier.
        /// </summary>
        public const double BANDWIDTH_PER_RB = 180e3;
        public const double BANDWIDTH_HALF_SUB_CARRIER = 7500;

        //NB-IoT NPRACH

        public const double NPRACH_FMT0_SYMBOL_GROUP_DURATION = 0.0014; // NPRACH Symbol Group Duration is for Preamble format 0
        /// <summary>
        /// Format 1 groups are 0.2 ms longer than format 0 groups; with 4 groups per preamble,
        /// format 0 lasts 5.6 ms and format 1 lasts 6.4 ms.
        /// </summary>
        public const double NPRACH_FMT1_SYMBOL_GROUP_DURATION = 0.0016; // NPRACH Symbol Group Duration is for Preamble format 1

        public const int NUMBER_OF_SYMBOL_GROUPS_PER_PREAMBLE = 4;

        /// <summary>
        /// In seconds; 5 symbols of this length give about 1.333 ms, which is less than the format
        /// 0 group duration of 1.4 ms.
        /// </summary>
        public const double NPRACH_SYMBOL_LENGTH = 0.0002666;
        public const int NPRACH_SYMBOLS_IN_SYMBOL_GROUP = 5;
        public const int NBIoT_SYMBOLS_IN_SLOT = 7;

    }

    /// <summary>
    /// Display labels for TDD LTE parameters; the text is what the user sees, so changing it
    /// changes the screen.
    /// </summary>
    public class TddLteCevmNameStringDisp
    {
        /// <summary>
        /// The trailing space is part of the label text.
        /// </summary>
        public const string MultiFrameAnalysisEnabledDisp = "Multi-Frame Analysis Enable ";
        public const string PHICHMiDefinitionDisp = "DL, PHICH Mi Definition";

        /// <summary>
        /// ULAutoSrsMaxUpPTS and UlAutoSRSMaxUpPTS hold the same text, so both names resolve to the
        /// same label.
        /// </summary>
        public const string ULAutoSrsMaxUpPTS = "UL Auto, SRS MaxUpPTS";
        public const string DlUserFrameIndexArrayDisp = "DL User, Frame Index";
        public const string DlAllocCFrameIndexDisp = "DL User, Alloc Frame Index";
        public const string DlUserFrameIndexCoupleArrayDisp = "DL User, Frame Index Couple";
        // TDD Specific User Ul Parameters
        public const string UlAutoPrachSyncResource = "UL Auto, PRACH Sync Resource";
        public const string UlUserPrachSyncResourceArray = "UL User, Sync Resource";
        public const string UlAutoSRSMaxUpPTS = "UL Auto, SRS MaxUpPTS";
        public const string UlUserSRSMaxUpPTSArray = "UL User, SRS MaxUpPTS";
        /// <summary>
        /// Unlike the Slot6 labels, these have no space after the comma; the text must stay exact
        /// wherever it is matched.
        /// </summary>
        public const string UlAutoSRSNraS1 = "UL Auto,SRS Nra for Slot1";
        public const string UlUserSRSNraS1Array = "UL User,SRS Nra for Slot1";
        public const string UlAutoSRSNraS6 = "UL Auto, SRS Nra for Slot6";
        public const string UlUserSRSNraS6Array = "UL User, SRS Nra for Slot6";
        public const string OppositeDirectionPresent = "Opposite Direction Present";
    }
}
