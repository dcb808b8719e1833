/*
 * Registers the SetupSpectrumInvertion enum parameter as a data-object dependency; unlike most
 * siblings, it does not pass the dictionary to the base.
 */
using Common.DR;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoSpectralInversion : DR.DataObjDepInfo
    {
        public DepInfoSpectralInversion(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupSpectrumInvertion"))
        {
        }
    }
}
