/*
 * Binds the boolean parameter Gsm PFER Decimate State to the dependency base class; it adds no
 * Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class GsmPferDecimateStateDepInfo : DataObjDepInfo
    {
        public GsmPferDecimateStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Gsm PFER Decimate State"), data)
        {

        }
    }
}
