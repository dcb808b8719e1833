/*
 * Binds the lower mask's absolute amplitude data. One class hands PvT_LowerMaskAbsAmpArray to
 * RegionLimitArrayDepInfoBase, and the other feeds the matching list, that array and
 * PvT_LowerMaskPoints to CustomMaskAmpListDepInfoBase as doubles.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT
{
    public class LowerMaskAbsAmpArrayDepInfo : RegionLimitArrayDepInfoBase
    {
        public LowerMaskAbsAmpArrayDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data["PvT_LowerMaskAbsAmpArray"] as IParameterArray)
        {

        }
    }

    public class LowerMaskAbsAmpListDepInfo : CustomMaskAmpListDepInfoBase
    {
        public LowerMaskAbsAmpListDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(
                data.SafeGet<IListParameter>("PvT_LowerMaskAbsAmpList"),
                data.SafeGet<IParameterArray>("PvT_LowerMaskAbsAmpArray"),
                (IIntParameter)data["PvT_LowerMaskPoints"],
                typeof(double), 
                new[] { typeof(LowerMaskAbsAmpArrayDepInfo), typeof(LowerMaskPointsDepInfo) }
            )
        {
        }
    }
}
