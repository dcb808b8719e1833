/*
 * Gathers string constants for the multi-standard EVM display: keys for the per-standard
 * result-selection lists, a progress key, and the readable labels shown next to scalar results. A
 * few pieces are meant to be combined. The channel suffixes start with a space and the Average and
 * Maximum prefixes end with one, so plain concatenation yields a correctly spaced label. The class
 * is internal, so these values are available only inside this assembly.
 */
using System;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements.MsrCevm
{
    internal static class NameStringDisplay
    {
        // ** Result Metrics **
        public const string ResultMetricsCarrierIndex = "ResultMetricsCarrierIndex";
        public const string GsmDisplayResultSelectionList = "GsmDisplayResultSelectionList";
        public const string WcdmaDlDisplayResultSelectionList = "WcdmaDisplayResultSelectionList";
        public const string WcdmaUlDisplayResultSelectionList = "WcdmaUlDisplayResultSelectionList";
        /// <summary>
        /// Unlike the other entries, the LTE FDD and LTE TDD downlink values drop "Dl" and end in a
        /// lowercase "Selectionlist". Any code that matches these keys with an exact,
        /// case-sensitive comparison must use them as written.
        /// </summary>
        public const string LteFddDlDisplayResultSelectionList = "LteFddDisplayResultSelectionlist";
        public const string LteFddUlDisplayResultSelectionList = "LteFddUlDisplayResultSelectionList";
        public const string Cdma2kDisplayResultSelectionList = "Cdma2kDisplayResultSelectionList";
        public const string EvdoFwdDisplayResultSelectionList = "EvdoFwdDisplayResultSelectionList";
        public const string EvdoRevDisplayResultSelectionList = "EvdoRevDisplayResultSelectionList";
        public const string LteTddDlDisplayResultSelectionList = "LteTddDisplayResultSelectionlist";
        public const string LteTddUlDisplayResultSelectionList = "LteTddUlDisplayResultSelectionList";
        public const string TdscdmaDisplayResultSelectionList = "TdscdmaDisplayResultSelectionList";

        public const string ProgressPercentage = "ProgressPercentage";

        /// <summary>
        /// From here the labels are display text that includes spaces, slashes and percent signs,
        /// so they do not work as identifiers or SCPI tokens. Case is kept as written, as in the
        /// lowercase "rho".
        /// </summary>
        public const string RmsEvm = "RMS EVM";
        public const string PeakEvm = "Peak EVM";
        public const string Rms95PTileEvm = "RMS 95th %tile EVM";
        public const string MagnitudeError = "Magnitude Error";
        public const string RmsMagnitudeError = "RMS Magnitude Error";
        public const string PeakMagnitudeError = "Peak Magnitude Error";
        public const string PhaseError = "Phase Error";
        public const string RmsPhaseError = "RMS Phase Error";
        public const string PeakPhaseError = "Peak Phase Error";
        public const string AbsolutePeakPhaseError = "Absolute Peak Phase Error";
        public const string IqOriginOffset = "I/Q Origin Offset";
        public const string FrequencyError = "Frequency Error";
        public const string Rho = "rho";

        /// <summary>
        /// These two labels form a pair: the first names the peak value and the second names the
        /// channel number where that peak occurred.
        /// </summary>
        public const string PeakCodeDomainError = "Peak Code Domain Error";  
        public const string PeakCodeDomainErrorChannelNumber = "Peak Code Domain Error Channel Number";  
        
        public const string NumberOfActiveChannels = "Number of Active Channels";
        public const string TimeOffset = "Time Offset";
        public const string TotalPowerOverASlot = "Total Power over a slot";
        public const string FirstSlotNumber = "First Slot Number";
        public const string CPICHPowerOverASlot = "CPICH Power over a slot"; 
        public const string DetectedScramblingCode = "Detected Scrambling Code";
        public const string Average64QAMRCDE = "Average 64QAM RCDE";  
        public const string Peak64QAMRCDE = "Peak 64QAM RCDE";
        public const string PeakSlotRMSEVM = "Peak Slot RMS EVM";
        public const string DPCCHSlotFormat = "DPCCH Slot Format";
        public const string PRACHPreambleSignature = "PRACH Preamble Signature"; 
    
        public const string PeakRCDE = "Peak RCDE";
        public const string PeakRCDESymbolRate = "Peak RCDE Symbol Rate";
        public const string PeakRCDEChannelNumber = "Peak RCDE Channel Number";
        public const string PeakRCDEChannelIQ = "Peak RCDE Channel IQ";  
        /// <summary>
        /// This plain gain-imbalance label has no Average or Peak word, unlike the two labels after
        /// it, so all three remain distinct strings.
        /// </summary>
        public const string IqGainImbalance = "IQ Gain Imbalance";
        public const string IQGainImbalanceAvg = "Average IQ Gain Imbalance";
        public const string IQGainImbalancePeak = "Peak IQ Gain Imbalance";
        public const string IQQuadErrorAvg = "Average IQ Quad Error";
        public const string IQQuadErrorPeak = "Peak IQ Quad Error";
        public const string AmplitudeDroopError = "Amplitude Droop Error";  
        public const string TriggerToT0 = "Trigger to T0";  
        public const string TimingOffsetOfAmPmPath = "Timing Offset of AM/PM path"; 
        public const string DetectedTsc = "Detected TSC";
        public const string DetectedModScheme = "Detected Mod Scheme";
        public const string PilotOffset = "Pilot Offset";
        public const string PreambleLength = "Preamble Length";
        public const string PilotChannel = "Pilot Channel";
        public const string MacChannel = "MAC Channel";
        public const string DataChannel = "Data Channel";
        public const string Preamble = "Preamble";
        public const string Overall1 = "Overall-1";
        public const string Overall2 = "Overall-2";  
        /// <summary>
        /// The three suffixes begin with a space so they can be appended to a label. For example,
        /// PeakCde plus PilotChannelSufix gives "Peak CDE (Pilot Channel)".
        /// </summary>
        public const string PilotChannelSufix = " (Pilot Channel)";
        public const string MacChannelSufix = " (MAC Channel)";
        public const string DataChannelSufix = " (Data Channel)";
        public const string MacIndex = "Mac Index";  
        public const string MaxMacInactiveChannelPower = "Max MAC Inactive Channel Power";
        public const string MaxDataActiveChannelPower = "Max Data Active Channel Power";
        public const string MinDataActiveChannelPower = "Min Data Active Channel Power";  
        public const string MaxInactiveChannelCodeDomainPower = "Max Inactive Channel Code Domain Power";  
        public const string RriRelativePower = "RRI Relative Power";
        public const string DrcChannelRelativePower = "DRC Channel Relative Power";
        public const string AckChannelRelativePower = "ACK Channel Relative Power";
        public const string DataChannelRelativePower = "Data Channel Relative Power";
        public const string reserved = "reserved";
        public const string AuxPilotChannelRelativePower = "Aux Pilot Channel Relative Power";
        public const string TotalPower = "Total Power";
        public const string DscChannelRelativePower = "DSC Channel Relative Power";
        public const string PeakCde = "Peak CDE";
        public const string PeakActiveCde = "Peak Active CDE";
        public const string QuadratureSkewError = "Quadrature Skew Error";
        /// <summary>
        /// The position labels share the stem "Position of Peak CDE - " and differ after the dash
        /// as "Code Length" or "Code Index", so each pair describes one position using two values.
        /// </summary>
        public const string PositionOfPeakCdeCodeLength = "Position of Peak CDE - Code Length";
        public const string PositionOfPeakCdeCodeIndex = "Position of Peak CDE - Code Index";
        public const string PositionOfPeakActiveCdeCodeLength = "Position of Peak Active CDE - Code Length";
        public const string PositionOfPeakActiveCdeCodeIndex = "Position of Peak Active CDE - Code Index";  
        public const string TotalDataPower = "Total Data Power";
        public const string SymbolPositionOfThePeakEvm = "Symbol Position of the Peak EVM"; 
        public const string EvmWindowStart = "EVM Window Start";
        public const string EvmWindowEnd = "EVM Window End";
        public const string EvmCenter = "EVM Center";

        /// <summary>
        /// These are short standalone labels for choices, verdicts and signal or reference-signal
        /// names. Unlike the prefixes and suffixes, they carry no padding spaces.
        /// </summary>
        public const string Custom = "Custom";
        public const string ThreeGpp = "3GPP";
        public const string Normal = "Normal";
        public const string Extended = "Extended";
        public const string Pass = "Pass";
        public const string Fail = "Fail";
        public const string Pss = "P-SS";
        public const string PuschDmrs = "PUSCH DMRS";
        public const string PucchDmrs = "PUCCH DMRS";
        public const string Srs = "SRS";
        public const string Prach = "PRACH";
        /// <summary>
        /// The antenna-port labels differ only in the port digit, 0 to 3, with one label per port.
        /// </summary>
        public const string AntPort0Rs = "Ant Port 0 RS";
        public const string AntPort1Rs = "Ant Port 1 RS";
        public const string AntPort2Rs = "Ant Port 2 RS";
        public const string AntPort3Rs = "Ant Port 3 RS";

        /// <summary>
        /// Both prefixes end in a space so they join a result label directly. For example, Average
        /// plus RmsEvm gives "Average RMS EVM"; without that space the result would be "AverageRMS
        /// EVM".
        /// </summary>
        public const string Average = "Average ";
        public const string Maximum = "Maximum ";
    }
}
