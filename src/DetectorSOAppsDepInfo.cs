/*
 * Variant of the detector node that, while auto is on, sets one fixed detector (NormalPeak unless
 * another is passed) and ignores trace types and averaging. The two shorter constructors chain to
 * the last one, which takes the superiors. They default the superiors to DetectorAutoDepInfo and
 * TraceTypeSOAppsDepInfo.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements
{
    public class DetectorSOAppsDepInfo : DataObjDepInfo
    {
        IEnumParameter m_detector;
        IBooleanParameter m_detectorAuto;
        Detector m_AutoDetectorType;

        public DetectorSOAppsDepInfo(IEnumParameter detector, IBooleanParameter detectorAuto)
            : this(detector, detectorAuto, Detector.NormalPeak)
        {
        }

        public DetectorSOAppsDepInfo(IEnumParameter detector, IBooleanParameter detectorAuto, Detector detectorType)
            : this(detector, detectorAuto, detectorType, new Type[] { typeof(DetectorAutoDepInfo), typeof(TraceTypeSOAppsDepInfo) })
        {
        }

        public DetectorSOAppsDepInfo(IEnumParameter detector, IBooleanParameter detectorAuto, Detector detectorType, params Type[] superiors)
            : base(detector, superiors)
        {
            _name = typeof(DetectorDepInfo).Name; // Intentional use of DetectorDepInfo so that files consuming DepInfos do not require any changes by consumers of the Parameters.
            m_detector = detector;
            m_detectorAuto = detectorAuto;
            m_AutoDetectorType = detectorType;
        }

        /// <summary>
        /// A direct edit turns auto off, and Adjust writes the detector only while auto is on, so
        /// the edited value stays.
        /// </summary>
        public override void FirstChange()
        {
            m_detectorAuto.Value = false;
        }

        public override void Adjust()
        {
            if (m_detectorAuto.Value)
            {
                m_detector.Value = m_AutoDetectorType;
            }
        }
    }
}
