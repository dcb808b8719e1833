/*
 * Binds the "RhoCdma1xev_Disp_I/Q Combined Power Bar" on/off parameter to the inherited dependency
 * handling; with an empty superiors array and no overrides, all change handling comes from
 * DataObjDepInfo.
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
  /// Summary description for RLRhoCdma1xev_Disp_IQCombinedDepInfo.
  /// </summary>
  public class RLRhoCdma1xev_Disp_IQCombineDepInfo : DataObjDepInfo
  {
    static System.Type[] m_superiors = new Type[]
      {
      };

    private IOnOffParameter m_iqCombined;

    public RLRhoCdma1xev_Disp_IQCombineDepInfo(IDataDictionary data)
      : base((IParameter)data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar"),
            data, m_superiors)
    {
      // Keeps a typed reference to the same parameter the base receives.
      m_iqCombined = data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");
    }

  }
}
