/*
 * Binds the "RLRhoCdma1xev_Meas_Data Chan ST2_3" enum parameter to the base dependency logic with
 * an empty superiors array and no overridden methods.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
  /// <summary>
  /// Summary description for RLRhoCdma1xev_Meas_DataChanST23DepInfo.
  /// </summary>
  public class RLRhoCdma1xev_Meas_DataChanST23DepInfo : DataObjDepInfo
  {
    static System.Type[] m_superiors = new Type[0];

    private IEnumParameter m_DataChanST23;
    
    public RLRhoCdma1xev_Meas_DataChanST23DepInfo(IDataDictionary data)
      : base((IParameter)data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Data Chan ST2_3"),
       data, m_superiors)
    {
      // Stores the same parameter with its enum type alongside the base's IParameter reference.
      m_DataChanST23 = data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Data Chan ST2_3");
    }

  }
}
