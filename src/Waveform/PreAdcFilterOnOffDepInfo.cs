/*
 * Wraps the pre-ADC filter on/off parameter as a dependency node, passing no superior list;
 * PreAdcFilterBwDepInfo lists it as a superior.
 */
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    public class PreAdcFilterOnOffDepInfo : DataObjDepInfo
    {
        public PreAdcFilterOnOffDepInfo(IDataDictionary data)
            :base(data.SafeGet<IBooleanParameter>("WAV_PreAdcFilterBwOnOff"), data)
        {
        }
    }
}
