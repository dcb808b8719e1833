/*
 * Binds the boolean parameter Wcdma Qpsk Evm PreFrequency Estimation Flag to the dependency base
 * class; it adds no Adjust logic of its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class WcdmaQpskEVMPreFrequencyEstimationFlagDepInfo : DataObjDepInfo
    {
        public WcdmaQpskEVMPreFrequencyEstimationFlagDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Wcdma Qpsk Evm PreFrequency Estimation Flag"), data)
        {

        }
    }
}
