/*
 * Hooks the phase-error x-scale auto switch to its div and ref dep infos, which recompute only
 * while the switch is true.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
	public class XScaleAutoPhaseErrorDepInfo : AutoSwitchDepInfo
	{
		public XScaleAutoPhaseErrorDepInfo(IBooleanParameter xScaleAuto)
            : base(xScaleAuto, typeof(XScaleDivPhaseErrorDepInfo), typeof(XScaleRefPhaseErrorDepInfo)) 
		{
		}
	}
}
