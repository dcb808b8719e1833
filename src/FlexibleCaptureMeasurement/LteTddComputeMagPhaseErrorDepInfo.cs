/*
 * Binds the boolean parameter LTE TDD Compute Mag and Phase Error to the dependency base class,
 * adding no Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class LteTddComputeMagPhaseErrorDepInfo : DataObjDepInfo
    {
        public LteTddComputeMagPhaseErrorDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("LTE TDD Compute Mag and Phase Error"), data)
        {

        }
    }
}
