/*
 * Binds the "RLRhoCdma1xev_Meas_Sync Start Slt" integer parameter to the base dependency logic
 * with no superiors and no overrides.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements;

namespace BriroDor.Measurements.RLRhoCdma1xev
{ 
  /// <summary>
  /// Summary description for RLRhoCdma1xev_Meas_SyncStartSltDepInfo.
  /// </summary>
  public class RLRhoCdma1xev_Meas_SyncStartSltDepInfo : DataObjDepInfo
  {
    static System.Type[] m_superiors = new Type[0];

    private IIntParameter m_SyncStartSlt;

    /// <summary>
    /// Reads the key once for the base call and once for the integer-typed field.
    /// </summary>
    public RLRhoCdma1xev_Meas_SyncStartSltDepInfo(IDataDictionary data)
      : base((IParameter)data.SafeGet<IIntParameter>("RLRhoCdma1xev_Meas_Sync Start Slt"),
      data, m_superiors)
    {
      m_SyncStartSlt = data.SafeGet<IIntParameter>("RLRhoCdma1xev_Meas_Sync Start Slt");
    }

  }
}
