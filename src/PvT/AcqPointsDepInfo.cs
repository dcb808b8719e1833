/*
 * Wraps the "PVT_ActualAcqPoints" double parameter as a dependency node, adding no adjustment
 * logic of its own.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class AcqPointsDepInfo : DataObjDepInfo
    {

        public AcqPointsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("PVT_ActualAcqPoints"), data)
        {

        }
    }
}
