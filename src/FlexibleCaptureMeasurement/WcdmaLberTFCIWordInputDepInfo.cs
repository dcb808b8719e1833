/*
 * Binds the integer parameter Wcdma LBer TFCI Word Input to the dependency base class, adding no
 * Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class WcdmaLberTFCIWordInputDepInfo : DataObjDepInfo
    {
        public WcdmaLberTFCIWordInputDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Wcdma LBer TFCI Word Input"), data)
        {

        }
    }
}
