/*
 * Registers the "DoYAutoScale_FFT" boolean with the dependency framework; the Y scale-per-division
 * and reference-level infos list it as a superior.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.WlanIbspMeasurement
{

    public class DoYAutoScaleRfFFTDepInfo : DataObjDepInfo
    {
        public DoYAutoScaleRfFFTDepInfo(IDataDictionary data) :
            base(data.SafeGet<IBooleanParameter>("DoYAutoScale_FFT"), data)
        {
        }
    }
}
