/*
 * Sets MarkerPending on the frequency scan measurement whenever Adjust runs. The constructor cast
 * throws unless the measurement is a FreqScanMeasurement.
 */
using BriroDor.Application;
using Common.DR;

namespace BriroDor.Measurements.FrequencyScan
{
    public class MarkerDepInfo : GeneralAbortAndRestartDepInfo
    {
        private FreqScanMeasurement m_meas;

        public MarkerDepInfo(IMeasurement meas, string[] superiors) : base(meas, superiors)
        {
            m_meas = (FreqScanMeasurement)meas;
        }

        public override void Adjust()
        {
            m_meas.MarkerPending = true;
        }
    }

}
