/*
 * Binds the boolean parameter Tdscdma LBer Show TFCI and CRC Flag to the dependency base class; it
 * adds no Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class TdscdmaLberShowTFCIAndCRCStateDepInfo:DataObjDepInfo
    {
        public TdscdmaLberShowTFCIAndCRCStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Tdscdma LBer Show TFCI and CRC Flag"), data)
            {
            }
    }
}
