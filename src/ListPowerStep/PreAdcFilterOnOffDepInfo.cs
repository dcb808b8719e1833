/*
 * Registers LPS_PreAdcFilterBwOnOff as a dependency, which PreAdcFilterBwDepInfo lists as a
 * superior.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    public class PreAdcFilterOnOffDepInfo : global::Common.DR.DataObjDepInfo
    {
        public PreAdcFilterOnOffDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("LPS_PreAdcFilterBwOnOff"), data )
        {

		}

    }
}
