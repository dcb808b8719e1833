/*
 * Wraps the Profiling boolean parameter as a dependency node with no adjustment logic of its own.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    public class ProfilingDepInfo : DataObjDepInfo
    {

        public ProfilingDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("Profiling"))
        {
        }
    }
}
