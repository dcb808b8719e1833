/*
 * While the ratio auto flag is on, sets the VBW/RBW ratio from the measurement type: 1.0 for
 * Modulation and 3.0 for Transient. Other types leave it as it is. FirstChange is empty, so a
 * direct edit to the ratio leaves the auto flag unchanged.
 */
using BriroDor.Instrument.Shared;
using static BriroDor.MAC.Orfs;
using BriroDor.Measurements;
using BriroDor.Measurements.Orfs;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
    using MeasType = BriroDor.MAC.Orfs.MeasType;
  public class SweptVbwRbwRatioDepInfo : global::Common.DR.DataObjDepInfo
  {
    public SweptVbwRbwRatioDepInfo(string name, IDoubleParameter vbwRbwRatio,
                     IBooleanParameter vbwRbwRatioAuto, IEnumParameter measType, string[] superiors)
      : base(vbwRbwRatio, superiors, name)
    {
      m_vbwRbwRatio = vbwRbwRatio;
      m_vbwRbwRatioAuto = vbwRbwRatioAuto;
      m_measType = measType;
    }

    public override void FirstChange()
    {
    }

    public override void Adjust()
    {
      // Example: Transient with RBW 30 kHz yields ratio 3, which SweptVbwDepInfo turns into a 90
      // kHz VBW.
      if (m_vbwRbwRatioAuto.Value)
      {
        switch ((MeasType)m_measType.Value)
        {
          case MeasType.Modulation:
            m_vbwRbwRatio.Value = 1.0;
            break;

          case MeasType.Transient:
            m_vbwRbwRatio.Value = 3.0;
            break;
        }
      }
    }

    private IDoubleParameter m_vbwRbwRatio;
    private IBooleanParameter m_vbwRbwRatioAuto;
    private IEnumParameter m_measType;
  }
}
