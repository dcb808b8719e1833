using BriroDor.Utils;
using static BriroDor.Application.ResourceCatalog.EnumDisplayNames.Other;

using Keysight.SA.Data;
using BriroDor.Types;
namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategory("")]
    public class SweepTypeUIEnumParam :
                        EnumParamPreDefMemberBase<SweepTypeUI, SweepTypeUIEnumParam>
    {
        // Needs to be a null ctor because some tests set the member's value by name instead
        // instead of casting to the necessary int value.
        public SweepTypeUIEnumParam()
            : base(false)
        {
            // Sweep and Swept are separate members, with the keywords SWEep and SWP. The default
            // is Sweep, not Auto.
            Members.Add(new EnumMemberInfo(SweepTypeUI.Auto,
                "Auto", null, "AUTO", 0, true, true));
            Members.Add(new EnumMemberInfo(SweepTypeUI.Sweep,
                "Swept", null, "SWEep", 1, true, true));
            Members.Add(new EnumMemberInfo(SweepTypeUI.Swept,
                "Swp", null, "SWP", 2, true, true));
            Members.Add(new EnumMemberInfo(SweepTypeUI.FFT,
                "FFT", null, "FFT", 3, true, true));
            Value = SweepTypeUI.Sweep;
            DefaultValue = Value;
        }
    }
}
