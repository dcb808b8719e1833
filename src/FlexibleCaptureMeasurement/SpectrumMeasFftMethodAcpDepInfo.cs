/*
 * Binds the enum parameter Sepctrum Meas Fft method for ACP to the dependency base class, adding
 * no Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class SpectrumMeasFftMethodAcpDepInfo : DataObjDepInfo
    {
        public SpectrumMeasFftMethodAcpDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Sepctrum Meas Fft method for ACP"), data)
        {

        }
    }
}
