using BriroDor.Utils;
using static BriroDor.Application.ResourceCatalog.EnumDisplayNames.Other;

using Keysight.SA.Data;
using BriroDor.Types;
namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategory("")]
    public class SweepTypeHWEnumParam :
                        EnumParamPreDefMemberBase<BriroDor.Types.AcquisitionTech, SweepTypeHWEnumParam>
    {
        // Needs to be a null ctor because some tests set the member's value by name instead
        // instead of casting to the necessary int value.
        public SweepTypeHWEnumParam()
            : base(false)
        {
            // Both members share the "NotApplicable" keyword and a null display name.
            Members.Add(new EnumMemberInfo(AcquisitionTech.SWEPT, "Swept", null,
                "NotApplicable", 0, true, true));
            Members.Add(new EnumMemberInfo(AcquisitionTech.FFT, "FFT", null,
               "NotApplicable", 1, true, true));
            Value = AcquisitionTech.SWEPT;
            DefaultValue = Value;
        }
    }
}
