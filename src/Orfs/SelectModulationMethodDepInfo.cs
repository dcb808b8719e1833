/*
 * Keeps the modulation method and the measurement method parameters in step, in both directions.
 * FirstChange maps a changed modulation method onto the measurement method. A Sweep choice is
 * accepted only for the Modulation and Transient measurement types; for any other type it is put
 * back to its previous value. Adjust maps the measurement method back onto the modulation method.
 */
using static BriroDor.MAC.Orfs;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
    using MeasType = BriroDor.MAC.Orfs.MeasType;
  public class SelectModulationMethodDepInfo : global::Common.DR.DataObjDepInfo
  {
    public SelectModulationMethodDepInfo(string name, IEnumParameter measType, IEnumParameter measMethod, 
      IEnumParameter modMethod, string[] superiors)
      : base(modMethod, superiors, name)
    {
      m_measType = measType;
      m_measMethod = measMethod;
      m_modMethod = modMethod;
    }

    public override void FirstChange()
    {
      switch ((OrfsMeasurement.ModulationMethod)m_modMethod.Value)
      {
        case OrfsMeasurement.ModulationMethod.Discrete:
          m_measMethod.Value = MeasMethod.DiscreteMethod;
          break;
        case OrfsMeasurement.ModulationMethod.Sweep:
          if (((MeasType)m_measType.Value == MeasType.Modulation)
            || ((MeasType)m_measType.Value == MeasType.Transient))
          {
            m_measMethod.Value = MeasMethod.SweptMethod;
          }
          else
          {
            // Reverting to PreviousValue undoes the Sweep choice and leaves the measurement method
            // as it was.
            m_modMethod.Value = m_modMethod.PreviousValue;
          }
          break;
      }
    }

    public override void Adjust()
    {
      // Any other measurement method, such as DiscreteSingleOffset, leaves the modulation method
      // unchanged.
      switch ((MeasMethod)m_measMethod.Value)
      {
        case MeasMethod.DiscreteMethod:
          m_modMethod.Value = OrfsMeasurement.ModulationMethod.Discrete;
          break;
        case MeasMethod.SweptMethod:
          m_modMethod.Value = OrfsMeasurement.ModulationMethod.Sweep;
          break;
      }
    }

    private IEnumParameter m_measType;
    private IEnumParameter m_measMethod;
    private IEnumParameter m_modMethod;
  }
}
