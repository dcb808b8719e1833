/*
 * Exposes the PreAdcFilterBwOnOff boolean as a dependency node with no superiors, so the pre-ADC
 * filter bandwidth node and the restart node can depend on it.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Application;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MAC;
using BriroDor.Dsp;
using Keysight.SA.Data;
namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class PreAdcFilterOnOffDepInfo : DataObjDepInfo
    {
        public PreAdcFilterOnOffDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("PreAdcFilterBwOnOff"), data)
        {
		}
    }
}
