/*
 * Attaches the UpdateFrequencyAuto flag to the dependency graph, listing UpdateFrequencyDepInfo by
 * type rather than by name, and adds no logic of its own.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

namespace BriroDor.Measurements.Rtsa
{
    public class UpdateFrequencyAutoDepInfo : DataObjDepInfo
    {
        public UpdateFrequencyAutoDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("UpdateFrequencyAuto"), s_sups)
        {
        }

        private static System.Type[] s_sups =
        {
            typeof(UpdateFrequencyDepInfo)
        };
    }
}
