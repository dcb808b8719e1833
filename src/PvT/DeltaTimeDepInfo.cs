/*
 * Wraps the "PVT_DeltaTime" time parameter as a dependency node, adding no adjustment logic of its
 * own.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class DeltaTimeDepInfo : DataObjDepInfo
    {

        public DeltaTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("PVT_DeltaTime"), data)
        {

        }
    }
}
