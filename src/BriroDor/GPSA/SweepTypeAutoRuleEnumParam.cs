using System;
using BriroDor.Utils;
using static BriroDor.Application.ResourceCatalog.EnumDisplayNames.Other;

using Keysight.SA.Data;
using BriroDor.Types;
namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategory("")]
    public class SweepTypeAutoRuleEnumParam :
                    EnumParamPreDefMemberBase<SwpTypeAutoRule, SweepTypeAutoRuleEnumParam>
    {
        // Needs to be a null ctor because some tests set the member's value by name instead
        // instead of casting to the necessary int value.
        public SweepTypeAutoRuleEnumParam() :
            base(false)
        {
            // AutoTune casts the "SweepTypeRule" entry to this type and sets Speed. The entry in
            // the data dictionary must have this type.
            Members.Add(new EnumMemberInfo(
                SwpTypeAutoRule.Speed,
                "Speed",
                delegate(Enum value) { return BriroDor.Application.ResourceCatalog.EnumDisplayNames.SweepSpeed; },
                "SPEed", 0, true, true));
            Members.Add(new EnumMemberInfo(
                SwpTypeAutoRule.DynamicRange,
                "Dynamic Range",
                delegate(Enum value) { return BriroDor.Application.ResourceCatalog.EnumDisplayNames.SweepDynamicRange; },
                "DRANge", 1, true, true));
            // Speed is both the initial value and the default.
            Value = SwpTypeAutoRule.Speed;
            DefaultValue = Value;
        }
    }
}
