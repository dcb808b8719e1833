/*
 * Binds the first symbol-power trace's x-scale auto switch to its div and ref dep infos, which
 * recompute only while it is on.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
	public class XScaleAutoSymbolPower1DepInfo : AutoSwitchDepInfo
	{
		public XScaleAutoSymbolPower1DepInfo(IBooleanParameter xScaleAuto)
            : base(xScaleAuto, typeof(XScaleDivSymbolPower1DepInfo), typeof(XScaleRefSymbolPower1DepInfo)) 
		{
		}
	}
}
