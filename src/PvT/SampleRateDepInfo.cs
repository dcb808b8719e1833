/*
 * Wraps the "PVT_SampleRate" double parameter; PvTRestartDepInfo skips the restart when this node
 * is the instigator.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class SampleRateDepInfo : DataObjDepInfo
    {
        public SampleRateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("PVT_SampleRate"), data)
        {
 
        }
    }
}
