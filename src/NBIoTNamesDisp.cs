/*
 * Collects the human-readable labels for NB-IoT settings and results as string constants, so each
 * place that needs a label refers to one shared constant. DL labels come first, then the UL
 * channel configuration entries and their Auto counterparts, then in-band and antenna settings,
 * sync and NPRACH settings, and finally result labels. Each value is the exact text that is shown,
 * including its comma placement and spacing. Changing a value changes every place that shows it,
 * but C# inlines const values at compile time, so other assemblies pick up the change only when
 * rebuilt.
 */
using System;

namespace BriroDor.Measurements
{
    static public class NBIoTNamesDisp
    {
        /// <summary>
        /// The values in this block mix "NB-IoT," with and without a following space. Search for
        /// and compare labels by constant rather than by typed text.
        /// </summary>
        public const string NAnalysisBoundaryDisp = "NB-IoT, Analysis Boundary";
        public const string NExcludeLteREsDisp = "NB-IoT, DL Exclude LTE REs in in-band Mode";
        public const string NHalfSubCarrierShiftDisp = "NB-IoT, DL Half Sub-Carrier Shift";
        public const string NCellIdDisp = "NB-IoT,Cell Id";
        public const string NCellIdModeDisp = "NB-IoT,Cell Id Mode";
        public const string NChanTypePerSubframeArrayDisp = "NB-IoT, DL Channel Type Per Subframe";
        public const string NPSSIncludeDisp = "NB-IoT, DL Include NPSS";
        public const string NSSSIncludeDisp = "NB-IoT, DL Include NSSS";
        public const string NPBCHIncludeDisp = "NB-IoT, DL Include NPBCH";
        public const string NRSIncludeDisp = "NB-IoT, DL Include NRS";
        public const string NPDCCHIncludeDisp = "NB-IoT, DL Include NPDCCH";
        public const string NDlUserIncludeArrayDisp="NB-IoT, DL User Include NPDSCH";
        public const string NDlUserCountDisp= "NB-IoT, DL Number of Users";
        public const string NDlUserIndexDisp = "NB-IoT DL User Index";
        public const string NDlUserRNTIArrayDisp="NB-IoT, DL User RNTI";
        public const string NDlAllocSubframeArrayDisp= "NB-IoT, DL User Alloc Subframe";
        public const string NDlAllocCountArrayDisp="NB-IoT, DL User Num of NPDSCH Allocation";
        public const string NDlAllocIndexArrayDisp="NB-IoT, DL User Index of NPDSCH Allocation";
        public const string NSubCarrierSpacingModeDisp= "NB-IoT, Sub-Carrier Spacing Mode";
        public const string NDlAutoUserIndexDisp = "NB-IoT,DL Index of Auto User";
        public const string NAutoQPSKRNTIDisp = "NB-IoT, DL Auto QPSK RNTI";
        public const string NAutoQPSKIncludeDisp = "NB-IoT, DL Auto QPSK Include";
        public const string NDlAutoDecodeUserCountDisp = "NB-IoT, DL Auto Det # Users";

        // UL Channel Configuration Table.
        public const string NPuschActiveArrayDisp = "NB-IoT, UL NPUSCH Active";
        /// <summary>
        /// Most Array-suffixed labels in this table have an Auto-prefixed counterpart in the block
        /// that starts at NAutoPuschIncludeDisp, for example NPuschFormatArrayDisp and
        /// NAutoPuschForamtDisp.
        /// </summary>
        public const string NPuschIncludeArrayDisp = "NB-IoT, UL Include NPUSCH";
        public const string NPuschDmrsIncludeArrayDisp = "NB-IoT, UL Include NPUSCH DMRS";
        public const string NUlRUTonesTypeArrayDisp = "NB-IoT, UL Number of Tones in RU";
        public const string NUlSubCarrierSpacingArrayDisp = "NB-IoT, UL Sub-Carrier Spacing";
        public const string NUlUserRntiArrayDisp = "NB-IoT, UL User RNTI";
        public const string NUlUserCellIdArrayDisp = "NB-IoT, UL User, Cell ID";
        public const string NPuschFormatArrayDisp = "NB-IoT, UL NPUSCH Format";
        public const string NPuschT1ModTypeArrayDisp = "NB-IoT, UL Single Tone NPUSCH Mod Type";
        public const string NPuschAllSymbolsArrayDisp = "NB-IoT, UL NPUSCH All Symbols";
        public const string NPuschThreeTonesCyclicShiftArrayDisp = "NB-IoT, UL NPUSCH 3 Tones DMRS CShift";
        public const string NPuschSixTonesCyclicShiftArrayDisp = "NB-IoT, UL NPUSCH 6 Tones DMRS CShift";
        public const string NPuschGroupHoppingEnabledArrayDisp = "NB-IoT, UL NPUSCH Group Hopping";
        public const string NPuschGroupAssignmentArrayDisp = "NB-IoT, UL NPUSCH Group Assignment";
        public const string NUlUserCountDisp = "NB-IoT, UL User Count";
        public const string NUlUserIndexDisp = "NB-IoT, UL User Index";

        /// <summary>
        /// The slot index, slot count and alloc start slot labels have no Auto counterpart. The
        /// sync, base-sequence and sub-carrier labels that follow do have one.
        /// </summary>
        public const string NUlPuschSlotIndexArrayDisp = "NB-IoT, UL NPUSCH Slot Index";
        public const string NPuschSlotCountArrayDisp = "NB-IoT, UL NPUSCH Slot Count";
        public const string NPuschSlotSlotStartArrayDisp = "NB-IoT, UL NPUSCH Alloc Start Slot";
        public const string NPuschAutoSyncArrayDisp = "NB-IoT, UL NPUSCH Sync Slot Mode";
        public const string NPuschSyncSlotArrayDisp = "NB-IoT, UL NPUSCH Sync Slot";
        public const string NPuschBaseSeqStateArrayDisp = "NB-IoT, UL NPUSCH Base SEQ Auto";
        public const string NPuschBaseSeqIndexArrayDisp = "NB-IoT, UL NPUSCH Base SEQ Index";
        public const string NPuschSubCarrierIndFieldArrayDisp = "NB-IoT, UL NPUSCH Sub-Carrier Ind. Field";
        public const string NPuschSubCarrierOffsetArrayDisp = "NB-IoT, UL NPUSCH Sub-Carrier Offset In RB";

        /// <summary>
        /// The Auto labels from here mirror the Array labels above, one for one where a counterpart
        /// exists. NAutoPuschForamtDisp keeps that spelling as its identifier, so references must
        /// use it as written.
        /// </summary>
        public const string NAutoPuschIncludeDisp = "NB-IoT, UL Auto Include NPUSCH";
        public const string NAutoPuschDmrsIncludeDisp = "NB-IoT, UL Auto Include NPUSCH DMRS";
        public const string NAutoPuschActiveDisp = "NB-IoT, UL Auto NPUSCH Active";
        public const string NAutoUlRUTonesTypeDisp = "NB-IoT, UL Auto, Number of Tones in RU";
        public const string NAutoUlSubCarrierSpacingDisp = "NB-IoT, UL Auto, Sub-Carrier Spacing";
        public const string NAutoUlUserRntiDisp = "NB-IoT, UL Auto, User RNTI";
        public const string NAutoUlCellIdDisp = "NB-IoT,UL Auto, Cell ID";
        public const string NAutoPuschForamtDisp = "NB-IoT, UL Auto NPUSCH Format ";
        public const string NAutoPuschT1ModTypeDisp = "NB-IoT, UL Auto Single Tone NPUSCH Mod Type";
        public const string NAutoPuschAllSymbolsDisp = "NB-IoT, UL Auto NPUSCH All Symbols";
        public const string NAutoPuschThreeTonesCyclicShiftDisp = "NB-IoT, UL Auto NPUSCH 3 Tones DMRS CShift";
        public const string NAutoPuschSixTonesCyclicShiftDisp = "NB-IoT, UL Auto NPUSCH 6 Tones DMRS CShift";
        public const string NAutoPuschGroupHoppingEnabledDisp = "NB-IoT, UL Auto NPUSCH Group Hopping";
        public const string NAutoPuschGroupAssignmentDisp = "NB-IoT, UL Auto NPUSCH Group Assignment";
        public const string NAutoPuschAutoSyncDisp = "NB-IoT, UL Auto NPUSCH Sync Slot Mode";
        public const string NAutoPuschSyncSlotDisp = "NB-IoT, UL Auto NPUSCH Sync Slot";
        public const string NAutoPuschBaseSeqStateDisp = "NB-IoT, UL Auto NPUSCH Base SEQ Auto";
        public const string NAutoPuschBaseSeqIndexDisp = "NB-IoT, UL Auto NPUSCH Base SEQ Index";
        public const string NAutoPuschSubCarrierIndFieldDisp = "NB-IoT, UL Auto NPUSCH Sub-carrier Ind. Field";
        public const string NAutoPuschSubCarrierOffsetDisp = "NB-IoT, UL Auto NPUSCH Sub-carrier Offset in RB";
        /// <summary>
        /// CevmResultCategoryTag sits among the labels but differs in name and form: it is a tag,
        /// not a Disp constant, and its value "NB-IoT CC" has no comma.
        /// </summary>
        public const string CevmResultCategoryTag = "NB-IoT CC";

        /// <summary>
        /// The RU count and repetition labels come again as Auto and Array pairs, placed after the
        /// tag.
        /// </summary>
        public const string NAutoPuschRUCountDisp = "NB-IoT, UL Auto NPUSCH RU Count";
        public const string NAutoPuschRepetitionDisp = "NB-IoT, UL Auto NPUSCH Repetitions";
        public const string NPuschRUCountArrayDisp = "NB-IoT, UL NPUSCH RU Count";
        public const string NPuschRepetitionArrayDisp = "NB-IoT,UL PUSCH Repetitions";


        // MIMO
        public const string NRsPortsDisp = "NB-IoT, DL NRS Ports";
        /// <summary>
        /// The in-band labels keep the "NB-IoT,DL In-Band" prefix with no space. The port and
        /// antenna labels below switch to "NBIoT" without a hyphen, so a text search for one prefix
        /// will not find the other.
        /// </summary>
        public const string NInBandAnalysisDisp = "NB-IoT,DL In-Band Analysis";
        public const string NReferenceCCDisp = "NB-IoT,DL In-Band Reference E-UTRA Carrier";
        public const string NRBOffsetInCCDisp = "NB-IoT,DL In-Band RB Offset";
        public const string NEutraControlRegionSizeDisp = "NB-IoT,DL In-Band E-UTRA Control Region Size";
        public const string NCarrierFreqOffsetAutoCalcDisp = "NB-IoT,DL In-Band Carrier Freq Offset Auto Calc";
        public const string NNumNrsPortsDisp = "NBIoT, DL Nummber of C-RS Ports";
        public const string NAntennaPortDisp = "NBIoT, DL Ref C-RS Port";
        public const string NAntennaPortAutoDisp = "NBIoT, DL Ref C-RS Port Auto";
        public const string NAntDetThreshDisp = "NBIoT, DL Ant Detector Thres";

        public const string NSyncSigAntennaPortDisp = "NBIoT, DL Sync Signal Antenna Port";
        public const string NIncludeInactivePathsDisp = "NBIoT, DL Include Inactive Paths";

        public const string NNarrowerFilterStopBandDisp = "NBIoT, DL Narrower Filter Stop Band";

        // UL

        public const string NDLSyncTypeDisp = "NBIoT DL Sync Type";
        public const string NULSyncTypeDisp = "NBIoT UL Sync Type";
        public const string NPRACHActiveDisp = "NBIoT NPRACH Active";
        public const string NPRACHIncludeDisp = "NBIoT NPRACH Include";
        public const string NPRACHPreambleFormatDisp = "NBIoT NPRACH Preamble Format";
        public const string NPRACHNumSubcarriersDisp = "NBIoT NPRACH Number of Subcarriers";
        public const string NPRACHSubcarrierOffsetDisp = "NBIoT NPRACH Subcarrier Offset";
        public const string NPRACHStartTimeDisp = "NBIoT, NPRACH Start Time";
        public const string NPRACHNumRepsDisp = "NBIoT,NPRACH Number of Repetitions";

        /// <summary>
        /// NSingleToneRUIndexDisp and the in-band emission result labels below carry neither an
        /// NB-IoT nor an NBIoT prefix, so the value is the whole label.
        /// </summary>
        public const string NSingleToneRUIndexDisp="RU/Preamble Index";

        //results for narrow band inband emission
        public const string NInBandEmissionToneDisp = "In-band Emissions worst subcarrier";
        public const string NInBandEmissionSlotDisp = "In-band Emissions worst Slot/SymGroup";
    }
}
