/*
 * Passes the Cdsp2 X auto-scaling switch and the XScaleDivCdsp2DepInfo and XScaleRefCdsp2DepInfo
 * types to AutoSwitchDepInfo, adding no logic of its own.
 */
using System;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TdCdp
{
    public class XAutoScalingCdsp2DepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingCdsp2DepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivCdsp2DepInfo), typeof(XScaleRefCdsp2DepInfo) })
        {
        }
    }
}
