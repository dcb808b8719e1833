/*
 * Passes the X auto-scaling switch and the XScaleDivDepInfo and XScaleRefDepInfo types to
 * AutoSwitchDepInfo, adding no logic of its own.
 */
using System;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TdCdp
{
    public class XAutoScalingDepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingDepInfo(IBooleanParameter xAutoScaling)
            :base(xAutoScaling, new Type[] { typeof(XScaleDivDepInfo), typeof(XScaleRefDepInfo) })
        {
        }
    }
}
