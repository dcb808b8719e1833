/*
 * Declares public string constants in two regions, most of them spaced labels such as "Scramble
 * Code". The class holds no state or behaviour; it only gives code one spelling for each text.
 */
namespace BriroDor.Measurements
{
    public class TdscdmaNameStringModeSetup
    {
        #region no-error
        /// <summary>
        /// Values here are readable labels rather than copies of the names, so renaming a constant
        /// leaves its value, and any text matched against it, unchanged.
        /// </summary>
        public const string ScrambleCode = "Scramble Code";
        public const string UplinkPilot = "Uplink Pilot";
        public const string AnalysisTimesSlot = "Analysis TimeSlot";
        public const string SyncType = "Sync Type";
        public const string UplinkSwitchPoint = "Uplink Switch Point";

        public const string ModSheme = "Modulation Scheme";
        public const string SlotFreqRef = "Slot Freq Ref";
        public const string TimingRef = "Timing Ref";
        /// <summary>
        /// The seven per-slot keys hold "TS 0" to "TS 6", the same texts as TimesSlot0 to
        /// TimesSlot6 in TdscdmaNameStringModeSetupMessage, so a string from one class equals the
        /// matching one in the other.
        /// </summary>
        public const string MaxUserTS0 = "TS 0";
        public const string MaxUserTS1 = "TS 1";
        public const string MaxUserTS2 = "TS 2";
        public const string MaxUserTS3 = "TS 3";
        public const string MaxUserTS4 = "TS 4";
        public const string MaxUserTS5 = "TS 5";
        public const string MaxUserTS6 = "TS 6";
        public const string SpreadCodeLength = "Spread Code Length";
        public const string CodeChannel = "Code Channel";
        public const string SelectAllCodeChannels = "Select All Code Channels";
        public const string CodeChannelState = "Code Channel State";
        public const string ModFormat = "Mod Format";
        /// <summary>
        /// Each Array key sits beside a single-value key and differs only by " Array" at the end of
        /// its text, as with Mod Format, Code Channel Status, Midamble Shift and Phase Shift.
        /// </summary>
        public const string ModFormatArray = "Mod Format Array";
        public const string CodeChannelDetection = "Code Channel Detection";
        public const string CodeChannelDetectionAutoMan = "Code Channel Detection AutoMan";
        public const string CodeChannelStatus = "Code Channel Status";
        public const string CodeChannelStatusArray = "Code Channel Status Array";

        public const string MidambleShift = "Midamble Shift";
        public const string MidambleShiftArray = "Midamble Shift Array";
        public const string PhaseShiftDetection = "Phase Shift Detection";
        /// <summary>
        /// PhaseRotate and PhaseRotateArray hold "Phase Shift" texts, matching the wording of
        /// PhaseShiftDetection rather than their own names.
        /// </summary>
        public const string PhaseRotate = "Phase Shift";
        public const string PhaseRotateArray = "Phase Shift Array";

        public const string CurrentChannelConfigurationPage = "Current Channel Configuration Page";

        public const string FilterAlpha = "Filter Alpha";
        /// <summary>
        /// The three threshold values shorten the word to "Th", so the stored text is shorter than
        /// the constant names suggest.
        /// </summary>
        public const string ActiveSlotThreashold = "Active Slot Th";
        public const string ActiveChannelThreashold = "Active Ch Th";
        public const string ActiveChannelThreasholdState = "Active Ch Th State";

        public const string EVMResultIQOffset = "EVM Result IQ Offset";
        /// <summary>
        /// The two IQ imbalance keys, like the first-run keys below, have no spaces, unlike most
        /// values in this class.
        /// </summary>
        public const string CompensateIQImb = "CompensateIQImb";
        public const string CompensateIQImbFreq = "CompensateIQImbFreq";

        //about monitor spectrum 
        public const string Spectrum = "Spectrum";
        public const string Normalize = "Normalize";
        public const string RRCFilter = "RRC Filter";
        /// <summary>
        /// This value contains a slash, so splitting or building paths on '/' would break it into
        /// two parts.
        /// </summary>
        public const string HSDPA8PSK = "HSDPA/8PSK";

        public const string ResolutionBandWidth = "RBW";
        public const string ResolutionBandWidthType = "RBW Type";

        public const string MultiCarrierDemod = "Multi-Carrier Demod";
        public const string MeasBarShowTimeSlot = "MeasBar Show TimeSlot";

        //IQWaveForm User Study Setup
        public const string MonotorSpectrumFirstRun = "MonotorSpectrumFirstRun";
        public const string IQWaveFormFirstRun = "IQWaveFormFirstRun";

        //CCDP View for User Study
        public const string DisplayTimeSlotCount = "DisplayTimeSlotCount";

        // 20150628 Upgrade for the new requirement that for TD-SCDMA HSDPA
        public const string HSDPA8PSKLicense = "HSDPA8PSKLicense";

        #endregion

        #region for error cases
        // adv vsa specifics
        public const string TDSCDMA = "TD-SCDMA";
        /// <summary>
        /// TDSCDMA holds the hyphenated text "TD-SCDMA", while the license key beside it has no
        /// hyphen and is in mixed case.
        /// </summary>
        public const string TDSCDMAApplicationLicense = "TdscdmaApplicationLicense";

        // user x demod //
        public const string DemodCarrierNumber = "Carrier Number";
        public const string DemodCarrierResult = "Carrier Result";

        // ca next //
        public const string FixedReferenceChannel = "Fixed Reference Channel";
        public const string FRCVector = "Fixed Reference Channel Vector";
        #endregion
    }
}
