/*
 * Binds the boolean parameter TDSCDMA PVT 8960 Criterion to the dependency base class, with no
 * Adjust override of its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class TdscdmaPvt8960CriterionDepInfo : DataObjDepInfo
    {
        public TdscdmaPvt8960CriterionDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("TDSCDMA PVT 8960 Criterion"), data)
        {
        }
    }
}
