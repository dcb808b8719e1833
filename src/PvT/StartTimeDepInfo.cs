/*
 * Wraps the "PVT_StartTime" time parameter as a dependency node, adding no adjustment logic of its
 * own.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class StartTimeDepInfo : DataObjDepInfo
    {

        public StartTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("PVT_StartTime"), data)
        {

        }
    }
}
