/*
 * Keeps "QHexString" in step with the Q long-code mask, whose dependency info is the only
 * superior. Each Adjust rewrites the string from DecimalToHex of the mask's double value before
 * calling the base Adjust.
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
	/// Summary description for RLRhoCdma1xev_Meas_QHexStrDepInfo.
	/// </summary>
  public class RLRhoCdma1xev_Meas_QHexStrDepInfo: DataObjDepInfo
  {
    static System.Type[] m_superiors =new Type[]
    {
      typeof(RLRhoCdma1xev_Meas_QLongCodeMaskDepInfo)
    };
    private IStringParameter m_QHexStr;
    private IDoubleParameter m_QLongCodeMask;

    public RLRhoCdma1xev_Meas_QHexStrDepInfo(IDataDictionary data):base(
      (IParameter) data.SafeGet<IStringParameter>("QHexString"),
      data, m_superiors)	
    {
      m_QHexStr = data.SafeGet<IStringParameter>("QHexString");
      m_QLongCodeMask = data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Q Long Code Mask");
    }
    
    /// <summary>
    /// Only Adjust refreshes the string; FirstChange is inherited unchanged.
    /// </summary>
    public override void Adjust()
    {
      m_QHexStr.Value = DecimalValToHexValUtilities.DecimalToHex(m_QLongCodeMask.Value);
      base.Adjust ();
    }    
  }
}
