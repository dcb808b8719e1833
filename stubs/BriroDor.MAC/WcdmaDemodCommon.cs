// Stand-in for the host platform's measurement engines and signal processing: WcdmaDemodCommon (BriroDor.MAC), the W-CDMA demodulator's constants, helpers and enums.
namespace BriroDor.MAC
{
    public class WcdmaDemodCommon
    {
        public const int SRATE = 3840000;
        public const int SLOTS_PER_FRAME = 15;
        public const int NumOfChipsInSlot = 2560;
        public const int MaxNumOfSlotsPerCapture = 30;
        public const int ChipOverSampling = 2;
        public const int MaxNumOfIQChips = 2;
        public const int MaxNumOfCodesForCodeDomain = 512;
        public const int ScalarResultNPeakCde = 4;
        // The code level of the common pilot channel (spreading factor 256).
        public const int CPICH_SF = 8;
        public const double DEFAULT_SAMPLING_RATE = SRATE * (double)ChipOverSampling;
        public static int GetCodeLevel(double symbolRate)
        {
            int level = 0;
            for (int sf = (int)(SRATE / System.Math.Max(symbolRate, 1)); sf > 1; sf >>= 1) level++;
            return level;
        }
        public static int GetSymbolRate(int codeLevel) { return SRATE >> codeLevel; }
        // Rounds a time offset (microseconds) to a whole number of chips at the given chip rate.
        public static double AdjustTimeOffset(double timeOffset, double chipRate)
        {
            if (chipRate <= 0) return timeOffset;
            double chipUs = 1.0e6 / chipRate;
            return System.Math.Round(timeOffset / chipUs) * chipUs;
        }
        public enum AnalysisModeEnum
        {
            DESIRE_SLOT,
            PCG,
            analysisPeakDelayPowerMaximum,
            analysisSlotIndicated,
            START_SLOT,
            ADAPTIVE_SYNC,
            DESIRED_SLOT_ANALYSIS,
            STANDARD_ANALYSIS,
            SLOT_BY_SLOT,
            BURST_BY_BURST,
            SPECIFIED_SLOT,
            AUTOMATIC,
        }
        public enum InitializeModeType
        {
            INITMEAS_FIRST_TIME_INIT,
            INITMEAS_STATE_CHANGE,
            COLD_START,
            InitializeComputationArrays,
            WcdmaNotLte,
        }
        public enum NextBopSyncModeDownlinkType
        {
            FORCED,
            NORMAL,
            SYNC_CPICH,
            SYNC_SCH,
            SYNC_SSYM,
            SYNC_CPICH_A2,
            SYNC_TSTD_SCH_A1,
            SYNC_TSTD_SCH_A2,
            Primary_CPICH_based_Sync,
            SCH_based_Sync,
            PCPICH,
            SUPPORT_SPECIAL_PATTERN,
            SCH,
            SYMBOL_BASED,
            TSTD_SCH_A1,
            TSTD_SCH_A2,
            CpichTiming,
            PrimarySch,
            cpichOneAntenna,
            cpichTwoAntenna,
            sch,
            symbolBased,
            tstdOne,
            tstdTwo,
            NEXT_BOP_SYNC_MODE_DL_PCCPCH,
            NEXT_BOP_SYNC_MODE_DL_SCH,
            NEXT_BOP_SYNC_MODE_DL_SCCPCH,
            NEXT_BOP_SYNC_MODE_DL_AICH,
            NEXT_BOP_SYNC_MODE_DL_PICH,
            NEXT_BOP_SYNC_MODE_DL_HSDSCH,
            NextBopSyncModeDownlinkCpichA1,
            NextBopSyncModeDownlinkCpichA2,
            SymbolBasedSync,
            ScramblingCodeBasedSync,
            NextBopSyncModeDownlinkPrimarySCH,
            NextBopSyncModeDownlinkSymbol,
            NextBopSyncModeDownlinkTstdSchA1,
            NextBopSyncModeDownlinkTstdSchA2,
            PSCH,
            PSCH_SSCH,
            PRIMARY_CPICH,
            DIVERSITY_CPICH,
            SYMBOL,
        }
        public enum NextBopSyncModeUplinkType
        {
            SYNC_CPCCH,
            SYNC_DPCCH,
            SYNC_SSRCH_MESSAGE,
            AUTO_SLOT_FORMAT,
            DPCCH,
            PRACH_MESSAGE,
            Auto,
            PilotFixedSlot,
            PrachMessage,
            EdpcchFixedSlot,
            PrachPreamble,
            NEXT_BOP_SYNC_MODE_UL_UE_AUTO,
            NEXT_BOP_SYNC_MODE_UL_NORMAL_DPCCH,
            NEXT_BOP_SYNC_MODE_UL_MESSAGE_PART,
            NextBopSyncModeUplinkSlotFormatAuto,
            NextBopSyncModeUplinkSlotFormatKnown,
            NextBopSyncModeUplinkPrachMessage,
            NextBopSyncModeUplinkEdpcch,
            NextBopSyncModeUplinkPrachPreamble,
            AUTO,
            PRACH,
            EDPCCH,
        }
        public enum UplinkDpchConfigType
        {
            CONF1,
            CONF2W,
            CONF2WO,
            CONF3,
            UL_DPCH_CONF1,
            UL_DPCH_CONF2_W_DPDCH,
            UL_DPCH_CONF2_WO_DPDCH,
            UL_DPCH_CONF3,
            UlDpchConf1,
            UlDpchConf2WDpdch,
            UlDpchConf2WoDpdch,
            UlDpchConf3,
        }
        public enum UplinkSignatureType
        {
            UPLINK_AUTO,
        }
        public enum EnumActiveIdMode
        {
            AUTO,
            USER_ENTRY,
            SUPPRESS_MSB,
        }
        public enum EnumModFormatIdMode
        {
            USER_ENTRY,
            SUPPESS_MSB,
        }
        public enum EnumBurstDetectFlag
        {
            ON,
            OFF,
        }
        public enum ChannelModFormatType
        {
            USER_ENTRY,
            AUTO,
        }
        public enum EnumIqBurstDetectMode
        {
            PWR,
            OFF,
        }
        public enum HSDPCCHDetectionModeType
        {
            USER_ENTRY,
        }
        public enum EnumTdpchDetectMode
        {
            USER_ENTRY,
        }
        public enum DemodBitsPackModeType
        {
            DISABLE,
            PACK_MODE_0,
            PACK_MODE_1,
        }
        public class SaveRecallFlag
        {
            public static global::Keysight.SA.Data.SaveRecallType State { get; set; } = global::Keysight.SA.Data.SaveRecallType.State;
        }
    }
}
