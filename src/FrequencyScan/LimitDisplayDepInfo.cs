/*
 * Wraps the LimitDisplay boolean array as an array dependency node, adding nothing to the base;
 * only the array is passed, without dictionary or superiors.
 */
using C = Common.DR;
using D = Keysight.SA.Data;
using IO = BriroDor.InstInterfaces;

using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class LimitDisplayDepInfo : ParameterArrayDepInfo
    {
        public LimitDisplayDepInfo(IO.IDataDictionary state)
            : base(state.SafeGet<IBooleanParameterArray>("LimitDisplay"))
        { }
    }
}
