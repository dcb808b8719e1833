/*
 * Binds the boolean parameter Tdscdma Evm Continuous Burst Mode to the dependency base class and
 * adds no Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class TdscdmaEvmContinuousBurstModeDepInfo : DataObjDepInfo
    {
        public TdscdmaEvmContinuousBurstModeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Tdscdma Evm Continuous Burst Mode"), data)
        {
        }
    }
}
