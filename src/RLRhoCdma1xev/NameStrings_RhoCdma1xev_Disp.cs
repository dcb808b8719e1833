/*
 * Holds two parallel sets of string constants for the rho display settings. The first set is
 * identifier-style strings that start with "RhoCdma1xev_Disp", and the second is shorter
 * plain-text labels such as "Chip Offset". The class holds only these constants and has no
 * behavior. Because they are const, their values are copied into each referencing assembly at
 * build time, so an edited value takes effect only in code rebuilt against it.
 */
using System;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public class NameStrings_RhoCdma1xev_Disp
    {
        /// <summary>
        /// Every value in this group carries the prefix. ViewDisplay_Number has no matching label
        /// below, and PointsPerChip in the label group has no prefixed counterpart here.
        /// </summary>
        public const string RhoCdma1xev_Disp_ViewDisplay = "RhoCdma1xev_Disp_View Display";
        public const string RhoCdma1xev_Disp_ViewDisplay_Number = "RhoCdma1xev_Disp_View Display Number";
        public const string RhoCdma1xev_Disp_DiaplayChannelType = "RhoCdma1xev_Disp_Diaplay Channel Type";
        public const string RhoCdma1xev_Disp_IQPolarVecConstln = "RhoCdma1xev_Disp_IQ Polar Vec Constln";
        public const string RhoCdma1xev_Disp_ChipOffset = "RhoCdma1xev_Disp_Chip Offset";
        public const string RhoCdma1xev_Disp_IQChips = "RhoCdma1xev_Disp_IQ Chips";
        public const string RhoCdma1xev_Disp_Interpolation = "RhoCdma1xev_Disp_Interpolation";
        public const string RhoCdma1xev_Disp_Rot45degree = "RhoCdma1xev_Disp_Rot 45 degree";
        public const string RhoCdma1xev_Disp_FullVector = "RhoCdma1xev_Disp_Full Vector";        
        public const string RhoCdma1xev_Disp_ChipDescrambling = "RhoCdma1xev_Disp_Chip Descrambling";
        public const string RhoCdma1xev_Disp_CodeOrder = "RhoCdma1xev_Disp_Code Order";
        public const string RhoCdma1xev_Disp_IQCombinedPowerBar = "RhoCdma1xev_Disp_I/Q Combined Power Bar";
        public const string RhoCdma1xev_Disp_ConsolidatedMarker = "RhoCdma1xev_Disp Consolidated Marker";
        public const string RhoCdma1xev_Disp_CodeOrderLastLook = "RhoCdma1xev_Disp_Code Order LastLook";
        public const string RhoCdma1xev_Disp_IQCombinedPowerBarLastLook = "RhoCdma1xev_Disp_I/Q Combined Power Bar LastLook";
        //----STRS-----//
        public const string IHexString = "IHexString";
        public const string QHexString = "QHexString";

        /// <summary>
        /// Labels here omit the prefix. Several equal the text after the prefix above (for example
        /// "Chip Offset"), but the DiaplayChannelType label reads "Display Channel Type", so one
        /// set cannot be produced from the other by trimming the prefix.
        /// </summary>
        public const string RhoCdma1xev_Disp_ViewDisplay_Display = "View Display";
        public const string RhoCdma1xev_Disp_DiaplayChannelType_Display = "Display Channel Type";
        public const string RhoCdma1xev_Disp_IQPolarVecConstln_Display = "IQ Polar Vec Constln";
        public const string RhoCdma1xev_Disp_ChipOffset_Display = "Chip Offset";
        public const string RhoCdma1xev_Disp_IQChips_Display = "IQ Chips";
        public const string RhoCdma1xev_Disp_Rot45degree_Display = "Rot 45 degree";
        public const string RhoCdma1xev_Disp_Interpolation_Display = "Interpolation";
        public const string RhoCdma1xev_Disp_FullVector_Display = "Full Vector";
        public const string RhoCdma1xev_Disp_ChipDescrambling_Display = "Chip Descrambling";        
        public const string RhoCdma1xev_Disp_PointsPerChip = "Points per Chip";
        public const string RhoCdma1xev_Disp_CodeOrder_Display = "Code Order";
        public const string RhoCdma1xev_Disp_IQCombinedPowerBar_Display = "I/Q Combined Power Bar";
        public const string RhoCdma1xev_Disp_ConsolidatedMarker_Display = "Consolidated Marker";
        /// <summary>
        /// Unit-style text "Chips", kept separate from the "IQ Chips" label above.
        /// </summary>
        public const string RhoCdma1xev_Disp_IQChips_Chips = "Chips";
    }
}
