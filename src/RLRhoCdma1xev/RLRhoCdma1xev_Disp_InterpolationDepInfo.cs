/*
 * Binds the "RhoCdma1xev_Disp_Interpolation" on/off parameter to the base with no superiors and no
 * overridden behaviour.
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
  /// Summary description for RLRhoCdma1xev_Disp_InterpolationDepInfo.
  /// </summary>
  public class RLRhoCdma1xev_Disp_InterpolationDepInfo : DataObjDepInfo
  {
    static System.Type[] m_superiors = new Type[0];

    /// <summary>
    /// The X Delta dependency info lists this type as its superior and reads the same parameter to
    /// choose its step.
    /// </summary>
    private IOnOffParameter m_Interpolation;

    public RLRhoCdma1xev_Disp_InterpolationDepInfo(IDataDictionary data)
      : base((IParameter)data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation"),
       data, m_superiors)
    {
      m_Interpolation = data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation");      
    }

  }
}
