/*
 * Binds the lower mask's relative amplitude data. The array class passes PvT_LowerMaskRelAmpArray
 * to RegionLimitArrayDepInfoBase, and the list class wires PvT_LowerMaskRelAmpList, that array and
 * PvT_LowerMaskPoints into CustomMaskAmpListDepInfoBase with double elements.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT
{
    public class LowerMaskRelAmpArrayDepInfo : RegionLimitArrayDepInfoBase
    {
        public LowerMaskRelAmpArrayDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data["PvT_LowerMaskRelAmpArray"] as IParameterArray)
        {

        }
    }


    public class LowerMaskRelAmpListDepInfo : CustomMaskAmpListDepInfoBase
    {
        public LowerMaskRelAmpListDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(
                data.SafeGet<IListParameter>("PvT_LowerMaskRelAmpList"),
                data.SafeGet<IParameterArray>("PvT_LowerMaskRelAmpArray"),
                (IIntParameter)data["PvT_LowerMaskPoints"],
                typeof(double),
                new[] { typeof(LowerMaskRelAmpArrayDepInfo), typeof(LowerMaskPointsDepInfo) }
            )
        {
        }
    }
}
