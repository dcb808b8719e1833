/*
 * Registers the EVM trace's x-scale auto switch together with the EVM x-scale div and ref dep
 * infos.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
	public class XScaleAutoEvmDepInfo : AutoSwitchDepInfo
	{
		public XScaleAutoEvmDepInfo(IBooleanParameter xScaleAuto)
            : base(xScaleAuto, typeof(XScaleDivEvmDepInfo), typeof(XScaleRefEvmDepInfo)) 
		{
		}
	}
}
