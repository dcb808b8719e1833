/*
 * Defines an average type enum parameter whose constructor adds the Rms, Log and Scalar members in
 * that order through the shared helper, and leaves Value and DefaultValue as the base class sets
 * them.
 */
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategoryAttribute("")]  // avoid Codecleanup RP0003 issue for enum params that are class declarations
    public class AverageTypeEnumParam : EnumParamPreDefMemberBase<AverageType, AverageTypeEnumParam>
    {
        public AverageTypeEnumParam()
            : base()
        {
            this.Members.Add(EnumUtils.CreateEnumMemberInfo(AverageType.Rms, true));
            this.Members.Add(EnumUtils.CreateEnumMemberInfo(AverageType.Log, true));
            this.Members.Add(EnumUtils.CreateEnumMemberInfo(AverageType.Scalar, true));
         }

    }
}
