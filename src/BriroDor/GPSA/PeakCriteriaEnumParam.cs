/*
 * Defines the peak criteria enum parameter with two members, Highest Peak for Maximum and Same as
 * Next Pk for SameAsNext, at indexes 0 and 1, each paired with a display-name method.
 */
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategoryAttribute("")]  // avoid Codecleanup RP0003 issue for enum params that are class declarations
    public class PeakCriteriaEnumParam : EnumParamPreDefMemberBase<PeakCriteriaType, PeakCriteriaEnumParam>
    {
        public PeakCriteriaEnumParam()
            : base()
        {
            this.Members.Add(new EnumMemberInfo(PeakCriteriaType.Maximum, "Highest Peak",
                EnumDisplayNames.Methods.PkCriteriaHighest, "MAXimum", 0, true, true));
            this.Members.Add(new EnumMemberInfo(PeakCriteriaType.SameAsNext, "Same as Next Pk",
                EnumDisplayNames.Methods.PkCriteriaSameAsNext,"PARameter", 1, true, true));
            // Both DefaultValue and Value start at Maximum, the first member.
            this.DefaultValue = PeakCriteriaType.Maximum;
            this.Value = this.DefaultValue;
        }


    }
}
