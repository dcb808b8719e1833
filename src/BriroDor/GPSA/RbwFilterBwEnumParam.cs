using BriroDor.Utils;
using static BriroDor.Application.ResourceCatalog.EnumDisplayNames.Other;

using Keysight.SA.Data;
using BriroDor.Types;
namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategory("")]
    public class RbwFilterBwEnumParam :
                EnumParamPreDefMemberBase<RbwFilterBw, RbwFilterBwEnumParam>
    {
        // Needs to be a null ctor because some tests set the member's value by name instead
        // instead of casting to the necessary int value.
        public RbwFilterBwEnumParam()
            : base(false)
        {
            // The member order sets the selectable order of the filter bandwidth choices shown
            // here.
            Members.Add(EnumUtils.CreateEnumMemberInfo(RbwFilterBw.BW_3MHz, true));
            Members.Add(EnumUtils.CreateEnumMemberInfo(RbwFilterBw.BW_8MHz, true));
            Members.Add(EnumUtils.CreateEnumMemberInfo(RbwFilterBw.BW_15MHz, true));
            Members.Add(EnumUtils.CreateEnumMemberInfo(RbwFilterBw.BW_20MHz, true));
         }
    }
}
