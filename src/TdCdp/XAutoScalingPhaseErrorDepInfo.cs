/*
 * Passes the phase-error X auto-scaling switch and the XScaleDivPhaseErrorDepInfo and
 * XScaleRefPhaseErrorDepInfo types to AutoSwitchDepInfo, adding no logic of its own.
 */
using System;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TdCdp
{
    public class XAutoScalingPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingPhaseErrorDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivPhaseErrorDepInfo), typeof(XScaleRefPhaseErrorDepInfo) })
        {
        }
    }
}
