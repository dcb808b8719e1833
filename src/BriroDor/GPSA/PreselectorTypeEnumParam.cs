/*
 * Defines the preselector-type parameter with three members, each given an enum value, a name, a
 * display-name method, a mnemonic string, a number and two flags, and starts it at Mwave.
 */
using BriroDor.Utils;

using Keysight.SA.Data;
using BriroDor.Types;
namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategory("")]
    public sealed class PreselectorTypeEnumParam :
                        EnumParamPreDefMemberBase<PreselectorType,
                                                  PreselectorTypeEnumParam>
    {
        public PreselectorTypeEnumParam()
            : base(false)
        {
            Members.Add(new EnumMemberInfo(PreselectorType.External, "External",
                BriroDor.Application.ResourceCatalog.EnumDisplayNames.Methods.PreselectorExternal,
                "EXTernal", 0, true, true));
            Members.Add(new EnumMemberInfo(PreselectorType.Mmwave, "Mmwave",
                BriroDor.Application.ResourceCatalog.EnumDisplayNames.Methods.PreselectorMmWave,
                "MMWave", 1, true, true));
            Members.Add(new EnumMemberInfo(PreselectorType.Mwave, "Mwave",
                BriroDor.Application.ResourceCatalog.EnumDisplayNames.Methods.PreselectorMWave,
                "MWAVe", 0, true, true));
            // DefaultValue is set first and Value is copied from it, so both start at Mwave.
            DefaultValue = PreselectorType.Mwave;
            Value = DefaultValue;
        }
    }
}
