/*
 * Binds the integer parameter Tdscdma Ber Analysis Code Level to the dependency base class, adding
 * no Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class TdscdmaLberCodeLevelDepInfo : DataObjDepInfo
    {
        public TdscdmaLberCodeLevelDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Tdscdma Ber Analysis Code Level"), data)
        {
        }

    }
}
