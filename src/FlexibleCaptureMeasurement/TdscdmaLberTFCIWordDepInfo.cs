/*
 * Binds the integer parameter Tdscdma TFCI Word to the dependency base class and adds no Adjust
 * logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class TdscdmaLberTFCIWordDepInfo : DataObjDepInfo
    {
        public TdscdmaLberTFCIWordDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Tdscdma TFCI Word"), data)
        {
        }

    }
}
