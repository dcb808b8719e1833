/*
 * Adapts the base gate holdoff dependency to the monitor spectrum, where detectors are set per
 * trace. It reports no scalar detector and supplies the per-trace detector and trace update arrays
 * instead. It uses the GateHoldoffDepInfo name.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.MonitorSpectrum
{
    class MonitorSpecGateHoldoffDepInfo : GateHoldoffDepInfo
    {

        public MonitorSpecGateHoldoffDepInfo(IDataDictionary dataDictionary, string[] superiors)
            : base(dataDictionary, superiors)
        {
            _name = typeof(GateHoldoffDepInfo).Name;
        }

        protected override IEnumParameter GetDetector()
        {
            // MonitorSpec DetectorArray is taking the spot of Detector.
            return null;
        }

        protected override IEnumParameterArray GetDetectorArray()
        {
            return _data.SafeGet<IEnumParameterArray>(NameStrings.DetectorArray);
        }

        protected override IBooleanParameterArray GetTraceUpdateArray()
        {
            return _data.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateArray);
        }
    }
}
