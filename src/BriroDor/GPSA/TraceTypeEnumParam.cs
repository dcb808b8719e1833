using BriroDor.Utils;
using static BriroDor.Application.ResourceCatalog.EnumDisplayNames.Other;

using Keysight.SA.Data;
using BriroDor.Types;
namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategory("")]
    public sealed class TraceTypeEnumParam :
                        EnumParamPreDefMemberBase<TraceType, TraceTypeEnumParam>
    {
        // Needs to be a null ctor because some tests set the member's value by name instead
        // instead of casting to the necessary int value.
        public TraceTypeEnumParam()
            : base(false)
        {
            // Clear_Write is both the default and the starting value.
            Members.Add(EnumUtils.CreateEnumMemberInfo(TraceType.Clear_Write, true));
            Members.Add(EnumUtils.CreateEnumMemberInfo(TraceType.Max_Hold, true));
            Members.Add(EnumUtils.CreateEnumMemberInfo(TraceType.Min_Hold, true));
            Members.Add(EnumUtils.CreateEnumMemberInfo(TraceType.View, true));

            // The default is assigned before Value, as in PreselectorTypeEnumParam.
            DefaultValue = TraceType.Clear_Write;
            Value = DefaultValue;
        }
    }
}
