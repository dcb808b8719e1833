/*
 * Registers the phase-error y-scale auto switch with its y-scale div and ref dep infos, which
 * recompute only while the switch is true.
 */
using Keysight.SA.Data;

using Common.DR;
namespace BriroDor.Measurements.CodeDomainCdma2k
{
	public class YScaleAutoPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        public YScaleAutoPhaseErrorDepInfo(IBooleanParameter yScaleAuto)
            : base(yScaleAuto, typeof(YScaleDivPhaseErrorDepInfo), typeof(YScaleRefPhaseErrorDepInfo)) 
		{
		}
	}
}
