/*
 * Holds a fixed catalogue of string names and nothing else, since no code here reads, builds or
 * changes them. Most entries follow one pattern: an X or Y axis prefix, then Div, Ref, RefPos or
 * Auto, then an optional Mag, Phase, Evm or CDP suffix, with the value spelled exactly as the
 * field name.
 */
using System;
using System.ComponentModel;

namespace BriroDor.Measurements.RLRhoCdma1xev {
    [DesignerCategory("")]
    public class NameStringDisplay {
        #region Constants

        public const String YScalePerDivisionIQ = "YScalePerDivisionIQ";
        public const String YScalePerDivisionMag = "YScalePerDivisionMag";

        /// <summary>
        /// In this unsuffixed Y block and the suffixed blocks below, a key is the base name plus
        /// its suffix. For example, YScaleRef plus Mag gives YScaleRefMag.
        /// </summary>
        public const String YScaleDiv = "YScaleDiv";
        public const String YScaleRef = "YScaleRef";
        public const String YScaleRefPos = "YScaleRefPos";
        public const String YScaleAuto = "YScaleAuto";

        public const String YScaleDivMag = "YScaleDivMag";
        public const String YScaleRefMag = "YScaleRefMag";
        public const String YScaleRefPosMag = "YScaleRefPosMag";
        public const String YScaleAutoMag = "YScaleAutoMag";

        public const String YScaleDivPhase = "YScaleDivPhase";
        public const String YScaleRefPhase = "YScaleRefPhase";
        public const String YScaleRefPosPhase = "YScaleRefPosPhase";
        public const String YScaleAutoPhase = "YScaleAutoPhase";

        public const String YScaleDivEvm = "YScaleDivEvm";
        public const String YScaleRefEvm = "YScaleRefEvm";
        public const String YScaleRefPosEvm = "YScaleRefPosEvm";
        public const String YScaleAutoEvm = "YScaleAutoEvm";

        public const String YScaleDivCDP = "YScaleDivCDP";
        public const String YScaleRefCDP = "YScaleRefCDP";
        public const String YScaleRefPosCDP = "YScaleRefPosCDP";
        public const String YScaleAutoCDP = "YScaleAutoCDP";

        /// <summary>
        /// The X axis keys follow the same block layout as the Y keys.
        /// </summary>
        public const String XScaleDiv = "XScaleDiv";
        public const String XScaleRef = "XScaleRef";
        public const String XScaleRefPos = "XScaleRefPos";
        public const String XScaleAuto = "XScaleAuto";

        public const String XScaleDivMag = "XScaleDivMag";
        public const String XScaleRefMag = "XScaleRefMag";
        public const String XScaleRefPosMag = "XScaleRefPosMag";
        public const String XScaleAutoMag = "XScaleAutoMag";

        public const String XScaleDivPhase = "XScaleDivPhase";
        public const String XScaleRefPhase = "XScaleRefPhase";
        public const String XScaleRefPosPhase = "XScaleRefPosPhase";
        public const String XScaleAutoPhase = "XScaleAutoPhase";

        public const String XScaleDivEvm = "XScaleDivEvm";
        public const String XScaleRefEvm = "XScaleRefEvm";
        public const String XScaleRefPosEvm = "XScaleRefPosEvm";
        public const String XScaleAutoEvm = "XScaleAutoEvm";

        public const String XScaleDivCDP = "XScaleDivCDP";
        public const String XScaleRefCDP = "XScaleRefCDP";
        public const String XScaleRefPosCDP = "XScaleRefPosCDP";
        /// <summary>
        /// Unlike the entries above, this value differs from its field name and contains a space,
        /// so the field name cannot be recovered from the value.
        /// </summary>
        public const String XDelta = "X Delta";
        /// <summary>
        /// These four are static readonly rather than const, so callers read each value at run time
        /// instead of having it copied into their own compiled code. Their values carry a Cdp
        /// prefix that the field names lack.
        /// </summary>
        public readonly static string CodeSpan = "CdpCodeSpan";
        public readonly static string StartCodeNumber = "CdpStartCodeNumber";
        public readonly static string StopCodeNumber = "CdpStopCodeNumber";
        public readonly static string Expand = "CdpExpand";

        /// <summary>
        /// This value equals the CDP suffix used in the scale keys above.
        /// </summary>
        public const String CodeDomainPower = "CDP";
        public const String DirtyFlag = "DirtyFlag";
        #endregion  // Constants
    }
}
