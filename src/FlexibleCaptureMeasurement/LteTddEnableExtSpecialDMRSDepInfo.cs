/*
 * Binds the boolean parameter LTE TDD Enalbed Ext Special DMRS to the dependency base class; it
 * adds no Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class LteTddEnableExtSpecialDMRSDepInfo : DataObjDepInfo
    {
        public LteTddEnableExtSpecialDMRSDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("LTE TDD Enalbed Ext Special DMRS"), data)
        {

        }
    }
}
