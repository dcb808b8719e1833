/*
 * Declares the sweep-time auto-rule parameter; it passes true to the base and adds no members of
 * its own.
 */
using BriroDor.Utils;
using static BriroDor.Application.ResourceCatalog.EnumDisplayNames.Other;

using Keysight.SA.Data;
using BriroDor.Types;
namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategory("")]
    public class SweepTimeAutoRuleEnumParam :
                    EnumParamPreDefMemberBase<SwpTimeAutoRule, SweepTimeAutoRuleEnumParam>
    {
        public SweepTimeAutoRuleEnumParam() :
            base(true)
        {
        }
    }
}
