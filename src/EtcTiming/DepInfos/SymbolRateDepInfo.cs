/*
 * Exposes the frequency-typed TIM_SymbolRate parameter as a dependency node, listed among the
 * measurement restart superiors.
 */
using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.EtcTiming.DepInfos
{
    public class SymbolRateDepInfo : DataObjDepInfo
    {
        public SymbolRateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("TIM_SymbolRate"), data)
        {
        }
    }
}
