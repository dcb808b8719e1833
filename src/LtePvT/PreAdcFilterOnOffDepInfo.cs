/*
 * Registers the pre-ADC filter on/off boolean as a dependency node with no listed superiors and no
 * logic of its own.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LtePvT
{
    public class PreAdcFilterOnOffDepInfo : DataObjDepInfo
    {
        public PreAdcFilterOnOffDepInfo(IDataDictionary data) 
            : base(data.SafeGet<IBooleanParameter>("PVT_PreAdcFilterBwOnOff"), data)
        {
        }
    }
}
