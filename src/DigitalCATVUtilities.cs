/*
 * Registers the digital CATV dependency entries with a DependencyResolver. It adds seven built
 * from the data dictionary (radio standard, symbol rate and its auto setting, demodulation type,
 * center frequency, step state and step), then one restart entry built from the measurement.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements
{
    public class DigitalCATVUtilities
    {
        public DigitalCATVUtilities()
        {
        }

        public static void AddDependencyInfo(DependencyResolver resolver, BriroDor.InstInterfaces.IDataDictionary data, IMeasurement meas)
        {
            resolver.Add(new DigitalCATVRadioStdDepInfo(data));
            resolver.Add(new DigitalCATVSymbolRateDepInfo(data));
            resolver.Add(new DigitalCATVSymbolRateAutoDepInfo(data));
            resolver.Add(new DigitalCATVDemodTypeDepInfo(data));
            resolver.Add(new DigitalCATVCenterFreqDepInfo(data));
            resolver.Add(new DigitalCATVCFStepStateDepInfo(data));
            resolver.Add(new DigitalCATVCFStepDepInfo(data));
            resolver.Add(new DigitalCATVRestartDepInfo(meas));
        }
    }
}
