/*
 * Holds string constants for display settings: trace names, per-trace X and Y scale settings,
 * trace views, code span and time settings. Each constant's string value, not its identifier, is
 * what callers pass, and const values are compiled into callers, so changing one needs a rebuild
 * of the code that uses it. The later groups use spaced, human-readable text instead of
 * identifier-like text.
 */
using System;

namespace BriroDor.Measurements.CombinedWcdma
{
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringDisplay
    {
        /// <summary>
        /// Names of the result traces these display settings apply to.
        /// </summary>
        public const string EVM = "EVM";

        public const string MagError = "MagError";
        public const string PhaseError = "PhaseError";

        public const string SlotCDE = "SlotCDE";
        public const string SlotFreqError = "SlotFreqError";
        public const string SlotEVM = "SlotEVM";

        public const string CDP = "CDP";

        /// <summary>
        /// Keys for the view selector and its numeric form.
        /// </summary>
        public const string ViewSwitch = "ViewSwitch";
        public const string ViewSwitchNum = "ViewSwitchNum";

        /// <summary>
        /// Y scale keys with no suffix; the Mag, Phase and Evm groups below repeat the same four
        /// settings (division, reference, reference position, auto) for each trace.
        /// </summary>
        public const string YScaleDiv = "YScaleDiv";
        public const string YScaleRef = "YScaleRef";
        public const string YScaleRefPos = "YScaleRefPos";
        public const string YScaleAuto = "YScaleAuto";

        public const string YScaleDivMag = "YScaleDivMag";
        public const string YScaleRefMag = "YScaleRefMag";
        public const string YScaleRefPosMag = "YScaleRefPosMag";
        public const string YScaleAutoMag = "YScaleAutoMag";

        public const string YScaleDivPhase = "YScaleDivPhase";
        public const string YScaleRefPhase = "YScaleRefPhase";
        public const string YScaleRefPosPhase = "YScaleRefPosPhase";
        public const string YScaleAutoPhase = "YScaleAutoPhase";

        public const string YScaleDivEvm = "YScaleDivEvm";
        public const string YScaleRefEvm = "YScaleRefEvm";
        public const string YScaleRefPosEvm = "YScaleRefPosEvm";
        public const string YScaleAutoEvm = "YScaleAutoEvm";

        /// <summary>
        /// X scale keys follow the same four-setting pattern and the same trace suffixes as the Y
        /// scale keys.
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
        /// Trace view keys, each paired below with an Array form whose value adds "Array".
        /// </summary>
        public const string ChipOffset = "ChipOffset";
        public const string IqChips = "IqChips";
        public const string Interpolation = "Interpolation";
        /// <summary>
        /// The value starts with a digit, so it cannot match the identifier; code that needs the
        /// key must use the constant, not the name.
        /// </summary>
        public const string FortyfiveDegRot = "45DegRot";
        public const string FullVector = "FullVector";
        public const string VecConstln = "VecAndConstln";

        public const string ChipOffsetArray = "ChipOffsetArray";
        public const string IqChipsArray = "IqChipsArray";
        public const string InterpolationArray = "InterpolationArray";
        public const string FortyfiveDegRotArray = "45DegRotArray";
        public const string FullVectorArray = "FullVectorArray";
        public const string VecConstlnArray = "VecAndConstlnArray";

        public const string XDelta = "X Delta";

        /// <summary>
        /// Code domain scale keys: each value names the setting and then the trace pairing it
        /// belongs to, such as CDE with EVM or CDE with FreqError.
        /// </summary>
        public const string YScaleRefCdeCde = "Y Scale Ref CDE/CDE";
        public const string YScaleRefCdeEvm = "Y Scale Ref CDE/EVM";
        public const string YScaleRefCdeFreq = "Y Scale Ref CDE/FreqError";
        public const string YScaleRefCdp = "Y Scale Ref CDP";


        public const string YScaleDivCdeCde = "Y Scale/Div CDE";
        public const string YScaleDivCdeEvm = "Y Scale Div CDE/EVM";
        public const string YScaleDivCdeFreq = "Y Scale Div CDE/FreqError";
        public const string YScaleDivCdp = "Y Scale Div CDP";

        public const string YScaleRefPosCdeCde = "Y Scale RefPos CDE";
        public const string YScaleRefPosCdeEvm = "Y Scale RefPos CDE/EVM";
        public const string YScaleRefPosCdeFreq = "Y Scale RefPos CDE/FreqError";

        public const string YScaleAutoCdeCde = "Y Scale Auto CDE";
        public const string YScaleAutoCdeEvm = "Y Scale Auto CDE/EVM";
        public const string YScaleAutoCdeFreq = "Y Scale Auto CDE/FreqError";

        /// <summary>
        /// Code span limits, the expand setting and the time offset unit, written as readable
        /// phrases.
        /// </summary>
        public const string StartCodeNumber = "Code Span Start Code Number";
        public const string StopCodeNumber = "Code Span Stop Code Number";
        public const string Expand = "Code Domain Expand";
        public const string TimeOffsetUnit = "Time Offset Unit";

        /// <summary>
        /// The value contains a slash, so it is free text rather than an identifier-shaped key.
        /// </summary>
        public const string PointsPerChip = "Points/Chip";
        public const string FrequencyIndex = "FrequencyIndex";
    }
}
