/*
 * Binds the upper mask's absolute amplitude data. One class gives PvT_UpperMaskAbsAmpArray to
 * RegionLimitArrayDepInfoBase, and the other connects the matching list, that array and
 * PvT_UpperMaskPoints to CustomMaskAmpListDepInfoBase as doubles.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT
{
    public class UpperMaskAbsAmpArrayDepInfo : RegionLimitArrayDepInfoBase
    {
        public UpperMaskAbsAmpArrayDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data["PvT_UpperMaskAbsAmpArray"] as IParameterArray)
        {

        }
    }

    public class UpperMaskAbsAmpListDepInfo : CustomMaskAmpListDepInfoBase
    {
        public UpperMaskAbsAmpListDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(
                data.SafeGet<IListParameter>("PvT_UpperMaskAbsAmpList"),
                data.SafeGet<IParameterArray>("PvT_UpperMaskAbsAmpArray"),
                (IIntParameter)data["PvT_UpperMaskPoints"],
                typeof(double),
                new[] { typeof(UpperMaskAbsAmpArrayDepInfo), typeof(UpperMaskPointsDepInfo) }
            )
        {
        }
    }
}
