/*
 * Registers the magnitude-error trace's x-scale auto switch together with its x-scale div and ref
 * dep infos.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
	public class XScaleAutoMagErrorDepInfo : AutoSwitchDepInfo
	{
		public XScaleAutoMagErrorDepInfo(IBooleanParameter xScaleAuto)
            : base(xScaleAuto, typeof(XScaleDivMagErrorDepInfo), typeof(XScaleRefMagErrorDepInfo)) 
		{
		}
	}
}
