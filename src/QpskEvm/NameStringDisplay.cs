/*
 * Holds string keys for display settings. Within each axis the Y and X settings come in groups of
 * four (division, reference value, reference position, auto), one unsuffixed group and one each
 * suffixed Mag, Phase and Evm.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.QpskEvm
{
    [DesignerCategory("")]
    public class NameStringDisplay
    {
        /// <summary>
        /// The view selector key and its numeric counterpart.
        /// </summary>
        public const string ViewSwitch = "ViewSwitch";
        public const string ViewSwitchNum = "ViewSwitchNum";
        public const string YScaleDiv = "YScaleDiv";
        public const string YScaleRef = "YScaleRef";
        public const string YScaleRefPos = "YScaleRefPos";
        public const string YScaleAuto = "YScaleAuto";

        /// <summary>
        /// Magnitude-error view variant of the Y group above.
        /// </summary>
        public const string YScaleDivMag = "YScaleDivMag";
        public const string YScaleRefMag = "YScaleRefMag";
        public const string YScaleRefPosMag = "YScaleRefPosMag";
        public const string YScaleAutoMag = "YScaleAutoMag";

        /// <summary>
        /// Phase-error view variant.
        /// </summary>
        public const string YScaleDivPhase = "YScaleDivPhase";
        public const string YScaleRefPhase = "YScaleRefPhase";
        public const string YScaleRefPosPhase = "YScaleRefPosPhase";
        public const string YScaleAutoPhase = "YScaleAutoPhase";

        /// <summary>
        /// EVM view variant; YScaleDivEvmDepInfo and YScaleRefEvmDepInfo adjust a division and
        /// reference of this kind.
        /// </summary>
        public const string YScaleDivEvm = "YScaleDivEvm";
        public const string YScaleRefEvm = "YScaleRefEvm";
        public const string YScaleRefPosEvm = "YScaleRefPosEvm";
        public const string YScaleAutoEvm = "YScaleAutoEvm";

        /// <summary>
        /// X-axis counterparts, with the same four members and suffixes as the Y groups.
        /// </summary>
        public const string XScaleDiv = "XScaleDiv";
        public const string XScaleRef = "XScaleRef";
        public const string XScaleRefPos = "XScaleRefPos";
        public const string XScaleAuto = "XScaleAuto";

        public const string XScaleDivMag = "XScaleDivMag";
        public const string XScaleRefMag = "XScaleRefMag";
        public const string XScaleRefPosMag = "XScaleRefPosMag";
        public const string XScaleAutoMag = "XScaleAutoMag";

        public const string XScaleDivPhase = "XScaleDivPhase";
        public const string XScaleRefPhase = "XScaleRefPhase";
        public const string XScaleRefPosPhase = "XScaleRefPosPhase";
        public const string XScaleAutoPhase = "XScaleAutoPhase";

        public const string XScaleDivEvm = "XScaleDivEvm";
        public const string XScaleRefEvm = "XScaleRefEvm";
        public const string XScaleRefPosEvm = "XScaleRefPosEvm";
        public const string XScaleAutoEvm = "XScaleAutoEvm";
        /// <summary>
        /// These three values equal QpskEvmMarkerNameStrings.DispChipOffset, DispChipInterval and
        /// DispInterpolation, under which the marker handler fetches its parameters, so they must
        /// change together.
        /// </summary>
        public const string ChipOffset = "ChipOffset";
        public const string IqChips = "IqChips";
        public const string Interpolation = "Interpolation";
        /// <summary>
        /// Use in IqView ONLY
        /// </summary>
        public const string FortyfiveDegRot = "45DegRot"; 
        public const string FullVector = "FullVector";
        public const string VecConstln = "VecAndConstln";
        /// <summary>
        /// Use in Evm, MagErr, PhErr, EvmIq View 
        /// </summary>
        public const string ChipOffsetArray = "ChipOffsetArray";
        /// <summary>
        /// The Array keys pair with the single keys of the same stem above.
        /// </summary>
        public const string IqChipsArray = "IqChipsArray";
        public const string InterpolationArray = "InterpolationArray";
        /// <summary>
        /// Use in IqView ONLY
        /// </summary>
        public const string FortyfiveDegRotArray = "45DegRotArray"; 
        /// <summary>
        /// Use in Fsk Error View ONLY
        /// </summary>
        public const string FullVectorArray = "FullVectorArray";
        public const string VecConstlnArray = "VecAndConstlnArray";
        /// <summary>
        /// The only key here whose value contains a space.
        /// </summary>
        public const string XDelta = "X Delta";
    }

}
