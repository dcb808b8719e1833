/*
 * Defines a fixed position enum parameter with X position and Y position members at indexes 0 and
 * 1.
 */
using Keysight.SA.Data;
using BriroDor.Utils;

namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategoryAttribute("")]  // avoid Codecleanup RP0003 issue for enum params that are class declarations
    public class FixedPositionEnumParam : EnumParamPreDefMemberBase<FixedPosType, FixedPositionEnumParam>
    {
        public FixedPositionEnumParam()
            : base()
        {
            this.Members.Add(new EnumMemberInfo(FixedPosType.Xpos, "Xposition",
                null, "XPOS", 0, true, true));
            this.Members.Add(new EnumMemberInfo(FixedPosType.Ypos, "Yposition",
                null, "YPOS", 1, true, true));
            // DefaultValue is set first and Value is taken from it, so both start at the X
            // position.
            this.DefaultValue = FixedPosType.Xpos;
            this.Value = this.DefaultValue;
        }

    }
}
