/*
 * Registers the magnitude-error y-scale auto switch with its y-scale div and ref dep infos, which
 * recompute only while it is true.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    public class YScaleAutoMagErrorDepInfo : AutoSwitchDepInfo
    {
        public YScaleAutoMagErrorDepInfo(IBooleanParameter yScaleAuto)
            : base(yScaleAuto, typeof(YScaleDivMagErrorDepInfo), typeof(YScaleRefMagErrorDepInfo)) 
        {
        }
    }
}
