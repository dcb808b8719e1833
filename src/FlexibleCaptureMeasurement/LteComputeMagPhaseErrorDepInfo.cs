/*
 * Binds the boolean parameter LTE Compute Mag and Phase Error to the dependency base class, adding
 * no Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class LteComputeMagPhaseErrorDepInfo : DataObjDepInfo
    {
        public LteComputeMagPhaseErrorDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("LTE Compute Mag and Phase Error"), data)
        {

        }
    }
}
