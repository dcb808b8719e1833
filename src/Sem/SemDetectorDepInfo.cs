/*
 * Keeps a SEM detector in step with its auto flag. While auto is on, each adjustment copies the
 * preset detector value into the detector. FirstChange clears the auto flag, after which Adjust
 * leaves the detector as it is.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class SemDetectorDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_detector;
        private IBooleanParameter m_detectorAuto;
        private IEnumParameter m_detectorPresetValue;
        private IEnumParameter m_TraceType;


        public SemDetectorDepInfo(string name, IEnumParameter detector, IBooleanParameter detectorAuto, IEnumParameter detectorPresetValue, IEnumParameter traceType, string[] superiors)
            : base(detector, superiors, name)
        {
            m_detector = detector;
            m_detectorAuto = detectorAuto;
            m_detectorPresetValue = detectorPresetValue;
            m_TraceType = traceType;
        }

        public override void FirstChange()
        {
            m_detectorAuto.Value = false;
        }


        public override void Adjust()
        {
            if (m_detectorAuto.Value)
            {
                m_detector.Value = m_detectorPresetValue.Value;
            }
        }
    }
}
