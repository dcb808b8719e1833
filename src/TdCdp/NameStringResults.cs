/*
 * Defines one public string constant per measurement result name, for scalar results and for array
 * results, with no methods or shared state. Callers use a constant rather than retyping its text,
 * so each name is spelled in one place. C# copies const values into every assembly that uses them
 * at build time, so changing a value means rebuilding those assemblies as well.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BriroDor.Measurements.TdCdp
{
    #region Name Strings for COM results

    // Name Strings for scalar results.
    // These are used to name the data blocks and COM-object trace values,
    // and to identify selected trace results in MultiCdpApp for the answer 
    // format method.
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringResults
    {
        /// <summary>
        /// The value, not the member name, is the text that results are named and identified by.
        /// Renaming the member leaves the stored name unchanged. Editing the quoted text changes it
        /// everywhere the constant is compiled in.
        /// </summary>
        public const string RmsEvm = "RMS EVM";
        public const string PeakEvm = "Peak EVM";
        public const string PeakEvmPos = "Peak EVM Pos";
        public const string MagErrorRms = "Mag Error Rms";
        public const string MagErrorPeak = "Mag Error Peak";
        public const string MagErrorPeakPos = "Mag Error Peak Pos";
        public const string PhaseErrorRms = "Phase Error Rms";
        public const string PhaseErrorPeak = "Phase Error Peak";
        public const string PhaseErrorPeakPos = "Phase Error Peak Pos";
        public const string CodePhaseError = "Code Phase Error";
        public const string NumberOfActiveChannels = "Number Of Active Channels";
        public const string TotalDataPower = "Total Data Power";
        public const string CdpInDbm = "Cdp In Dbm";
        public const string CdpInDb = "Cdp In Db";
        public const string CdeInDbm = "Cde In Dbm";
        public const string CdeInDb = "Cde In Db";
        /// <summary>
        /// A peak position is split into two separate values, code length and code index. For
        /// example, a peak at index 5 of a length-16 code is reported as 16 under the Code Length
        /// name and 5 under the Code Index name.
        /// </summary>
        public const string PeakActiveCde = "Peak Active Cde";
        public const string PeakActiveCdePosCodeLength = "Peak Active Cde Pos Code Length";
        public const string PeakActiveCdePosCodeIndex = "Peak Active Cde Pos Code Index";
        public const string PeakCde = "Peak Cde";
        public const string PeakCdePosCodeLength = "Peak Cde Pos Code Length";
        public const string PeakCdePosCodeIndex = "Peak Cde Pos Code Index";
        public const string NoUser = "No User";
        public const string ModeDetection = "Mode Detection";

        // Name strings for array results.
        // These are used to name the data blocks and COM-object traces in
        // MeasReadFetchResults.
        public const string MeasReadFetchResults = "MEAS/READ/FETC Results";
        public const string IqTraceVector = "IQ Trace Vector";
        public const string ScalarResults = "Scalar Results";
        public const string CodeLengthVector = "Code Length Vector";
        public const string ChannelActiveFlagVector = "Channel Active Flag Vector";
        public const string UnnormalizedCDPVector = "Unnormalized CDP Vector";
        public const string NormalizedCDPVector = "Normalized CDP Vector";
        public const string UnnormalizedCDEVector = "Unnormalized CDE Vector";
        public const string NormalizedCDEVector = "Normalized CDE Vector";
        public const string MagErrorVector = "Mag Error Vector";
        public const string PhaseErrorVector = "Phase Error Vector";
        public const string EvmVector = "EVM Vector";
        public const string UnnormalizedIQPolarVector = "Unnormalized IQ Polar Vector";
        public const string NormalizedIQPolarVector = "Normalized IQ Polar Vector";
        public const string SymbolPowerVector = "Symbol Power Vector";
        public const string DemodBitsVector = "Demod Bits Vector";
        public const string MidambleShiftVector = "Midamble Shift Vector";
        public const string PhaseShiftVector = "Phase Shift Vector";
        /// <summary>
        /// The slash is part of the name, like the slashes in MeasReadFetchResults, so any code
        /// that compares or splits names must keep it as written.
        /// </summary>
        public const string PassFail = "Pass/Fail Result";
        public const string ActuralAcqPoints = "Actural Acq Points";
        public const string ActuralAcqTime = "Actural Acq Time";
        public const string ActuralSampleInterval = "Actural Sample Interval";
        public const string ActuralIFBW = "Actural IFBW";
        public const string ActiveFlag = "Actural Flag";
		public const string SymbolPowerDisplayVector = "Symbol Power Display Vector";
		public const string DisplayCDPVector = "Display CDP Vector";
        public const string DisplayCDEVector = "Display CDE Vector";
        public const string DisplayCDActiveFlagVector = "Display CD Active Flag Vector";
        public const string DisplayCDPBarWidthVector = "Display CDP Bar Width Vector";
        public const string ChipPowerVsTimeVector = "Chip Power Vs Time";
        public const string ChannelListCodeLevelVector = "Channel List Code Level Vector";
        public const string ChannelListCodeIndexVector = "Channel List Code Index Vector";
        public const string ChannelListCdpInDbmVector = "Channel List Cdp In Dbm Vector";
        public const string ChannelListCdpInDbVector = "Channel List Cdp In Db Vector";
        public const string ChannelListCdeInDbVector = "Channel List Cde In Db Vector";
        public const string IPolarVector = "I Polar Trace";
        public const string QPolarVector = "Q Polar Trace";
        public const string IFullPolarVector = "I Full Polar Vector";
        public const string QFullPolarVector = "Q Polar Vector";
        /// <summary>
        /// Unlike the other values, this one has no spaces and is identical to its member name.
        /// </summary>
        public const string PhaseShiftForChannel = "PhaseShiftForChannel";
        /// <summary>
        /// Pairs with MeasReadFetchResults. No two values in this class are equal, and any new
        /// value must also differ from all of them, or two results would share one name.
        /// </summary>
        public const string MeasReadFetchInvalidResults = "MEAS/READ/FETC Invalid Results";
    }

    #endregion

}
