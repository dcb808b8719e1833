/*
 * Registers the "RLRhoCdma1xev_Meas_Avg Slots" enum parameter with the base dependency logic,
 * naming no superiors and overriding nothing.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.Measurements;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
  public class RLRhoCdma1xev_Meas_AvgSlotsDepInfo : DataObjDepInfo
  {
    static System.Type[] m_superiors = new Type[0];

    private IEnumParameter m_AvgSlots;

    public RLRhoCdma1xev_Meas_AvgSlotsDepInfo(IDataDictionary data)
      : base((IParameter)data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Avg Slots"),
             data, m_superiors)
    {
      // Reads the key a second time to keep an enum-typed reference.
      m_AvgSlots = data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Avg Slots");
    }

  }
}
