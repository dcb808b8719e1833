/*
 * Holds fixed string keys for display scales, code span, traces, graphs and view switches, so
 * other code can refer to one shared field instead of repeating a literal. The class keeps no
 * state and has no methods, and every member is a public static string read through the type name.
 * Most members are static readonly and are read at run time. The const members are copied into
 * each calling assembly when it is compiled, and they can appear in switch case labels and
 * attribute arguments.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// This file defines naming strings for graphs of Measurement.
    /// 
    /// Change the list of strings to match the needs of Measuremnt.
    /// </summary>
    public class NameStringDisplay
    {
        #region // Display String

        public static readonly string YScaleAutoChangeable = "YScaleAutoChangeable";
        /// <summary>
        /// Field name and stored text differ for the Cdp keys: YScaleDiv holds "CdpYScaleDiv". Code
        /// that compares against stored text must use the value, not the field name.
        /// </summary>
        public static readonly string YScaleDiv = "CdpYScaleDiv";
        public static readonly string YScaleRef = "CdpYScaleRef";
        public static readonly string YScaleRefPos = "CdpYScaleRefPos";
        public static readonly string YScaleAuto = "CdpYScaleAuto";

        /// <summary>
        /// These two are const, so after a change here every assembly that uses them must be
        /// rebuilt, or it keeps the old text.
        /// </summary>
        public const string YScalePerDivisionIQ = "YScalePerDivisionIQ";
        public const string YScalePerDivisionMag = "YScalePerDivisionMag";

        public static readonly string XScaleAutoChangeable = "XScaleAutoChangeable";
        public static readonly string XScaleDiv = "CdpXScaleDiv";
        public static readonly string XScaleRef = "CdpXScaleRef";
        public static readonly string XScaleRefPos = "CdpXScaleRefPos";
        public static readonly string XScaleAuto = "CdpXScaleAuto";

        public static readonly string CodeSpan = "CdpCodeSpan";
        public static readonly string StartCodeNumber = "CdpStartCodeNumber";
        public static readonly string StopCodeNumber = "CdpStopCodeNumber";
        public static readonly string Expand = "CdpExpand";
        public static readonly string NONE = "NONE";

        /// <summary>
        /// The numbered keys are separate fields with their own text, and nothing in this class
        /// maps a number or index onto them.
        /// </summary>
        public static readonly string CodeDomainPower1 = "CodeDomainPower1";
        public static readonly string CodeDomainPower2 = "CodeDomainPower2";
        public static readonly string CodeDomainPower3 = "CodeDomainPower3";
        public static readonly string CodeDomainPower4 = "CodeDomainPower4";
        public static readonly string CodeDomainError = "CodeDomainError";
        public static readonly string ChipPower = "ChipPower";
        public static readonly string SlotPower1 = "SlotPower1";
        public static readonly string SlotPower2 = "SlotPower2";
        public static readonly string SymbolPower1 = "SymbolPower1";
        public static readonly string SymbolPower2 = "SymbolPower2";
        public static readonly string MagErrorInSymbol = "MagErrorInSymbol";
        public static readonly string PhaseErrorInSymbol = "PhaseErrorInSymbol";
        public static readonly string EvmInSymbol = "EvmInSymbol";

        public static readonly string CodeDomainComposite = "CodeDomainComposite";
        public static readonly string CodeDomainCompositeSymbolRate = "CodeDomainCompositeSymbolRate";
        public static readonly string ChipPowerComposite = "ChipPowerComposite";

        /// <summary>
        /// RLNameStringDisplay declares IQCombined, CodeOrder and DemodBitsFormat with the same
        /// text, so both classes yield equal keys for these settings.
        /// </summary>
        public const string IQCombined = "IQCombined";
        public const string CodeOrder = "CodeOrder";
        /// <summary>
        /// Every value in this class is distinct, so no two fields stand for the same key.
        /// </summary>
        public static readonly string GraphCodeDomainPower = "GraphCodeDomainPower";
        public static readonly string GraphCodeDomainMetrics = "GraphCodeDomainMetrics";
        public static readonly string GraphCodeDomainError = "GraphCodeDomainError";
        public static readonly string GraphSymbolMagError = "GraphSymbolMagError";
        public static readonly string GraphSymbolPhaseError = "GraphSymbolPhaseError";
        public static readonly string GraphSymbolEvm = "GraphSymbolEvm";
        public static readonly string GraphSymbolMetrics = "GraphSymbolMetrics";
        public static readonly string GraphSymbolPower = "GraphSymbolPower";
        public static readonly string GraphIqPolar = "GraphIqPolar";
        public static readonly string GraphDemodBits = "GraphDemodBits";

        public const string DemodBitsFormat = "DemodBitsFormat";

        /// <summary>
        /// ViewSwitch, ViewSwitchNum and PageAction are const with no Cdp prefix, and
        /// RLNameStringDisplay holds the same three values.
        /// </summary>
        public const string ViewSwitch = "ViewSwitch";
        public const string ViewSwitchNum = "ViewSwitchNum";

		public const string PageAction = "PageAction";

		#endregion

	}
}
