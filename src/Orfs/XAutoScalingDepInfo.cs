/*
 * Owns the X auto-scaling flag through AutoSwitchDepInfo. When a change leaves the flag on,
 * FirstChange sets the X reference update flag to true. Turning the flag off does nothing here.
 */
using BriroDor.Instrument;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.Orfs;
using BriroDor.MAC;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
	public class XAutoScalingDepInfo : global::Common.DR.AutoSwitchDepInfo
	{
		public XAutoScalingDepInfo(string name, IBooleanParameter xRefUpdate, IBooleanParameter xAutoScaling,
              string[] superiors) : base(xAutoScaling, superiors, name)
		{
      m_xRefUpdate = xRefUpdate;
		  m_xAutoScaling = xAutoScaling;
		}

	  public override void FirstChange()
	  {
	    if (m_xAutoScaling.Value)
	    {
	      m_xRefUpdate.Value = true;
	    }
	  }

    private readonly IBooleanParameter m_xRefUpdate;
    private readonly IBooleanParameter m_xAutoScaling;
  }
}
