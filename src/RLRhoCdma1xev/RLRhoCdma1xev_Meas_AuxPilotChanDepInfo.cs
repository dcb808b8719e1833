/*
 * Binds the "RLRhoCdma1xev_Meas_Aux-Pilot Chan" on/off parameter to the base dependency logic; the
 * empty superiors array means no other dependency info is named as its superior.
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
	/// Summary description for RLRhoCdma1xev_Meas_AuxPilotChanDepInfo.
	/// </summary>
  public class RLRhoCdma1xev_Meas_AuxPilotChanDepInfo: DataObjDepInfo
  {
    static System.Type[] m_superiors =new Type [0];

    private IOnOffParameter m_AuxPilotChan;

    public RLRhoCdma1xev_Meas_AuxPilotChanDepInfo(IDataDictionary data):base(
      (IParameter) data.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Aux-Pilot Chan"),
      data, m_superiors)	
    {
      // Stores the parameter with its on/off type.
      m_AuxPilotChan = data.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Aux-Pilot Chan");
    }   

  }
}
