/*
 * Binds the enum parameter LTE TDD Channel Condition to the dependency base class, with no Adjust
 * override of its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class LteTddChannelConditionDepInfo : DataObjDepInfo
    {
        public LteTddChannelConditionDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("LTE TDD Channel Condition"), data)
        {

        }
    }
}
