/*
 * Binds the integer parameter Tdscdma Ber Analysis code Index0 to the dependency base class,
 * adding no Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class TdscdmaLberCodeIndex0DepInfo : DataObjDepInfo
    {
        public TdscdmaLberCodeIndex0DepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Tdscdma Ber Analysis code Index0"), data)
        {
        }

    }
}
