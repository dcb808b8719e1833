/*
 * Binds the boolean parameter Wcdma LBer Show TFCI and CRC Flag to the dependency base class,
 * adding no Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class WcdmaLberShowTFCIAndCRCStateDepInfo : DataObjDepInfo
    {
        public WcdmaLberShowTFCIAndCRCStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Wcdma LBer Show TFCI and CRC Flag"), data)
        {

        }
    }
}
