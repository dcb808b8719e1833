/*
 * Ties the "RLRhoCdma1xev_Meas_Spectrum" enum parameter to DataObjDepInfo with an empty superiors
 * array, so all change handling is inherited.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
  /// <summary>
  /// Summary description for RLRhoCdma1xev_Meas_SpectrumDepInfo.
  /// </summary>
  public class RLRhoCdma1xev_Meas_SpectrumDepInfo : DataObjDepInfo
  {
    static System.Type[] m_superiors = new Type[0];

    /// <summary>
    /// Enum-typed reference to the parameter the base receives.
    /// </summary>
    private IEnumParameter m_Spectrum;

    public RLRhoCdma1xev_Meas_SpectrumDepInfo(IDataDictionary data)
      : base((IParameter)data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Spectrum"),
      data, m_superiors)
    {
      m_Spectrum = data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Spectrum");
    }

  }
}
