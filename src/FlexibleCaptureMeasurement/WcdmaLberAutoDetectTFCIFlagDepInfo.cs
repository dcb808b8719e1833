/*
 * Binds the boolean parameter Wcdma LBer Auto Detect TFCI Flag to the dependency base class and
 * adds no Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class WcdmaLberAutoDetectTFCIFlagDepInfo : DataObjDepInfo
    {
        public WcdmaLberAutoDetectTFCIFlagDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Wcdma LBer Auto Detect TFCI Flag"), data)
        {

        }
    }
}
