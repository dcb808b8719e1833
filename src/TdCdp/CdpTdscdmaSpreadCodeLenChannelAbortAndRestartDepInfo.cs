/*
 * Restarts the measurement through AbortAndRestart after the spread-code-length,
 * displayed-spread-code-length or code-channel dep infos adjust. It owns no parameter itself.
 */
using Common.DR;
using System;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.TdCdp
{
    public class CdpTdscdmaSpreadCodeLenChannelAbortAndRestartDepInfo : DependencyInfo
    {
        IMeasurement _theMeas;
        public CdpTdscdmaSpreadCodeLenChannelAbortAndRestartDepInfo(IMeasurement meas) : base(new Type[] { typeof(CdpSpreadCodeLengthDepInfo), typeof(CdpDispSpreadCodeLengthDepInfo), typeof(CdpCodeChannelDepInfo) })
        {
            _theMeas = meas;
        }

        public override void Adjust()
        {
            _theMeas.AbortAndRestart();
        }
    }
}
