/*
 * Computes the automatic sweep time for this measurement, building on the sweep-time rule in
 * SweepTimeDepInfo. The constructor binds the base class to parameters looked up by name in the
 * data dictionary and passes it the list of dependency types. It also keeps the gate state and
 * analysis time slot parameters for Adjust. Adjust lets the base class run first and then, only
 * while Sweep Time Auto is on, either replaces the sweep time when the gate is off or scales the
 * base result when the gate is on.
 */
using System;
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
  public class TdscdmaSweepTimeDepInfo : SweepTimeDepInfo
  {
    /// <summary>
    /// Dependency types handed to the base constructor as this class's superiors; one array is
    /// shared by all instances.
    /// </summary>
    static Type[] m_superiors = new[]{
      typeof(RbwDepInfo),
      typeof(CenterFreqDepInfo),
      typeof(SpanDepInfo),
      typeof(VbwDepInfo),
      typeof(SweepPointsDepInfo),
      typeof(SweepTimeAutoDepInfo),
      typeof(DetectorDepInfo),
      typeof(GateStateDepInfo),
      typeof(TdscdmaAnalysisTimeSlotDepInfo),
    };
    private IBooleanParameter m_sweepGateState;
    private readonly IEnumParameter m_analysisTimesSlot;

    public TdscdmaSweepTimeDepInfo(MeasurementBase theMeas, BriroDor.InstInterfaces.IDataDictionary data)
      : base(theMeas,
      data.SafeGet<ITimeParameter>("Sweep Time"),
      data.SafeGet<IBooleanParameter>("Sweep Time Auto"),
      data.SafeGet<IFrequencyParameter>("Center Frequency"),
      data.SafeGet<IFrequencyParameter>("Span"),
      data.SafeGet<IFrequencyParameter>("AcpResolutionBandwidthHW"),
      data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape"),
      data.SafeGet<IFrequencyParameter>("Video Bandwidth"),
      data.SafeGet<IIntParameter>("Sweep Points"),
      data.SafeGet<IEnumParameter>("Detector"),
      m_superiors,
      null, null, null, null)
    {
      m_sweepGateState = DicUtil.SafeBind(data, "GateState", typeof(IBooleanParameter)) as IBooleanParameter;
      m_analysisTimesSlot = data["Analysis TimeSlot"] as IEnumParameter;
    }

    public override void Adjust()
    {
      base.Adjust();

      // This is read and cast before the gate check, so the analysis time slot parameter must hold
      // a valid value even when the gate is off.
      var analysisTSValue = (StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisTimesSlot.Value;

      if (m_sweepGateState.Value == false)
      {//gate off time auto
        if (SweepTimeAuto.Value)
        {
          // With the gate off, the base result is discarded and the time becomes 0.005 per sweep
          // point, e.g. 1001 points gives 5.005.
          SweepTime.Value = SweepPoints.Value * 0.005;
        }
      }
      else
      { // gate on time auto
        if (SweepTimeAuto.Value)
        {
          // With the gate on, this multiplies whatever base.Adjust left, e.g. 10 becomes 40 for
          // slot23, 80 for slot34 and 120 for any other slot.
          if (analysisTSValue == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.slot23)
          {
            SweepTime.Value *= 4;//gate set2
          }
          else if (analysisTSValue == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.slot34)
          {
            SweepTime.Value *= 8;//gate set3
          }
          else
          {
            SweepTime.Value *= 12;//gate set1
          }
        }
      }
    }
  }
}
