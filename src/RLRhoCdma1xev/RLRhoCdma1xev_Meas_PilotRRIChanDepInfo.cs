/*
 * Binds the "RLRhoCdma1xev_Meas_Pilot/RRI Chan" on/off parameter to DataObjDepInfo; the empty
 * superiors array and the lack of overrides leave its change handling entirely to the base.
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
	/// Summary description for RLRhoCdma1xev_Meas_PilotRRIChanDepInfo.
	/// </summary>
  public class RLRhoCdma1xev_Meas_PilotRRIChanDepInfo: DataObjDepInfo
  {
    static System.Type[] m_superiors =new Type [0];

    /// <summary>
    /// Stored with its on/off type for typed access.
    /// </summary>
    private IOnOffParameter m_PilotRRIChan;

    public RLRhoCdma1xev_Meas_PilotRRIChanDepInfo(IDataDictionary data):base(
      (IParameter) data.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Pilot/RRI Chan"),
      data, m_superiors)	
    {
      m_PilotRRIChan = data.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Pilot/RRI Chan");
    }   

  }
}
