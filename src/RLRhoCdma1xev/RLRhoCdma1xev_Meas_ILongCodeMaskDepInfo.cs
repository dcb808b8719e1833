using System;

using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.Measurements;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
  public class RLRhoCdma1xev_Meas_ILongCodeMaskDepInfo: DataObjDepInfo
  {
    static System.Type[] m_superiors =new Type[0];

    private IDoubleParameter m_ILongCodeMask;

    public RLRhoCdma1xev_Meas_ILongCodeMaskDepInfo(IDataDictionary data):base(
      (IParameter) data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_I Long Code Mask"),
      data, m_superiors)	
    {
      // Typed reference to the same parameter.
      m_ILongCodeMask = data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_I Long Code Mask");
    }   
  }
}
