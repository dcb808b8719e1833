/*
 * Binds the boolean parameter Tdscdma Evm Fast Algorithm to the dependency base class, with no
 * Adjust override of its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class TdscdmaEvmFastAlgorithmDepInfo : DataObjDepInfo
    {
        public TdscdmaEvmFastAlgorithmDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Tdscdma Evm Fast Algorithm"), data)
        {

        }
    }
}
