/*
 * Registers the "RLRhoCdma1xev_Meas_Sync Start Slt State" boolean parameter with DataObjDepInfo;
 * it names no superiors, not even the Sync Start Slt dependency info, and adds no behaviour.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
  /// <summary>
  /// RLRhoCdma1xev_Meas_SyncStartSltStateDepInfo class.
  /// </summary>
  public class RLRhoCdma1xev_Meas_SyncStartSltStateDepInfo : DataObjDepInfo
  {
    static System.Type[] m_superiors = new Type[0];

    /// <summary>
    /// Boolean-typed handle on the same parameter.
    /// </summary>
    private IBooleanParameter m_SyncStartSltState;

    public RLRhoCdma1xev_Meas_SyncStartSltStateDepInfo(IDataDictionary data)
      : base((IParameter)data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_Sync Start Slt State"),
      data, m_superiors)
    {
      m_SyncStartSltState = data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_Sync Start Slt State");
    }

  }
}
