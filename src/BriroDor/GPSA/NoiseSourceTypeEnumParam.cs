/*
 * Defines the noise source type enum parameter with two members: Normal at index 0, and the Hot
 * value shown as SNS at index 1.
 */
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategoryAttribute("")]  // avoid Codecleanup RP0003 issue for enum params that are class declarations
    public class NoiseSourceTypeEnumParam : EnumParamPreDefMemberBase<NoiseSourceEnumType, NoiseSourceTypeEnumParam>
    {
        public NoiseSourceTypeEnumParam()
            : base()
        {
            this.Members.Add(new EnumMemberInfo(NoiseSourceEnumType.Normal, "Normal",
                EnumDisplayNames.Methods.CommonNormal, "NORMal", 0, true, true));
            this.Members.Add(new EnumMemberInfo(NoiseSourceEnumType.Hot, "SNS",
                EnumDisplayNames.Methods.NoiseSourceSNS, "SNS", 1, true, true));
            // Value starts at Normal and DefaultValue is copied from it, so both agree when
            // construction ends.
            this.Value = NoiseSourceEnumType.Normal;
            this.DefaultValue = this.Value;
        }

    }
}
