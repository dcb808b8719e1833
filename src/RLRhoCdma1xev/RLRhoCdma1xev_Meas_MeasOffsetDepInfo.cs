/*
 * Registers the "RLRhoCdma1xev_Meas_Meas Offset" double parameter with the base dependency logic,
 * declaring no superiors and overriding no methods.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
  /// <summary>
  /// Summary description for RLRhoCdma1xev_Meas_MeasOffsetDepInfo.
  /// </summary>
  public class RLRhoCdma1xev_Meas_MeasOffsetDepInfo : DataObjDepInfo
  {
    static System.Type[] m_superiors = new Type[0];

    private IDoubleParameter m_MeasOffset;

    /// <summary>
    /// Passes the parameter to the base as IParameter, then reads it again by key to keep its
    /// double type.
    /// </summary>
    public RLRhoCdma1xev_Meas_MeasOffsetDepInfo(IDataDictionary data)
      : base((IParameter)data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Meas Offset"),
      data, m_superiors)
    {
      m_MeasOffset = data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Meas Offset");
    }

  }
}
