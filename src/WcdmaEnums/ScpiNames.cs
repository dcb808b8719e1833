//====================================================================================
// Module               : Wcdma
// Description          : SCPI, GUI and localized names of the string based enums 
// Refer to             : SCPI Programming Guide 
//====================================================================================

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.WcdmaEnums
{   
    /// <summary>
    /// enum for Active BTS Identification Mode 
    /// Semi auto, Full auto or Manual Threshold detection method
    /// </summary>
    public enum ActiveIdModeType
    {        
        /// <summary>
        /// Full Auto
        /// </summary>
        FULL_AUTO,
        /// <summary>
        /// Semi Auto
        /// </summary>
        SEMI_AUTO,
        /// <summary>
        /// Manual Threshold
        /// </summary>
        MANUAL_THRESHOLD,
        /// <summary>
        /// User Entry
        /// </summary>
        USER_ENTRY = 9
    }

    /// <summary>
    /// enum for Alternative Scramble Code
    /// </summary>
    public enum AlternativeScrambleCodeType
    {
        /// <summary>
        /// Anti-clockwise k = 8 segment is used to select the scrambling code
        /// </summary>
        [ScpiName("RIGHt")]
        RIGTH = 2,
        /// <summary>
        /// Clockwise k = 8 segment is used to select the scrambling code
        /// </summary>

        [ScpiName("LEFT")]
        LEFT = 1,
        /// <summary>
        /// The clockwise k = 0 segment is used to select the scrambling code - 3GPP Standard
        /// </summary>
        [ScpiName("STANdard")]
        STANDARD = 0,
    }

    /// <summary>
    /// Specify the I/Q Branch to which the demodulator should be synchronized.
    /// </summary>
    public enum DemodIqBranchType
    {
        /// <summary>
        /// Combined I/Q Branch
        /// </summary>
        [ScpiName("IQCombined")]
        IQ_COMBINED = 2,
        /// <summary>
        /// Q Branch Only
        /// </summary>
        [ScpiName("QPH")]
        Q_PHASE = 1,
        /// <summary>
        /// I Branch Only
        /// </summary>
        [ScpiName("IPH")]
        I_PHASE = 0,
    }

    /// <summary>
    /// Channel used to synchronize base station at demodulator
    /// </summary>   
    public enum DemodSyncTypeBs
    {
        /// <summary>
        ///  Use CPICH channel
        /// </summary>
        [ScpiName("CPICh")]
        CPICH = 0,
        /// <summary>
        /// Use SCH channel
        /// </summary>

        [ScpiName("SCH")]
        SCH = 1,
        /// <summary>
        /// Use PCPICH symbols
        /// </summary>
        [ScpiName("SYMBol")]
        SYMBOL_BASED = 2,

        /// <summary>
        /// Use CPICH channel and Average 2 ADC Sets to acquire
        /// </summary>
        [ScpiName("A2CPich")]
        CPICH_A2 = 3,
        /// <summary>
        /// Use SCH Channel and Average 1 ADC Sets to acquire
        /// </summary>
        [ScpiName("A1SCh")]
        TSTD_SCH_A1 = 4,
        /// <summary>
        /// Use SCH channel and Average 2 ADC Sets to acquire
        /// </summary>
        [ScpiName("A2SCh")]
        TSTD_SCH_A2 = 5,
        /// <summary>
        /// Use STTD
        /// </summary>
        [ScpiName("STTD")]
        STTD = 6,
        // Names callers use for sync on the (primary, one-antenna) CPICH.
        PCPICH = CPICH,
        CPICH_A1 = CPICH
    }

    /// <summary>
    /// Channel used to synchronize mobile station at demodulator
    /// </summary>
    public enum DemodSyncTypeMs
    {
        /// <summary>
        /// Use DPCCH channel 
        /// </summary>
        [ScpiName("DPCCh")]
        DPCCH = 0,
        /// <summary>
        /// Use PRACH message 
        /// </summary>
        [ScpiName("PMESsage")]
        PRACH_MESSAGE = 1,
        /// <summary>
        /// Use EDPCCH channel 
        /// </summary>
        [ScpiName("EDPCch")]
        EDPCCH = 2,
        /// <summary>
        /// Use PRACH preamble
        /// </summary>
        [ScpiName("PPReamble")]
        PRACH_PREAMBLE = 3
    }
}
