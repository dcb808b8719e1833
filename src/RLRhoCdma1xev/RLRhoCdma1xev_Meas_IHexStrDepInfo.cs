using System;

using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.Measurements;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
	/// <summary>
	/// Summary description for RLRhoCdma1xev_Meas_IHexStrDepInfo.
	/// </summary>
  public class RLRhoCdma1xev_Meas_IHexStrDepInfo: DataObjDepInfo
  {
    static System.Type[] m_superiors =new Type[]
    {
      typeof(RLRhoCdma1xev_Meas_ILongCodeMaskDepInfo)
    };
    private IStringParameter m_IHexStr;
    private IDoubleParameter m_ILongCodeMask;

    public RLRhoCdma1xev_Meas_IHexStrDepInfo(IDataDictionary data):base(
      (IParameter) data.SafeGet<IStringParameter>("IHexString"),
      data, m_superiors)	
    {
      m_IHexStr = data.SafeGet<IStringParameter>("IHexString");
      // The mask parameter is only read here, never written.
      m_ILongCodeMask = data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_I Long Code Mask");
    }
    
    public override void Adjust()
    {
      m_IHexStr.Value = DecimalValToHexValUtilities.DecimalToHex(m_ILongCodeMask.Value);
      base.Adjust ();
    }

  }
}
