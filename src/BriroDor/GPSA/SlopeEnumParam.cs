/*
 * An enumerated Slope parameter whose members are added in order, Negative then Positive, each
 * created through EnumUtils with a true flag.
 */
using System.ComponentModel;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    [DesignerCategory("")]
    public class SlopeEnumParam : EnumParamPreDefMemberBase<Slope, SlopeEnumParam>
    {
        public SlopeEnumParam() : base(false, null)
        {
            Members.Add(EnumUtils.CreateEnumMemberInfo(Slope.Negative, true));
            Members.Add(EnumUtils.CreateEnumMemberInfo(Slope.Positive, true));
        }
    }

}
