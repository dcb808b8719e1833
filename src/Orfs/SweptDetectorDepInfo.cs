/*
 * Adjust forces the detector from the measurement type: Positive for Modulation and Sample for
 * Transient. Any other type leaves the detector alone. The detector parameter is the object this
 * node owns.
 */
using BriroDor.Instrument.Shared;
using BriroDor.Measurements;
using BriroDor.Measurements.Orfs;
using BriroDor.Types;
using Common;
using static BriroDor.MAC.Orfs;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
    using MeasType = BriroDor.MAC.Orfs.MeasType;
  public class SweptDetectorDepInfo : global::Common.DR.DataObjDepInfo
  {
    public SweptDetectorDepInfo
    (
      string name,
      IEnumParameter detector,
      IEnumParameter measType,
      string[] superiors
    )
      : base(detector, superiors, name)
    {
      m_detector = detector;
      m_measType = measType;
    }

    /// <summary>
    /// Empty, so a direct change to the detector starts no follow-up here.
    /// </summary>
    public override void FirstChange()
    {
    }

    public override void Adjust()
    {
      switch ((MeasType)m_measType.Value)
      {
        case MeasType.Modulation:
          m_detector.Value = Detector.Positive;
          break;

        case MeasType.Transient:
          m_detector.Value = Detector.Sample;
          break;
      }
    }

    private IEnumParameter m_detector;
    private IEnumParameter m_measType;
  }
}
