/*
 * Exposes the integer TIM_PointsPerSymbol parameter as a dependency node, listed among the
 * measurement restart superiors.
 */
using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.EtcTiming.DepInfos
{
    public class PointsPerSymbolDepInfo : DataObjDepInfo
    {
        public PointsPerSymbolDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TIM_PointsPerSymbol"), data)
        {
        }
    }
}
