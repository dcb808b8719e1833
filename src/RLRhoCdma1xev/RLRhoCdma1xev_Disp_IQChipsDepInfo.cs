/*
 * Binds the "RhoCdma1xev_Disp_IQ Chips" integer parameter to the base dependency logic with no
 * superiors and adds no behaviour of its own; the chip-offset dependency info names this type as
 * its superior.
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
	/// Summary description for RLRhoCdma1xev_Disp_IQChipsDepInfo.
	/// </summary>
  public class RLRhoCdma1xev_Disp_IQChipsDepInfo: DataObjDepInfo
  {
    static System.Type[] m_superiors =new Type [0];

    private IIntParameter m_IQChips;

    public RLRhoCdma1xev_Disp_IQChipsDepInfo(IDataDictionary data):base(
      (IParameter) data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_IQ Chips"),
      data, m_superiors)	
    {
      m_IQChips=data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_IQ Chips");	
    }   

  }
}
