/*
 * Passes the magnitude-error X auto-scaling switch and the XScaleDivMagErrorDepInfo and
 * XScaleRefMagErrorDepInfo types to AutoSwitchDepInfo, adding no logic of its own.
 */
using System;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TdCdp
{
    public class XAutoScalingMagErrorDepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingMagErrorDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivMagErrorDepInfo), typeof(XScaleRefMagErrorDepInfo) })
        {
        }
    }
}
