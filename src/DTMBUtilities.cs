/*
 * Registers the DTMB dependency entries with a DependencyResolver. It adds five built from the
 * data dictionary (radio bandwidth, center frequency, step state, step and device type), then one
 * restart entry built from the measurement.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements
{
    public class DTMBUtilities
    {
        public DTMBUtilities()
        {
        }

        public static void AddDependencyInfo(DependencyResolver resolver, BriroDor.InstInterfaces.IDataDictionary data, IMeasurement meas)
        {
            resolver.Add(new DTMBRadioBWDepInfo(data));
            resolver.Add(new DTMBCenterFreqDepInfo(data));
            resolver.Add(new DTMBCFStepStateDepInfo(data));
            resolver.Add(new DTMBCFStepDepInfo(data));
            resolver.Add(new DTMBDeviceTypeDepInfo(data));
            resolver.Add(new DTMBRestartDepInfo(meas));
        }
    }
}
