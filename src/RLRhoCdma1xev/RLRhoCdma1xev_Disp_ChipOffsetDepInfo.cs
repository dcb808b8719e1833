/*
 * Keeps the display chip offset inside 1024 chips: whenever the offset plus the IQ Chips count
 * would exceed 1024, the offset is pulled back so the sum equals 1024. The IQ Chips dependency
 * info is its only superior.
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
	/// Summary description for RLRhoCdma1xev_Disp_ChipOffsetDepInfo.
	/// </summary>
  public class RLRhoCdma1xev_Disp_ChipOffsetDepInfo: DataObjDepInfo
  {
    static System.Type[] m_superiors =new Type[]
    {
      typeof(RLRhoCdma1xev_Disp_IQChipsDepInfo)
    };

    private IIntParameter m_ChipOffset;
    private IIntParameter m_IQChips;

    public RLRhoCdma1xev_Disp_ChipOffsetDepInfo(IDataDictionary data):base(
      (IParameter) data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_Chip Offset"),
      data, m_superiors)	
    {
      m_ChipOffset=data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_Chip Offset");	
      m_IQChips=data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_IQ Chips");      
    }
    
    /// <summary>
    /// Clamping runs before the base call in both FirstChange and Adjust, so the base sees the
    /// corrected offset.
    /// </summary>
    public override void FirstChange()
    {
      doChange();
      base.FirstChange();
    }

    public override void Adjust()
    {
      doChange();
      base.Adjust ();
    }

    private void doChange()
    {
      int offset = m_ChipOffset.Value;
      int nChips = m_IQChips.Value;

      // Only the upper bound is enforced; 256 IQ chips with an offset of 900 sets the offset to
      // 768.
      if(offset + nChips > 1024)
      {
        m_ChipOffset.Value = 1024 - nChips;
      }
    }

  }
}
