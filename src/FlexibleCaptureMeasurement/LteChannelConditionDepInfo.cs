/*
 * Binds the enum parameter LTE Channel Condition to the dependency base class, with no Adjust
 * override adding behaviour.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class LteChannelConditionDepInfo : DataObjDepInfo
    {
        public LteChannelConditionDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("LTE Channel Condition"), data)
        {

        }
    }
}
