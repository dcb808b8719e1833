/*
 * Passes the Cdsp X auto-scaling switch and the XScaleDivCdspDepInfo and XScaleRefCdspDepInfo
 * types to AutoSwitchDepInfo, adding no logic of its own.
 */
using System;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TdCdp
{
    public class XAutoScalingCdspDepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingCdspDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivCdspDepInfo), typeof(XScaleRefCdspDepInfo) })
        {
        }
    }
}
