/*
 * Defines an attenuation step enum parameter with two members, 2 dB and 10 dB, each built with no
 * display-name method and given indexes 0 and 1; the constructor sets Value to 2 dB and copies it
 * into DefaultValue.
 */
using Keysight.SA.Data;
using BriroDor.Utils;

namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategoryAttribute("")]  // avoid Codecleanup RP0003 issue for enum params that are class declarations
    public class AttenStepEnumParam : EnumParamPreDefMemberBase<AttenStepSelect, AttenStepEnumParam>
    {
        public AttenStepEnumParam()
            : base()
        {
            this.Members.Add(new EnumMemberInfo(AttenStepSelect.Atten2dB, "2dB",
                null, "NotApplicable", 0, true, true));
            this.Members.Add(new EnumMemberInfo(AttenStepSelect.Atten10dB, "10dB",
                null, "NotApplicable", 1, true, true));

            this.Value = AttenStepSelect.Atten2dB;
            this.DefaultValue = this.Value;
        }
    }
}
