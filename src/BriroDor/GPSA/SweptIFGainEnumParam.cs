using System;
using BriroDor.Utils;
using static BriroDor.Application.ResourceCatalog.EnumDisplayNames.Other;

using Keysight.SA.Data;
using BriroDor.Types;
namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategory("")]
    public class SweptIFGainEnumParam :
                        EnumParamPreDefMemberBase<LowHigh, SweptIFGainEnumParam>
    {
        // Needs to be a null ctor because some tests set the member's value by name instead
        // instead of casting to the necessary int value.
        public SweptIFGainEnumParam()
            : base(false)
        {
            // Both gain settings use "NotApplicable" as the keyword.
            Members.Add(new EnumMemberInfo(
                LowHigh.Low,
                "Low Gain", 
                 delegate(Enum value) { return BriroDor.Application.ResourceCatalog.EnumDisplayNames.GainLow; },
                 "NotApplicable", 0, true, true));
            Members.Add(new EnumMemberInfo(
                LowHigh.High,
                "High Gain", 
                delegate(Enum value) { return BriroDor.Application.ResourceCatalog.EnumDisplayNames.GainHigh; },
                "NotApplicable", 1, true, true));
            // The low gain setting is both the initial value and the default.
            Value = LowHigh.Low;
            DefaultValue = Value;
        }
    }
}
