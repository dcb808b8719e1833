/*
 * While VBW auto is on, sets the video bandwidth to RBW times the VBW/RBW ratio. A direct VBW edit
 * clears the auto flag.
 */
using BriroDor.Instrument.Shared;
using BriroDor.Measurements;
using BriroDor.Measurements.Orfs;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
  public class SweptVbwDepInfo : global::Common.DR.DataObjDepInfo
  {
    public SweptVbwDepInfo(string name, IDoubleParameter resBw, IDoubleParameter videoBw,
                     IBooleanParameter videoBwAuto, IDoubleParameter vbwRbwRatio, string[] superiors)
      : base(videoBw, superiors, name)
    {
      m_resBw = resBw;
      m_videoBw = videoBw;
      m_videoBwAuto = videoBwAuto;
      m_vbwRbwRatio = vbwRbwRatio;
    }

    public override void FirstChange()
    {
      // Turning auto off keeps the entered VBW from being overwritten by Adjust.
      m_videoBwAuto.Value = false;
    }

    public override void Adjust()
    {
      if (m_videoBwAuto.Value)
      {
        // Example: RBW 30 kHz with ratio 3 gives VBW 90 kHz.
        m_videoBw.Value = m_resBw.Value * m_vbwRbwRatio.Value;
      }
    }

    private IDoubleParameter m_resBw;
    private IDoubleParameter m_videoBw;
    private IBooleanParameter m_videoBwAuto;
    private IDoubleParameter m_vbwRbwRatio;
  }
}
