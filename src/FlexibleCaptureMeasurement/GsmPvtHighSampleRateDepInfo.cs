/*
 * Binds the boolean parameter Gsm PVT High Sample Rate to the dependency base class, adding no
 * Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class GsmPvtHighSampleRateDepInfo : DataObjDepInfo
    {
        public GsmPvtHighSampleRateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Gsm PVT High Sample Rate"), data)
        {

        }
    }
}
