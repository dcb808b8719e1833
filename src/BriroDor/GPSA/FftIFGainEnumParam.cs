/*
 * Defines the FFT IF gain enum parameter with Autorange, Low Gain and High Gain members at indexes
 * 0 to 2, each paired with a display-name method.
 */
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategoryAttribute("")]  // avoid Codecleanup RP0003 issue for enum params that are class declarations
    public class FftIFGainEnumParam : EnumParamPreDefMemberBase<FftIfGainUI, FftIFGainEnumParam>
    {
        public FftIFGainEnumParam()
            : base()
        {
            this.Members.Add(new EnumMemberInfo(FftIfGainUI.Autorange, "Autorange",
                EnumDisplayNames.Methods.GainAutorange, "AUTOrange", 0, true, true));
            this.Members.Add(new EnumMemberInfo(FftIfGainUI.Low, "Low Gain",
                EnumDisplayNames.Methods.GainLow,"LOW", 1, true, true));
            this.Members.Add(new EnumMemberInfo(FftIfGainUI.High, "High Gain",
                EnumDisplayNames.Methods.GainHigh,"HIGH", 2, true, true));

            // Low gain, not Autorange, is the starting value, and DefaultValue is copied from it
            // after all members exist, so both end as Low.
            this.Value = FftIfGainUI.Low;
            this.DefaultValue = this.Value;
        }

    }
}
