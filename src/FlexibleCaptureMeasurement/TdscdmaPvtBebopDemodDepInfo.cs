/*
 * Binds the boolean parameter TDSCDMA PVT Bebop Demod to the dependency base class, with no Adjust
 * override of its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class TdscdmaPvtBebopDemodDepInfo : DataObjDepInfo
    {
        public TdscdmaPvtBebopDemodDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("TDSCDMA PVT Bebop Demod"), data)
        {
        }
    }
}
