/*
 * Ties the "RLRhoCdma1xev_Meas_Active Code Chan" enum parameter to DataObjDepInfo without
 * superiors, so only the base class reacts to its changes.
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
  /// Summary description for RLRhoCdma1xev_Meas_ActiveCodeChanDepInfo.
  /// </summary>
  public class RLRhoCdma1xev_Meas_ActiveCodeChanDepInfo : DataObjDepInfo
  {
    static System.Type[] m_superiors = new Type[0];

    private IEnumParameter m_ActiveCodeChan;

    public RLRhoCdma1xev_Meas_ActiveCodeChanDepInfo(IDataDictionary data)
      : base((IParameter)data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Active Code Chan"),
      data, m_superiors)
    {
      // Looks up the same key as the base call and stores the result with its enum type.
      m_ActiveCodeChan = data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Active Code Chan");
    }

  }
}
