/*
 * Binds the boolean parameter TDSCDMA PVT Decimation to the dependency base class, with no Adjust
 * override of its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class TdscdmaPvtDecimationDepInfo : DataObjDepInfo
    {
        public TdscdmaPvtDecimationDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("TDSCDMA PVT Decimation"), data)
        {
        }
    }
}
