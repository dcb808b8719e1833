/*
 * Binds the boolean parameter Gsm PVT Time Offsets Refilter Non Decimated Samples to the
 * dependency base class with no Adjust override.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class GsmPvtTOffsetsRefilterDepInfo : DataObjDepInfo
    {
        public GsmPvtTOffsetsRefilterDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Gsm PVT Time Offsets Refilter Non Decimated Samples"), data)
        {

        }
    }
}
