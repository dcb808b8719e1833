/*
 * Binds the boolean parameter Gsm Ingore Error in Average to the dependency base class; it adds no
 * Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class GsmIgnoreErrorInAverageDepInfo : DataObjDepInfo
    {
        public GsmIgnoreErrorInAverageDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Gsm Ingore Error in Average"), data)
        {

        }
    }
}
