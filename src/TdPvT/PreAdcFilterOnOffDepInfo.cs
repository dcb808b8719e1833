/*
 * Binds the "PVT_PreAdcFilterBwOnOff" boolean as a plain dependency node; it is a superior of both
 * the pre-ADC filter bandwidth node and the restart node.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class PreAdcFilterOnOffDepInfo : global::Common.DR.DataObjDepInfo
    {
        public PreAdcFilterOnOffDepInfo(IDataDictionary data) :
            base((IParameter)data.SafeGet<IBooleanParameter>("PVT_PreAdcFilterBwOnOff"), data)
        { }
    }
}
