/*
 * Binds the second symbol-power trace's x-scale auto switch to its div and ref dep infos, which
 * recompute only while it is on.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
	public class XScaleAutoSymbolPower2DepInfo : AutoSwitchDepInfo
	{
		public XScaleAutoSymbolPower2DepInfo(IBooleanParameter xScaleAuto)
            : base(xScaleAuto, typeof(XScaleDivSymbolPower2DepInfo), typeof(XScaleRefSymbolPower2DepInfo)) 
		{
		}
	}
}
