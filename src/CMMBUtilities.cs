/*
 * Registers the CMMB dependency entries with a DependencyResolver. It adds five built from the
 * data dictionary (radio bandwidth, center frequency, step state, step and device type), then one
 * restart entry built from the measurement.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements
{
    public class CMMBUtilities
    {
        public CMMBUtilities()
        {
        }

        public static void AddDependencyInfo(DependencyResolver resolver, BriroDor.InstInterfaces.IDataDictionary data, IMeasurement meas)
        {
            resolver.Add(new CMMBRadioBWDepInfo(data));
            resolver.Add(new CMMBCenterFreqDepInfo(data));
            resolver.Add(new CMMBCFStepStateDepInfo(data));
            resolver.Add(new CMMBCFStepDepInfo(data));
            resolver.Add(new CMMBDeviceTypeDepInfo(data));
            resolver.Add(new CMMBRestartDepInfo(meas));
        }
    }
}
