/*
 * Binds the boolean parameter Gsm PVT Decimate State to the dependency base class; it adds no
 * Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class GsmPvtDecimateStateDepInfo : DataObjDepInfo
    {
        public GsmPvtDecimateStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Gsm PVT Decimate State"), data)
        {

        }
    }
}
