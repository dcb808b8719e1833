/*
 * Registers the "RLRhoCdma1xev_Meas_Freq Error ST0_1" frequency parameter with DataObjDepInfo; it
 * names no superiors and inherits all change handling.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
  /// <summary>
  /// Summary description for RLRhoCdma1xev_Meas_FreqErrorST01DepInfo.
  /// </summary>
  public class RLRhoCdma1xev_Meas_FreqErrorST01DepInfo : DataObjDepInfo
  {
    static System.Type[] m_superiors = new Type[0];

    /// <summary>
    /// Frequency-typed reference to the parameter the base receives as IParameter.
    /// </summary>
    private IFrequencyParameter m_FreqErrorST01;

    public RLRhoCdma1xev_Meas_FreqErrorST01DepInfo(IDataDictionary data)
      : base((IParameter)data.SafeGet<IFrequencyParameter>("RLRhoCdma1xev_Meas_Freq Error ST0_1"),
      data, m_superiors)
    {
      m_FreqErrorST01 = data.SafeGet<IFrequencyParameter>("RLRhoCdma1xev_Meas_Freq Error ST0_1");
    }

  }
}
