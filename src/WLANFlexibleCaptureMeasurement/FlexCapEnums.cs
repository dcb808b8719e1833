/*
 * Groups the measurement's enumerations as nested types of one class, so callers name them as
 * FlexCapEnums.TypeName. Many members carry a ScpiName attribute from Keysight.Ccl.Api.UI holding
 * a mixed-case text token, and FlexCapSlowIQStatus also carries GuiName display text. Several
 * enums set explicit numbers, so declared order and numeric order can differ, and look-alike enums
 * agree by number only where their values line up.
 */
using System;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    /// <summary>
    /// A container for enums so that they can all be under the same namespace rather than spread out over the entire SA App.
    /// </summary>
    public class FlexCapEnums
    {
        #region Measurements

        /// <summary>
        /// Members take the implicit values 0, 1 and 2 in declared order, so reordering them
        /// changes any number already stored.
        /// </summary>
        public enum MeasMethod
        {
            AboveAvgTh,
            MeasBwidth,
            SingleTimeSlot
        }

        public enum Enum_RhoCdma1xev_Disp_CodeType
        {
            HADAMARD,
            OVSF
        }

        /// <summary>
        /// Unlike the code type enum above, each member here carries a text token that differs from
        /// its member name; for example, BitReverse pairs with BREVerse.
        /// </summary>
        public enum Enum_RhoCdma1xev_Disp_CodeOrder
        {
            [ScpiName("HADamard")]
            Hadamard,
            [ScpiName("BREVerse")]
            BitReverse
        }
        
        public enum CdmaRhoRadioConfig {
            [ScpiName("CDMA2000")]
            CDMA2000,
            [ScpiName("IS95")]
            IS95
        }
        /// <summary>
        /// Declared order differs from numeric order: WIDE is 0, so both
        /// default(CdmaRhoFrequencyToleranceRangeType) and a cast of 0 give WIDE, not the first
        /// member listed.
        /// </summary>
        public enum CdmaRhoFrequencyToleranceRangeType {           
            [ScpiName("NORMal")]
            NORMAL = 1,
            [ScpiName("WIDE")]
            WIDE = 0,
        }
        /// <summary>
        /// INVERT is 0, so it is this enum's default value even though NORMAL is listed first.
        /// </summary>
        public enum CdmaRhoSpectrumType {
            [ScpiName("NORMal")]
            NORMAL = 1,            
            [ScpiName("INVert")]
            INVERT =0,
        }
        public enum CdmaRhoTimingEstimationType
        {
            [ScpiName("GLOBal")]
            GLOBAL = 0,
            [ScpiName("CHANnel")]
            CHANNEL = 1,
        }
        public enum CdmaRhoUseFrequencyToleranceRangeType {
            [ScpiName("WIDE")]
            WIDE = 0,
            [ScpiName("NORMal")]
            NORMAL = 1,
        }
        /// <summary>
        /// NORMAL is implicitly 1, one past INVERT, so each member has the same number as its
        /// namesake in CdmaRhoSpectrumType.
        /// </summary>
        public enum CdmaRhoUseSpectrumType{            
            [ScpiName("INVert")]
            INVERT = 0,            
            [ScpiName("NORMal")]
            NORMAL
        }
        /// <summary>
        /// Values run 0, 1 and 2, then jump to 9 for USER_ENTRY; a cast of 3 through 8 yields a
        /// value that matches no member.
        /// </summary>
        public enum CdmaRhoActiveIdModeType{
            FULL_AUTO = 0,
            SEMI_AUTO,
            MANUAL_THRESHOLD,
            USER_ENTRY=9
        }
        public enum CdmaRhoAnalysisModeEnum {
            FREE_RUN = 0,
            DESIRED_SLOT
        }

        public enum CdmaRhoDemodFlowModeType {            
            SLOT_BY_SLOT = 0,
            THROUGH_CAPTURE_INTERVAL
        }

        public enum FlexCapSlowIQStatus
        {
            [ScpiName("PENDing")]
            [GuiName("Pending")]
            PENDING = 0,
            [ScpiName("DONe")]
            [GuiName("Done")]
            DONE = 1
        }
        
        #endregion Measurements

        #region Measure
        /// <summary>
        /// Enum for TDpch Detection Mode
        /// </summary>
        public enum TDpchDetectionModeType
        {
            FULL_AUTO = 0,
            USER_ENTRY = 9
        }
        #endregion

        #region RLRho  Enums

        /// <summary>
        /// Uses the same numbers as CdmaRhoActiveIdModeType, including USER_ENTRY at 9.
        /// </summary>
        public enum RLRhoCdma1xevActionModeID
        {
            FULL_AUTO = 0,
            SEMI_AUTO,
            MANUAL_THRESHOLD,
            USER_ENTRY = 9
        }

        public enum TestModelWcdmaMsType
        {
            Auto,
            Custom
        }

        public enum eThresholdType
        {
            Relative,         // relative to average power
            Absolute         // absolute value.
        }

        public enum TransientType
        {
            Include,    // include timing transients in measured data
            Exclude     // exclude timing transients
        }

        public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan
        {
            [ScpiName("AUTO")]
            Auto,
            [ScpiName("COMBination")]
            Combination,
            [ScpiName("PREDefined")]
            Predefined
        }

        public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23
        {
            [ScpiName("B4")]
            B4,
            [ScpiName("Q4")]
            Q4,
            [ScpiName("Q2")]
            Q2,
            [ScpiName("Q4Q2")]
            Q4Q2,
            [ScpiName("E4E2")]
            E4E2,
            [ScpiName("OFF")]
            Off
        }
        public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_TimingEstimation
        {
            [ScpiName("GLOBal")]
            Global,
            [ScpiName("CHANnel")]
            Ch_by_Ch,
        }

        /// <summary>
        /// Here Narrow is 0 and Wide is 2, while the CdmaRho tolerance enums put WIDE at 0, so a
        /// number stored from one enum does not mean the same setting in the other.
        /// </summary>
        public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange
        {
            [ScpiName("NARRow")]
            Narrow,
            [ScpiName("NORMal")]
            Normal,
            [ScpiName("WIDE")]
            Wide
        }
        public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_Spectrum
        {
            [ScpiName("NORMal")]
            Normal,
            [ScpiName("INVert")]
            Invert
        }

        public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType
        {
            [ScpiName("PILot")]
            Pilot,
            [ScpiName("APILot")]
            AuxPilot
        }

        /// <summary>
        /// Numbers are grouped by tens: 11 to 14 for BPSK variants, 20 to 22 for QPSK and PSK8, 30
        /// to 37 for QAM orders with QAM4 placed last at 37, 41 and 42 for PAM4, and 90 and up for
        /// states that are not formats; 0 is the default.
        /// </summary>
        public enum RLRhoCdma1xevModFormat
        {
            NOT_SPECIFIED = 0,
            NONE = 1,
            DEFAULT = 2,
            BPSK_I = 11,
            BPSK_Q = 12,
            BPSK_PLUS45 = 13,
            BPSK_MINUS45 = 14,
            QPSK = 20,
            QPSK_PLUS45 = 21,
            PSK8 = 22,
            QAM8 = 30,
            QAM8_PLUS45 = 31,
            QAM16 = 32,
            QAM32 = 33,
            QAM64 = 34,
            QAM128 = 35,
            QAM256 = 36,
            QAM4 = 37,
            PAM4_I = 41,
            PAM4_Q = 42,
            TBD = 90,
            DETECTION_FAILED = 92,
            NOT_EXIST = 99
        }
        #endregion RLRho Enums


    }
}
