/*
 * Registers the "RLRhoCdma1xev_Meas_Q Long Code Mask" double parameter with the base, with no
 * superiors; the Q hex-string dependency info lists this type as its superior.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
  public class RLRhoCdma1xev_Meas_QLongCodeMaskDepInfo : DataObjDepInfo
  {
    static System.Type[] m_superiors = new Type[0];

    private IDoubleParameter m_QLongCodeMask;

    public RLRhoCdma1xev_Meas_QLongCodeMaskDepInfo(IDataDictionary data)
      : base((IParameter)data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Q Long Code Mask"),
      data, m_superiors)
    {
      m_QLongCodeMask = data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Q Long Code Mask");
    }
  }
}
