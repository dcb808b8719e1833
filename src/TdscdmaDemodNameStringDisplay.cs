/*
 * Declares a flat set of public string constants on one class, with no methods or state. Each
 * value is the text code can use instead of typing the literal. Most values repeat the constant's
 * own name. The y- and x-axis keys come in groups of four per suffix, so a new trace kind is added
 * as another four-line group on each axis.
 */
namespace BriroDor.Measurements
{
    /// <summary>
    /// Every member is const, so C# copies each value into any assembly that reads it at compile
    /// time. A changed value reaches another assembly only after that assembly is rebuilt.
    /// </summary>
    public class TdscdmaDemodNameStringDisplay
    {
        public const string ViewSwitch = "ViewSwitch";   
 
        /// <summary>
        /// ViewSwitchNum differs from ViewSwitch only by its suffix, so a prefix match on
        /// "ViewSwitch" would match both.
        /// </summary>
        public const string ViewSwitchNum = "ViewSwitchNum";
        
        /// <summary>
        /// These two per-division keys end in IQ and Mag. The groups below use a different pattern,
        /// Div, Ref, RefPos and Auto.
        /// </summary>
        public const string YScalePerDivisionIQ = "YScalePerDivisionIQ";
        public const string YScalePerDivisionMag = "YScalePerDivisionMag";
        
        /// <summary>
        /// This is the unsuffixed group. Each y-axis group is Div, Ref, RefPos and Auto plus one
        /// shared suffix, and each value equals its name; for example, YScaleRefPosEvm holds
        /// "YScaleRefPosEvm".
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

        public const string YScaleDivCdp = "YScaleDivCdp";
        public const string YScaleRefCdp = "YScaleRefCdp";
        public const string YScaleRefPosCdp = "YScaleRefPosCdp";
        public const string YScaleAutoCdp = "YScaleAutoCdp";

        /// <summary>
        /// Cdp, Cdp2 and Cdp3 are three separate key sets whose values differ only by the trailing
        /// digit, as with Cdsp and Cdsp2. The first Cdp set has no digit rather than a 1.
        /// </summary>
        public const string YScaleDivCdp2 = "YScaleDivCdp2";
        public const string YScaleRefCdp2 = "YScaleRefCdp2";
        public const string YScaleRefPosCdp2 = "YScaleRefPosCdp2";
        public const string YScaleAutoCdp2 = "YScaleAutoCdp2";

        public const string YScaleDivCdp3 = "YScaleDivCdp3";
        public const string YScaleRefCdp3 = "YScaleRefCdp3";
        public const string YScaleRefPosCdp3 = "YScaleRefPosCdp3";
        public const string YScaleAutoCdp3 = "YScaleAutoCdp3";

        public const string YScaleDivCde = "YScaleDivCde";
        public const string YScaleRefCde = "YScaleRefCde";
        public const string YScaleRefPosCde = "YScaleRefPosCde";
        public const string YScaleAutoCde = "YScaleAutoCde";

        public const string YScaleDivCdsp = "YScaleDivCdsp";
        public const string YScaleRefCdsp = "YScaleRefCdsp";
        public const string YScaleRefPosCdsp = "YScaleRefPosCdsp";
        public const string YScaleAutoCdsp = "YScaleAutoCdsp";

        public const string YScaleDivCdsp2 = "YScaleDivCdsp2";
        public const string YScaleRefCdsp2 = "YScaleRefCdsp2";
        public const string YScaleRefPosCdsp2 = "YScaleRefPosCdsp2";
        public const string YScaleAutoCdsp2 = "YScaleAutoCdsp2";        
             
        // X Scaler //
        public const string XScaleDiv = "XScaleDiv";
        /// <summary>
        /// The x-axis groups mirror the y-axis groups suffix for suffix, with a leading X instead
        /// of Y. The two sets stay parallel only if every group is added on both axes.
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

        public const string XScaleDivCdp = "XScaleDivCdp";
        public const string XScaleRefCdp = "XScaleRefCdp";
        public const string XScaleRefPosCdp = "XScaleRefPosCdp";
        public const string XScaleAutoCdp = "XScaleAutoCdp";

        public const string XScaleDivCdp2 = "XScaleDivCdp2";
        public const string XScaleRefCdp2 = "XScaleRefCdp2";
        public const string XScaleRefPosCdp2 = "XScaleRefPosCdp2";
        public const string XScaleAutoCdp2 = "XScaleAutoCdp2";

        public const string XScaleDivCdp3 = "XScaleDivCdp3";
        public const string XScaleRefCdp3 = "XScaleRefCdp3";
        public const string XScaleRefPosCdp3 = "XScaleRefPosCdp3";
        public const string XScaleAutoCdp3 = "XScaleAutoCdp3";

        public const string XScaleDivCde = "XScaleDivCde";
        public const string XScaleRefCde = "XScaleRefCde";
        public const string XScaleRefPosCde = "XScaleRefPosCde";
        public const string XScaleAutoCde = "XScaleAutoCde";

        public const string XScaleDivCdsp = "XScaleDivCdsp";
        public const string XScaleRefCdsp = "XScaleRefCdsp";
        public const string XScaleRefPosCdsp = "XScaleRefPosCdsp";
        public const string XScaleAutoCdsp = "XScaleAutoCdsp";

        public const string XScaleDivCdsp2 = "XScaleDivCdsp2";
        public const string XScaleRefCdsp2 = "XScaleRefCdsp2";
        public const string XScaleRefPosCdsp2 = "XScaleRefPosCdsp2";
        public const string XScaleAutoCdsp2 = "XScaleAutoCdsp2";
        //View Mode //

        public const string ChipOffset = "ChipOffset";
        public const string IqChips = "IqChips";
        public const string Interpolation = "Interpolation";
        /// <summary>
        /// Here the value does not match the name: FortyfiveDegRot holds "45DegRot", so text
        /// compared against it must use the digits.
        /// </summary>
        public const string FortyfiveDegRot = "45DegRot";
        public const string FullVector = "FullVector";
        /// <summary>
        /// VecConstln likewise holds "VecAndConstln", a longer text than its name.
        /// </summary>
        public const string VecConstln = "VecAndConstln";
        public const string Composite = "Composite";

        /// <summary>
        /// From here on, values are words separated by spaces, such as "Demod Bits Format", and no
        /// longer equal their constant names.
        /// </summary>
        public const string DemodBitsFormat = "Demod Bits Format";
        public const string DispSpreadCodeLength = "Display Spread Code Length";
        public const string XDelta = "X Delta";

        /// <summary>
        /// The two annotation keys and the graticule key carry a "Cdp " prefix in their values that
        /// their names leave out.
        /// </summary>
        public const string ScreenAnnoOn = "Cdp Screen Annotation On";
        public const string TraceAnnoOn = "Cdp Trace Annotation On";

        public const string GraticuleOn = "Cdp Graticule On";

        /// <summary>
        /// The capture-time trace keys use the same four-key pattern, but both axes are listed
        /// together here instead of in the two axis sections above.
        /// </summary>
        public const string YScaleDivCapTimeDataTrace = "YScaleDivCapTimeDataTrace";
        public const string YScaleRefCapTimeDataTrace = "YScaleRefCapTimeDataTrace";
        public const string YScaleRefPosCapTimeDataTrace = "YScaleRefPosCapTimeDataTrace";
        public const string YScaleAutoCapTimeDataTrace = "YScaleAutoCapTimeDataTrace";
        public const string XScaleDivCapTimeDataTrace = "XScaleDivCapTimeDataTrace";
        public const string XScaleRefCapTimeDataTrace = "XScaleRefCapTimeDataTrace";
        public const string XScaleRefPosCapTimeDataTrace = "XScaleRefPosCapTimeDataTrace";
        public const string XScaleAutoCapTimeDataTrace = "XScaleAutoCapTimeDataTrace"; 
    }
}
