using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.SpectralFlatness
{
    public enum MarkerTrace
    {
        /// <summary>
        /// The member names are spelled to match the keywords so that the short form stays visible
        /// in the name.
        /// </summary>
        [ScpiName("FLATness")] // capital letters indicate SCPI short version
        [GuiName("Flatness")]
        [EnumGuiName(UIUsage.All, "Flatness")]
        FLATness,

        [ScpiName("ULIMit")] // capital letters indicate SCPI short version
        [GuiName("Upper Limit")]
        [EnumGuiName(UIUsage.All, "UpperLimit")]
        ULIMit,

        [ScpiName("LLIMit")] // capital letters indicate SCPI short version
        [GuiName("Lower Limit")]
        [EnumGuiName(UIUsage.All, "LowerLimit")]
        LLIMit
    }
}
