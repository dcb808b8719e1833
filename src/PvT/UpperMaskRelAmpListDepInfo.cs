/*
 * Binds the upper mask's relative amplitude data. The array class passes PvT_UpperMaskRelAmpArray
 * to RegionLimitArrayDepInfoBase, and the list class wires PvT_UpperMaskRelAmpList, that array and
 * PvT_UpperMaskPoints into CustomMaskAmpListDepInfoBase with double elements.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT
{
    public class UpperMaskRelAmpArrayDepInfo : RegionLimitArrayDepInfoBase
    {
        public UpperMaskRelAmpArrayDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data["PvT_UpperMaskRelAmpArray"] as IParameterArray)
        {

        }
    }

    public class UpperMaskRelAmpListDepInfo : CustomMaskAmpListDepInfoBase
    {
        public UpperMaskRelAmpListDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(
                data.SafeGet<IListParameter>("PvT_UpperMaskRelAmpList"),
                data.SafeGet<IParameterArray>("PvT_UpperMaskRelAmpArray"),
                (IIntParameter)data["PvT_UpperMaskPoints"],
                typeof(double),
                new[] { typeof(UpperMaskRelAmpArrayDepInfo), typeof(UpperMaskPointsDepInfo) }
            )
        {
        }
    }
}
