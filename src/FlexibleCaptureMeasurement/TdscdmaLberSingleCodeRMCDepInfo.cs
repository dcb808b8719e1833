/*
 * Binds the boolean parameter Tdscdma Single Code RMC to the dependency base class, with no Adjust
 * override of its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class TdscdmaLberSingleCodeRMCDepInfo : DataObjDepInfo
    {
        public TdscdmaLberSingleCodeRMCDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Tdscdma Single Code RMC"), data)
        {
        }

    }
}
