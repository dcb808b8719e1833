/*
 * Binds the "RLRhoCdma1xev_Meas_Sync Type" enum parameter to the inherited dependency handling,
 * declaring no superiors and overriding nothing.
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
  /// RLRhoCdma1xev_Meas_SyncTypeDepInfo class.
  /// </summary>
  public class RLRhoCdma1xev_Meas_SyncTypeDepInfo : DataObjDepInfo
  {
    static System.Type[] m_superiors = new Type[0];

    private IEnumParameter m_SyncType;

    /// <summary>
    /// The same key is read for the base call and for the enum-typed field.
    /// </summary>
    public RLRhoCdma1xev_Meas_SyncTypeDepInfo(IDataDictionary data)
      : base((IParameter)data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Sync Type"),
       data, m_superiors)
    {
      m_SyncType = data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Sync Type");
    }

  }
}
