/*
 * Keeps the InfoBw frequency parameter tied to the platform database. The constructor looks up
 * both and calls InfoBwUtils.GetMaxInfoBW, and each Adjust calls AdjustMaxValue on the parameter
 * before calling GetMaxInfoBW again.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common;
using BriroDor.Graph.DrawEngine;
using BriroDor.Instrument;
using BriroDor.Utils;
using BriroDor.Measurements;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
  public class IfBwDepInfo : DataObjDepInfo
  {
    /// <summary>
    /// Lists SignalInputPortDepInfo and BbiqSignalInputDepInfo as the superiors passed to the base.
    /// </summary>
    static System.Type[] m_superiors = new Type[]
    { 
      typeof(SignalInputPortDepInfo),
      typeof(BbiqSignalInputDepInfo)
    };
    private IFrequencyParameter m_IFBW;
    protected bool m_IsPresettingFlag = false;
    private System.Collections.Hashtable m_Platform;

    public IfBwDepInfo(IDataDictionary data)
      : base((IParameter)data.SafeGet<IFrequencyParameter>("InfoBw"),
             data, m_superiors)
    {
      m_IFBW = data.SafeGet<IFrequencyParameter>("InfoBw");
      m_Platform =
        data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
      InfoBwUtils.GetMaxInfoBW(m_Platform);
    }

    public override void Adjust()
    {
      InfoBwUtils.AdjustMaxValue(m_IFBW, m_Platform);
      InfoBwUtils.GetMaxInfoBW(m_Platform);
    }

  }
}
