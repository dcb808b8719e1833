/*
 * Derives the swept resolution bandwidth from the measurement type while the RBW auto flag is on.
 * Modulation copies the far-offset RBW when wideband noise is set and the close-offset RBW
 * otherwise. Transient copies the transient close-offset RBW. FirstChange clears the auto flag, so
 * an RBW the user enters is not replaced by the next Adjust.
 */
using BriroDor.Instrument.Shared;
using static BriroDor.MAC.Orfs;
using BriroDor.Measurements;
using BriroDor.Measurements.Orfs;
using Common;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
    using MeasType = BriroDor.MAC.Orfs.MeasType;
  public class SweptRbwDepInfo : global::Common.DR.DataObjDepInfo
  {
    public SweptRbwDepInfo
    (
      string name,
      IDoubleParameter resBw,
      IBooleanParameter resBwAuto,
      IBooleanParameter widebandNoise,
      IEnumParameter measType,
      IDoubleParameter modCloseOffsetRbw,
      IDoubleParameter modFarOffsetRbw,
      IDoubleParameter transCloseOffsetRbw,
      IDoubleParameter transFarOffsetRbw,
      string[] superiors
    )
      : base(resBw, superiors, name)
    {
      m_resBw = resBw;
      m_resBwAuto = resBwAuto;
      m_widebandNoise = widebandNoise;
      m_measType = measType;
      m_modCloseOffsetRbw = modCloseOffsetRbw;
      m_modFarOffsetRbw = modFarOffsetRbw;
      m_transCloseOffsetRbw = transCloseOffsetRbw;
      m_transFarOffsetRbw = transFarOffsetRbw;
    }

    public override void FirstChange()
    {
      // A direct edit to RBW switches auto off, which makes the guard in Adjust skip the
      // recomputation.
      m_resBwAuto.Value = false;
    }

    public override void Adjust()
    {
      // With auto off, RBW keeps whatever value it already holds.
      if (m_resBwAuto.Value)
      {
        switch ((MeasType)m_measType.Value)
        {
          case MeasType.Modulation:
            // Wideband noise selects the far-offset RBW, for example 100 kHz instead of a 30 kHz
            // close-offset value.
            if (m_widebandNoise.Value)
            {
              m_resBw.Value = m_modFarOffsetRbw.Value;
            }
            else
            {
              m_resBw.Value = m_modCloseOffsetRbw.Value;
            }
            break;

          // Measurement types other than these two leave RBW unchanged.
          case MeasType.Transient:
            m_resBw.Value = m_transCloseOffsetRbw.Value;
            break;
        }
      }
    }

    private IDoubleParameter m_resBw;
    private IBooleanParameter m_resBwAuto;
    private IBooleanParameter m_widebandNoise;
    private IEnumParameter m_measType;
    private IDoubleParameter m_modCloseOffsetRbw;
    private IDoubleParameter m_modFarOffsetRbw;
    private IDoubleParameter m_transCloseOffsetRbw;
    private IDoubleParameter m_transFarOffsetRbw;
  }
}
