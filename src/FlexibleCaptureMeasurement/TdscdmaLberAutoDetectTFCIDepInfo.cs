/*
 * Binds the boolean parameter Tdscdma auto Detection TFCI to the dependency base class and adds no
 * Adjust logic of its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class TdscdmaLberAutoDetectTFCIDepInfo : DataObjDepInfo
    {
        public TdscdmaLberAutoDetectTFCIDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Tdscdma auto Detection TFCI"), data)
        {
        }

    }
}
