/*
 * Passes the EVM X auto-scaling switch and the XScaleDivEvmDepInfo and XScaleRefEvmDepInfo types
 * to AutoSwitchDepInfo, adding no logic of its own.
 */
using System;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TdCdp
{
    public class XAutoScalingEvmDepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingEvmDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivEvmDepInfo), typeof(XScaleRefEvmDepInfo) })
        {
        }
    }
}
