using BriroDor.Utils;
using static BriroDor.Application.ResourceCatalog.EnumDisplayNames.Other;

using Keysight.SA.Data;
using BriroDor.Types;
namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategory("")]
    public class RbwShapeEnumParam :
                    EnumParamPreDefMemberBase<RbwShape, RbwShapeEnumParam>
    {
        // Needs to be a null ctor because some tests set the member's value by name instead
        // instead of casting to the necessary int value.
        public RbwShapeEnumParam()
            : base(false)
        {
            Members.Add(EnumUtils.CreateEnumMemberInfo(RbwShape.Gaussian, true));
            Members.Add(EnumUtils.CreateEnumMemberInfo(RbwShape.Normal, true));
            // FlatTop is added with false as its flag, while the other members pass true.
            Members.Add(EnumUtils.CreateEnumMemberInfo(RbwShape.FlatTop, false));
         }
    }
}
