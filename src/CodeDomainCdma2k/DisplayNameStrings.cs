using System;
using System.ComponentModel;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Holds display name strings that we can overwrite the default display name.
    /// </summary>
    [DesignerCategory("")]
    public class DisplayNameStrings
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DisplayNameStrings()
        {
        }

        #region Display names to overwrite the default name

        // Scale

        /// <summary>Y Scale Div</summary>
        public readonly static string YScaleDiv = "CdpYScaleDiv";
        /// <summary>Y Scale Ref</summary>
        public readonly static string YScaleRef = "CdpYScaleRef";
        /// <summary>Y Scale Ref Pos</summary>
        public readonly static string YScaleRefPos = "CdpYScaleRefPos";
        /// <summary>Y Scale Auto</summary>
        public readonly static string YScaleAuto = "CdpYScaleAuto";
        /// <summary>X Scale Div</summary>
        public readonly static string XScaleDiv = "CdpXScaleDiv";
        /// <summary>X Scale Ref</summary>
        public readonly static string XScaleRef = "CdpXScaleRef";
        /// <summary>X Scale Ref Pos</summary>
        public readonly static string XScaleRefPos = "CdpXScaleRefPos";
        /// <summary>X Scale Auto</summary>
        public readonly static string XScaleAuto = "CdpXScaleAuto";
        /// <summary>Code Span in Code Domain Power View measurement</summary>
        public readonly static string CodeSpan = "CdpCodeSpan";
        /// <summary>Start Code Number in Code Domain Power View measurement</summary>
        public readonly static string StartCodeNumber = "CdpStartCodeNumber";
        /// <summary>Stop Code Number in Code Domain Power View Measurement</summary>
        public readonly static string StopCodeNumber = "CdpStopCodeNumber";

        // Code Domain Power
        /// <summary>NONE</summary>
        public readonly static string NONE = "NONE";
        /// <summary>Code Domain Power 1</summary>
        public readonly static string CodeDomainPower1 = "CodeDomainPower1";
        /// <summary>Code Domain Power 2</summary>
        public readonly static string CodeDomainPower2 = "CodeDomainPower2";
        /// <summary>Code Domain Power 3</summary>
        public readonly static string CodeDomainPower3 = "CodeDomainPower3";
        /// <summary>Code Domain Power 4</summary>
        public readonly static string CodeDomainPower4 = "CodeDomainPower4";

        // Code Domain Error
        /// <summary>Code Domain Error</summary>
        public readonly static string CodeDomainError = "CodeDomainError";
        /// <summary>Mag Error in symbol</summary>
        public readonly static string MagErrorInSymbol = "MagErrorInSymbol";
        /// <summary>Phase Error in symbol</summary>
        public readonly static string PhaseErrorInSymbol = "PhaseErrorInSymbol";
        /// <summary>EVM in symbol</summary>
        public readonly static string EvmInSymbol = "EvmInSymbol";
        /// <summary>Symbol Power I- chan</summary>
        public readonly static string SymbolPower1 = "SymbolPower1";
        /// <summary>Symbol Power Q-chan</summary>
        public readonly static string SymbolPower2 = "SymbolPower2";
        /// <summary>Chip Power Composite</summary>
        public readonly static string ChipPowerComposite = "ChipPowerComposite";
        /// <summary>Code Order</summary>
        public readonly static string CodeOrder = "CodeOrder";
        /// <summary>Base Code Length</summary>
        public readonly static string BaseCodeLength = "BaseCodeLength";
        /// <summary>For Top Level Hardkey access, we need another key</summary>
        public readonly static string BaseCodeLengthFP = "BaseCodeLengthFP";
        /// <summary>Composite marker</summary>
        public readonly static string ConsolidatedMarker = "ConsolidatedMarker";

        #endregion Display names to overwrite the default name
    }
}
