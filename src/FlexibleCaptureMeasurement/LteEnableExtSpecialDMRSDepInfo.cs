/*
 * Binds the boolean parameter LTE Enalbed Ext Special DMRS to the dependency base class; it adds
 * no Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class LteEnableExtSpecialDMRSDepInfo : DataObjDepInfo
    {
        public LteEnableExtSpecialDMRSDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("LTE Enalbed Ext Special DMRS"), data)
        {

        }
    }
}
