/*
 * Gathers string constants for the WCDMA Rho screens: view titles and annotations, X and Y scale
 * settings for each trace type, I/Q error view options with their array variants, and code domain
 * scale, span and display labels. The class has only constants and no behavior. Values from EVM
 * through VecConstlnArray are compact CamelCase keys, mostly equal to their constant names. From
 * XDelta onward the values are spaced, readable labels.
 */
using BriroDor.Graph.DrawEngine;
using System;

namespace BriroDor.Measurements.WcdmaRho
{
	[System.ComponentModel.DesignerCategory("")]
	public class NameStringDisplay
	{
		//Screen Title & Annotation
		public const string EVM = "EVM";
		/// <summary>
		/// Title names for the magnitude and phase error views, beside EVM.
		/// </summary>
		public const string MagError = "MagError";
		public const string PhaseError = "PhaseError";

		/// <summary>
		/// Slot-based views for code domain error, EVM and frequency error.
		/// </summary>
		public const string SlotCDE = "SlotCDE";
		public const string SlotEVM = "SlotEVM";
        public const string SlotFreqError = "SlotFreqError";

		//Others
		public const string CDP = "CDP";
		/// <summary>
		/// ViewSwitch and ViewSwitchNum are kept apart by the "Num" suffix alone.
		/// </summary>
		public const string ViewSwitch = "ViewSwitch";
		public const string ViewSwitchNum = "ViewSwitchNum";

		//YScale
		public const string YScaleDiv = "YScaleDiv";
		/// <summary>
		/// Base set of four Y scale settings: per-division, reference, reference position and auto.
		/// </summary>
		public const string YScaleRef = "YScaleRef";
		public const string YScaleRefPos = "YScaleRefPos";
		public const string YScaleAuto = "YScaleAuto";

		/// <summary>
		/// The same four Y scale settings with a "Mag" suffix for the magnitude error view.
		/// </summary>
		public const string YScaleDivMag = "YScaleDivMag";
		public const string YScaleRefMag = "YScaleRefMag";
		public const string YScaleRefPosMag = "YScaleRefPosMag";
		public const string YScaleAutoMag = "YScaleAutoMag";

		/// <summary>
		/// Phase view Y scale settings follow the same suffix pattern.
		/// </summary>
		public const string YScaleDivPhase = "YScaleDivPhase";
		public const string YScaleRefPhase = "YScaleRefPhase";

		public const string YScaleRefPosPhase = "YScaleRefPosPhase";
		public const string YScaleAutoPhase = "YScaleAutoPhase";

		/// <summary>
		/// EVM view Y scale settings use "Evm" as the suffix.
		/// </summary>
		public const string YScaleDivEvm = "YScaleDivEvm";
		public const string YScaleRefEvm = "YScaleRefEvm";
		public const string YScaleRefPosEvm = "YScaleRefPosEvm";
		public const string YScaleAutoEvm = "YScaleAutoEvm";

		//Xscale
		public const string XScaleDiv = "XScaleDiv";
		/// <summary>
		/// The X scale group follows the Y scale layout: base, Mag, Phase and Evm sets.
		/// </summary>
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

        //I/Q Error
        public const string ChipOffset = "ChipOffset";
		/// <summary>
		/// I/Q error view options, each paired below with an "Array" key.
		/// </summary>
		public const string IqChips = "IqChips";
		public const string Interpolation = "Interpolation";
		/// <summary>
		/// A C# identifier cannot start with a digit, so the name spells out "Fortyfive" while the
		/// value begins with "45".
		/// </summary>
		public const string FortyfiveDegRot = "45DegRot";
		public const string FullVector = "FullVector";
		/// <summary>
		/// Name and value differ here, so a search by value must use "VecAndConstln".
		/// </summary>
		public const string VecConstln = "VecAndConstln";

		/// <summary>
		/// Each array key is its single key's value plus "Array", for example "ChipOffset" becomes
		/// "ChipOffsetArray".
		/// </summary>
		public const string ChipOffsetArray = "ChipOffsetArray";
		public const string IqChipsArray = "IqChipsArray";
		public const string InterpolationArray = "InterpolationArray";
		/// <summary>
		/// Follows the same rule, so the value is "45DegRotArray".
		/// </summary>
		public const string FortyfiveDegRotArray = "45DegRotArray";
		public const string FullVectorArray = "FullVectorArray";
		public const string VecConstlnArray = "VecAndConstlnArray";

		/// <summary>
		/// From here on, values are spaced, readable text, not CamelCase keys.
		/// </summary>
		public const string XDelta = "X Delta";
		/// <summary>
		/// Code domain Y scale labels come in three variants, for CDE, CDE/EVM and CDE/FreqError,
		/// plus a separate CDP label.
		/// </summary>
		public const string YScaleRefCdeCde = "Y Scale Ref CDE/CDE";
		public const string YScaleRefCdeEvm = "Y Scale Ref CDE/EVM";
		public const string YScaleRefCdeFreq = "Y Scale Ref CDE/FreqError";
		public const string YScaleRefCdp = "Y Scale Ref CDP";
		/// <summary>
		/// Sibling spellings differ, such as "Y Scale/Div CDE" and "Y Scale Div CDE/EVM", so copy a
		/// value exactly when matching it.
		/// </summary>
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
		/// Start and stop code numbers bound the displayed code span.
		/// </summary>
		public const string StartCodeNumber = "Code Span Start Code Number";
		public const string StopCodeNumber = "Code Span Stop Code Number";
		public const string Expand = "Code Domain Expand";
		public const string TimeOffsetUnit = "Time Offset Unit";
		/// <summary>
		/// The value contains a slash: "Points/Chip".
		/// </summary>
		public const string PointsPerChip = "Points/Chip";
	}
}
