/*
 * Notifies the frequency scan's limit handler that start or stop frequency changed whenever it is
 * adjusted. Its only superior is DispTraceDecimationDepInfo, which fires OnChanged after
 * re-decimating.
 */
using Common.DR;
using BriroDor.Application;

namespace BriroDor.Measurements.FrequencyScan
{
    public class LimitTraceXDepInfo : SADepInfo
    {
        private FreqScanMeasurement m_meas;


        public LimitTraceXDepInfo(IMeasurement meas)
            : base(_sup)
        {
            this.m_meas = (FreqScanMeasurement)meas;
        }

        public override void Adjust()
        {
            this.m_meas.LimitHandler.StartStopFreqChanged();
        }

        private static string[] _sup = new string[] { typeof(DispTraceDecimationDepInfo).Name };
    }
}
