/*
 * Exposes the integer TIM_ResultLength parameter as a dependency node, listed among the
 * measurement restart superiors.
 */
using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.EtcTiming.DepInfos
{
    public class ResultLengthDepInfo : DataObjDepInfo
    {
        public ResultLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TIM_ResultLength"), data)
        {
        }
    }
}
