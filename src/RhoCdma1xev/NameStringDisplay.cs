using System.ComponentModel;

namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Classs inherits DesignerCategorty attrubute, so that NamedStringDisplay is not exposed
    /// to the user
    /// </summary>
    [DesignerCategory("")]
    public class NameStringDisplay
    {
        //
        // Y scale properties
        //

        // Properties for YScaleIQ
        public const string YScalePerDivisionIQ = "YScalePerDivisionIQ";
        /// <summary>
        /// YScalePerDivisionMag keys the magnitude view's per-division scale apart from
        /// YScaleDivMag. Keep both, because each name is its own key and settings stored under one
        /// are not found under the other.
        /// </summary>
        public const string YScalePerDivisionMag = "YScalePerDivisionMag";
        /// <summary>
        /// These four unsuffixed Y keys have no view suffix. They are the base set, and every other
        /// view repeats the same Div, Ref, RefPos and Auto pattern with its suffix appended.
        /// </summary>
        public const string YScaleDiv = "YScaleDiv";
        public const string YScaleRef = "YScaleRef";
        /// <summary>
        /// RefPos keys the position of the reference on the graticule, while Ref keys its value.
        /// They are separate settings and must keep distinct names.
        /// </summary>
        public const string YScaleRefPos = "YScaleRefPos";
        public const string YScaleAuto = "YScaleAuto";

        // Properties for YScaleMag
        public const string YScaleDivMag = "YScaleDivMag";
        /// <summary>
        /// Each key string equals its constant name, so renaming the string moves any saved value
        /// to a new key and the old value is no longer matched.
        /// </summary>
        public const string YScaleRefMag = "YScaleRefMag";
        public const string YScaleRefPosMag = "YScaleRefPosMag";
        public const string YScaleAutoMag = "YScaleAutoMag";

        // Properties for YScalePhase
        public const string YScaleDivPhase = "YScaleDivPhase";
        public const string YScaleRefPhase = "YScaleRefPhase";
        public const string YScaleRefPosPhase = "YScaleRefPosPhase";
        public const string YScaleAutoPhase = "YScaleAutoPhase";

        // Properties for YScaleEvm
        public const string YScaleDivEvm = "YScaleDivEvm";
        public const string YScaleRefEvm = "YScaleRefEvm";
        public const string YScaleRefPosEvm = "YScaleRefPosEvm";
        public const string YScaleAutoEvm = "YScaleAutoEvm";

        // Properties for YScaleCDP
        public const string YScaleDivCDP = "YScaleDivCDP";
        public const string YScaleRefCDP = "YScaleRefCDP";
        public const string YScaleRefPosCDP = "YScaleRefPosCDP";
        public const string YScaleAutoCDP = "YScaleAutoCDP";

        // Properties for YScaleChipPower
        public const string YScaleDivChipPower = "YScaleDivChipPower";
        public const string YScaleRefChipPower = "YScaleRefChipPower";
        public const string YScaleRefPosChipPower = "YScaleRefPosChipPower";
        public const string YScaleAutoChipPower = "YScaleAutoChipPower";

        // Properties for YScaleIQWF
        public const string YScaleDivIQWF = "YScaleDivIQWF";
        public const string YScaleRefIQWF = "YScaleRefIQWF";
        public const string YScaleRefPosIQWF = "YScaleRefPosIQWF";
        public const string YScaleAutoIQWF = "YScaleAutoIQWF";

        //
        // X scale properties
        //

        // Properties for XScaleIQ
        public const string XScaleDiv = "XScaleDiv";
        /// <summary>
        /// The unsuffixed X keys belong to the IQ view, according to the comment above them.
        /// </summary>
        public const string XScaleRef = "XScaleRef";
        public const string XScaleRefPos = "XScaleRefPos";
        public const string XScaleAuto = "XScaleAuto";

        // Properties for XScaleMag
        public const string XScaleDivMag = "XScaleDivMag";
        public const string XScaleRefMag = "XScaleRefMag";
        public const string XScaleRefPosMag = "XScaleRefPosMag";
        public const string XScaleAutoMag = "XScaleAutoMag";

        // Properties for XScalePhase
        public const string XScaleDivPhase = "XScaleDivPhase";
        public const string XScaleRefPhase = "XScaleRefPhase";
        public const string XScaleRefPosPhase = "XScaleRefPosPhase";
        public const string XScaleAutoPhase = "XScaleAutoPhase";

        // Properties for XScaleEvm
        public const string XScaleDivEvm = "XScaleDivEvm";
        public const string XScaleRefEvm = "XScaleRefEvm";
        public const string XScaleRefPosEvm = "XScaleRefPosEvm";
        public const string XScaleAutoEvm = "XScaleAutoEvm";

        // Properties for XScaleChipPower
        public const string XScaleDivChipPower = "XScaleDivChipPower";
        public const string XScaleRefChipPower = "XScaleRefChipPower";
        public const string XScaleRefPosChipPower = "XScaleRefPosChipPower";
        public const string XScaleAutoChipPower = "XScaleAutoChipPower";

        // Properties for XScaleIQWF
        public const string XScaleDivIQWF = "XScaleDivIQWF";
        public const string XScaleRefIQWF = "XScaleRefIQWF";
        public const string XScaleRefPosIQWF = "XScaleRefPosIQWF";
        public const string XScaleAutoIQWF = "XScaleAutoIQWF";

        // Properties for XScaleCDP
        public const string XScaleDivCDP = "XScaleDivCDP";
        /// <summary>
        /// The CDP X axis defines only Div, Ref and RefPos. No XScaleAutoCDP exists, so code
        /// looking for an X auto key for every view gets none for CDP.
        /// </summary>
        public const string XScaleRefCDP = "XScaleRefCDP";
        public const string XScaleRefPosCDP = "XScaleRefPosCDP";

        //
        // X and Y Marker properties
        //
        public const string XDelta = "X Delta";

        //
        // Properties for CDP view type
        //
        public const string CodeDomainPower = "CDP";
        public static readonly string CodeSpan = "CdpCodeSpan";
        public static readonly string StartCodeNumber = "CdpStartCodeNumber";
        public static readonly string StopCodeNumber = "CdpStopCodeNumber";
        public static readonly string Expand = "CdpExpand";

        //
        // Properties for ChipPower view type
        //
        public static readonly string ChipPower = "ChipPower";

        //
        // Properties for IQ Waveform view type
        //
        public static readonly string IQWaveform = "IQWF";

        // dirty flag for QPSK settings
        public const string DirtyFlag = "DirtyFlag";

        /// <summary>
        /// These are the setings that control whether or not the Y-Auto button will work.
        /// In CDP view, result start code is the only setting preventing it from autoing
        /// </summary>
        public const string YScaleAutoChangeableMag = "YScaleAutoChangeableMag";
        /// <summary>
        /// Each YScaleAutoChangeable key is paired with the YScaleAuto key of the same suffix
        /// above. The IQ view has no such entry.
        /// </summary>
        public const string YScaleAutoChangeablePhase = "YScaleAutoChangeablePhase";
        public const string YScaleAutoChangeableCDP = "YScaleAutoChangeableCDP";
        public const string YScaleAutoChangeableChipPower = "YScaleAutoChangeableChipPower";
        public const string YScaleAutoChangeableEvm = "YScaleAutoChangeableEvm";
        public const string YScaleAutoChangeableIQWF = "YScaleAutoChangeableIQWF";

    }
}
