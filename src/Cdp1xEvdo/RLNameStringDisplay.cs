/*
 * Holds fixed string keys for display scales, code span, traces, graphs, markers and view switches
 * of the RL variant. Each key it shares with NameStringDisplay has the same text in both classes.
 * It lacks SlotPower1, SlotPower2 and the two YScalePerDivision keys, and it adds
 * ConsolidatedMarker and DirtyFlag. Most keys are static readonly and are read at run time, while
 * the const keys are copied into callers at compile time.
 */
using System.ComponentModel;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// This file defines naming strings for graphs of Measurement.
    /// 
    /// Change the list of strings to match the needs of Measuremnt.
    /// </summary>
    [DesignerCategory("")]
    public class RLNameStringDisplay
    {
        #region // Display String

        public static readonly string YScaleAutoChangeable = "YScaleAutoChangeable";
        /// <summary>
        /// Several values carry a Cdp prefix that the field name lacks. Code that compares stored
        /// text must use the value, such as "CdpYScaleDiv", not the field name.
        /// </summary>
        public static readonly string YScaleDiv = "CdpYScaleDiv";
        public static readonly string YScaleRef = "CdpYScaleRef";
        public static readonly string YScaleRefPos = "CdpYScaleRefPos";
        public static readonly string YScaleAuto = "CdpYScaleAuto";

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

        public static readonly string CodeDomainPower1 = "CodeDomainPower1";
        public static readonly string CodeDomainPower2 = "CodeDomainPower2";
        public static readonly string CodeDomainPower3 = "CodeDomainPower3";
        public static readonly string CodeDomainPower4 = "CodeDomainPower4";
        public static readonly string CodeDomainError = "CodeDomainError";
        public static readonly string ChipPower = "ChipPower";
        /// <summary>
        /// The symbol power keys follow ChipPower directly, since this class has no slot power
        /// keys.
        /// </summary>
        public static readonly string SymbolPower1 = "SymbolPower1";
        public static readonly string SymbolPower2 = "SymbolPower2";
        public static readonly string MagErrorInSymbol = "MagErrorInSymbol";
        public static readonly string PhaseErrorInSymbol = "PhaseErrorInSymbol";
        public static readonly string EvmInSymbol = "EvmInSymbol";

        public static readonly string CodeDomainComposite = "CodeDomainComposite";
        public static readonly string CodeDomainCompositeSymbolRate = "CodeDomainCompositeSymbolRate";
        public static readonly string ChipPowerComposite = "ChipPowerComposite";

        /// <summary>
        /// CodeOrder, IQCombined and DemodBitsFormat are const, so their text is compiled into each
        /// calling assembly and changing it needs those assemblies rebuilt.
        /// </summary>
        public const string CodeOrder = "CodeOrder";

        public const string IQCombined = "IQCombined";

        public const string DemodBitsFormat = "DemodBitsFormat";
        /// <summary>
        /// ConsolidatedMarker is declared only in this class, and NameStringDisplay has no marker
        /// key.
        /// </summary>
        public static readonly string ConsolidatedMarker = "ConsolidatedMarker";

        /// <summary>
        /// All values in this class are distinct, so no two fields stand for the same key.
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


        #endregion

        /// <summary>
        /// These four sit after the region ends. A region only groups lines in the editor, so they
        /// are accessed exactly like the keys above.
        /// </summary>
        public const string ViewSwitch = "ViewSwitch";
        public const string ViewSwitchNum = "ViewSwitchNum";
        /// <summary>
        /// DirtyFlag appears only in this class, and ViewSwitch, ViewSwitchNum and PageAction match
        /// NameStringDisplay.
        /// </summary>
        public const string DirtyFlag = "DirtyFlag";
		public const string PageAction = "PageAction";
	}
}
