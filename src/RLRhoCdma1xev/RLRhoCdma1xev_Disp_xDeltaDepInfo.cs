/*
 * Derives the "X Delta" value from the interpolation switch, which is this object's only superior.
 * Both FirstChange and Adjust recompute the value before calling the base, so any value set
 * directly is overwritten on the next pass.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.Measurements;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
  /// <summary>
  /// Summary description for RLRhoCdma1xev_Disp_xDeltaDepInfo.
  /// </summary>
  public class RLRhoCdma1xev_Disp_xDeltaDepInfo : DataObjDepInfo
  {
    static System.Type[] m_superiors = new Type[]
    {
      typeof(RLRhoCdma1xev_Disp_InterpolationDepInfo)
    };

    private IOnOffParameter m_Interpolation;
    private IDoubleParameter m_xDelta;

    public RLRhoCdma1xev_Disp_xDeltaDepInfo(IDataDictionary data)
      : base((IParameter)data.SafeGet<IDoubleParameter>("X Delta"),
        data, m_superiors)
    {
      m_Interpolation = data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation");
      m_xDelta = data.SafeGet<IDoubleParameter>("X Delta");
    }

    public override void FirstChange()
    {
      doChange();
      base.FirstChange();
    }

    public override void Adjust()
    {
      doChange();
      base.Adjust();
    }

    private void doChange()
    {
      // Off selects a step of 0.25, and any other value selects 1.0.
      if (m_Interpolation.Value == OnOffValue.Off)
      {
        m_xDelta.Value = 0.25;
      }
      else
      {
        m_xDelta.Value = 1.0;
      }
    }
  }
}
