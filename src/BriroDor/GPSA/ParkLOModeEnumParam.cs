/*
 * Defines the park LO mode enum parameter with Off, Default Freq and User Freq members at indexes
 * 0 to 2, none of them given a display-name method.
 */
using Keysight.SA.Data;
using BriroDor.Utils;
using Agilent.Physics;


namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategoryAttribute("")]  // avoid Codecleanup RP0003 issue for enum params that are class declarations
    public class ParkLOModeEnumParam : EnumParamPreDefMemberBase<ParkLOMode, ParkLOModeEnumParam>
    {
        public ParkLOModeEnumParam()
            : base()
        {
            this.Members.Add(new EnumMemberInfo(ParkLOMode.Off, "Off", 
                null, "OFF", 0, true, true));
            this.Members.Add(new EnumMemberInfo(ParkLOMode.Default, "Default Freq",
                null, "DEFault", 1, true, true));
            this.Members.Add(new EnumMemberInfo(ParkLOMode.User, "User Freq",
                null, "USER", 2, true, true));
            // Value is taken from DefaultValue, so both start at Off, the first member.
            this.DefaultValue = ParkLOMode.Off;
            this.Value = this.DefaultValue;
        }

    }
}
