/*
 * Registers the pre-ADC filter on/off boolean, looked up by its NameStringIF key, as a dependency
 * object without a superiors list or logic of its own.
 */
using Common.DR;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.GpsaTypes;

namespace BriroDor.Measurements.PowerStep
{
    public class PreAdcFilterOnOffDepInfo : DataObjDepInfo
    {
        public PreAdcFilterOnOffDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStringIF.PreAdcFilterBwOnOff), data)
        {
        }
    }
}
