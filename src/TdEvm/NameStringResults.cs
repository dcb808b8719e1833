/*
 * Defines a fixed set of string constants that name measurement results: averaged and maximum
 * scalar statistics, per-code and per-slot vectors, channel power view lists, polar traces and
 * pass/fail outcomes. The class holds no state and has no methods. Each value is a C# const, so
 * the compiler copies it into every assembly that references it, and a changed value reaches those
 * callers only after they are rebuilt. The string itself identifies a result, so the text must
 * stay exactly as written for any lookup by name to keep matching.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace BriroDor.Measurements.TdEvm
{
    /// <summary>
    /// This class is used to set the name and the string value of the result.
    /// For example, if the result is an enum, then we need to define what the enum means.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringResults
    {
        /// <summary>
        /// From here down to TimeOffsetMax, names come in Avg then Max pairs for one quantity, and
        /// the two values of a pair differ only in their last word, for example "Rho Avg" and "Rho
        /// Max".
        /// </summary>
        public const string RhoAvg = "Rho Avg";
        public const string RhoMax = "Rho Max";
        public const string RmsEvmAvg = "RMS EVM Avg";
        public const string RmsEvmMax = "RMS EVM Max";
        public const string PeakEvmAvg = "Peak EVM Avg";
        public const string PeakEvmMax = "Peak EVM Max";
        public const string MagErrorAvg = "Mag Error Avg";
        public const string MagErrorMax = "Mag Error Max";
        public const string PeakMagErrorAvg = "Peak Mag Error Avg";
        public const string PeakMagErrorMax = "Peak Mag Error Max";
        public const string PhaseErrorAvg = "Phase Error Avg";
        public const string PhaseErrorMax = "Phase Error Max";
        public const string PeakPhaseErrorAvg = "Peak Phase Error Avg";
        public const string PeakPhaseErrorMax = "Peak Phase Error Max";
        public const string PeakCdeAvg = "Peak Cde Avg";
        public const string PeakCdeMax = "Peak Cde Max";
        public const string PeakActiveCdeAvg = "Peak Active Cde Avg";
        public const string PeakActiveCdeMax = "Peak Active Cde Max";
        /// <summary>
        /// The identifier abbreviates Frequency but the value spells it out, so any text comparison
        /// has to use the value "Frequency Error Avg" and not a form built from the identifier.
        /// </summary>
        public const string FreqErrorAvg = "Frequency Error Avg";
        public const string FreqErrorMax = "Frequency Error Max";
        public const string IqOffsetAvg = "I/Q Offset Avg";
        public const string IqOffsetMax = "I/Q Offset Max";
        public const string QuadErrorAvg = "Quad Error Avg";
        public const string QuadErrorMax = "Quad Error Max";
        public const string GainImbalanceAvg = "Gain Imbalance Avg";
        public const string GainImbalanceMax = "Gain Imbalance Max";
        public const string TimeOffsetAvg = "Time Offset Avg";
        public const string TimeOffsetMax = "Time Offset Max";
        
        /// <summary>
        /// These name where Peak Cde occurred, split into a code length and a code index; the two
        /// Peak Active Cde names below use the same split.
        /// </summary>
        public const string PeakCdePosCodeLength = "Peak Cde Pos Code Length";
        public const string PeakCdePosCodeIndex = "Peak Cde Pos Code Index";
        public const string PeakActiveCdePosCodeLength = "Peak Active Cde Pos Code Length";
        public const string PeakActiveCdePosCodeIndex = "Peak Active Cde Pos Code Index";
        public const string NumberOfActiveChannels = "Number Of Active Channels";
        public const string TotalDataPower = "Total Data Power";
        /// <summary>
        /// Cdp and Cde each get a dBm name and a dB name, and the value ends with the same unit
        /// word as the identifier.
        /// </summary>
        public const string CdpInDbm = "Cdp In Dbm";
        public const string CdpInDb = "Cdp In Db";
        public const string CdeInDbm = "Cde In Dbm";
        public const string CdeInDb = "Cde In Db";
        
        // for peak Cde and others values
        public const string PeakActiveCde = "Peak Active Cde";
        /// <summary>
        /// Active Cde and plain Cde each have three names in the same order: the plain name, a
        /// Length name and a No name.
        /// </summary>
        public const string LengthPeakActiveCde = "Length Peak Active Cde";
        public const string NoPeakActiveCde = "No Peak Active Cde";
        public const string PeakCde = "Peak Cde";
        public const string LengthPeakCde = "Length Peak Cde";
        public const string NoPeakCde = "No Peak Cde";
        
        public const string NoUser = "No User";

        #region PSA compatible SCPI results name

        #region Complex vector results
        /// <summary>
        /// it is for MEAS/READ/FETC complex vector results
        /// </summary>
        public const string MeasReadFetchResults = "MEAS/READ/FETC Results";
        /// <summary>
        /// Grouped with the complex vector results, alongside the MEAS/READ/FETC results name
        /// above.
        /// </summary>
        public const string IqTraceVector = "IQ Trace Vector";
        #endregion

        #region Scalar results
        /// <summary>
        /// it is for MEAS/READ/FETC Scalar results
        /// </summary>
        public const string ScalarResults = "Scalar Results";
        #endregion

        #region Double and integer array results
        /// <summary>
        /// it is for MEAS/READ/FETC Double results
        /// </summary>
        public const string FilteredSubframeVector = "Filterd Subframe Vector";
        /// <summary>
        /// Unnormalized and normalized forms of the same IQ polar data get separate names, so a
        /// caller picks one explicitly; the CDP vectors below are split the same way.
        /// </summary>
        public const string UnnormalizedIQPolarVector = "Unnormalized IQ Polar Vector";
        public const string NormalizedIQPolarVector = "Normalized IQ Polar Vector";
        public const string MagErrorVector = "Mag Error Vector";
        public const string PhaseErrorVector = "Phase Error Vector";
        public const string EvmVector = "EVM Vector";
        public const string CodeLengthVector = "Code Length Vector";
        public const string ChannelActiveFlagVector = "Channel Active Flag Vector";
        public const string UnnormalizedCDPVector = "Unnormalized CDP Vector";
        public const string NormalizedCDPVector = "Normalized CDP Vector";
        public const string NormalizedCDEVector = "Normalized CDE Vector";
        public const string TotalPowerVector = "Total Power Vector";
        public const string MidamblePowerVector = "Midamble Power Vector";
        /// <summary>
        /// Data power has two numbered names, kept next to total and midamble power.
        /// </summary>
        public const string DataPower1Vector = "Data Power1 Vector";
        public const string DataPower2Vector = "Data Power2 Vector";
        public const string TimeOffsetVector = "Time Offset Vector";
        /// <summary>
        /// Distinct from the enum result PassFail further down, whose value is "Pass/Fail Result",
        /// so the two strings never collide.
        /// </summary>
        public const string PassFailVector = "Pass/Fail Vector";
        public const string TimeSlotActiveFlagVector = "Time Slot Active Flag Vector";
        public const string PhaseShiftVector = "Phase Shift Vector";
        #endregion

        #region Enum results
        /// <summary>
        /// it is for MEAS/READ/FETC enum results
        /// </summary>
        public const string PassFail = "Pass/Fail Result";
        #endregion

        #region double result
        /// <summary>
        /// it is for MEAS/READ/FETC Double results
        /// </summary>
        public const string ActuralAcqPoints = "Actural Acq Points";
        /// <summary>
        /// Each value, character for character, is the key, so code should match through these
        /// constants rather than retyped text.
        /// </summary>
        public const string ActuralAcqTime = "Actural Acq Time";
        public const string ActuralSampleInterval = "Actural Sample Interval";
        public const string ActuralIFBW = "Actural IFBW";
        #endregion

        #region Chan Power view
        /// <summary>
        /// The display names cover the CDP bars, their active flags and their widths. The channel
        /// list names give code level, code index, Cdp in dBm, Cdp in dB and Cde in dB.
        /// </summary>
        public const string DisplayCDPVector = "Display CDP Vector";
        public const string DisplayCDActiveFlagVector = "Display CD Active Flag Vector";
        public const string DisplayCDPBarWidthVector = "Display CDP Bar Width Vector";
        public const string ChannelListCodeLevelVector = "Channel List Code Level Vector";
        public const string ChannelListCodeIndexVector = "Channel List Code Index Vector";
        public const string ChannelListCdpInDbmVector = "Channel List Cdp In Dbm Vector";
        public const string ChannelListCdpInDbVector = "Channel List Cdp In Db Vector";
        public const string ChannelListCdeInDbVector = "Channel List Cde In Db Vector";
        #endregion

        /// <summary>
        /// Placed inside the PSA-compatible region but outside the Chan Power view block above.
        /// </summary>
        public const string CdpMidambleShiftVector = "Cdp Midamble Shift Vector";
        #endregion
        
        #region resutls for polar vector and full polar vector
        public const string IPolarVector = "I Polar Trace";
        public const string QPolarVector = "Q Polar Trace";
        public const string IFullPolarVector = "I Full Polar Vector";
        public const string QFullPolarVector = "Q Polar Vector";
        #endregion

        // for capturedRF
        public const string CapturedRF = "Captured RF";

        /// <summary>
        /// This is the only value here with no spaces, and it equals its identifier exactly.
        /// </summary>
        public const string PhaseShiftForChannel = "PhaseShiftForChannel";

        // for invalid results
        public const string MeasReadFetchInvalidResults = "MEAS/READ/FETC Invalid Results";

    }
}
