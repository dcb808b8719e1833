/*
 * Binds the enum parameter Sepctrum Meas Fft method for OBW to the dependency base class, adding
 * no Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class SpectrumMeasFftMethodObwDepInfo : DataObjDepInfo
    {
        public SpectrumMeasFftMethodObwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Sepctrum Meas Fft method for OBW"), data)
        {

        }
    }
}
