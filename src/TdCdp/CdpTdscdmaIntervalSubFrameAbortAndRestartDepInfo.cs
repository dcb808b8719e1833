/*
 * Restarts the measurement through AbortAndRestart after the analysis-subframe or result-length
 * dep infos adjust, without owning a parameter itself.
 */
using Common.DR;
using System;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.TdCdp
{
    public class CdpTdscdmaIntervalSubFrameAbortAndRestartDepInfo : DependencyInfo
    {
        IMeasurement _theMeas;
        public CdpTdscdmaIntervalSubFrameAbortAndRestartDepInfo(IMeasurement meas) : base(new Type[]{typeof(CdpTdscdmaAnalysisSubframeDepInfo),typeof(CdpTdscdmaResultIntervalDepInfo)})
        {
            _theMeas = meas;
        }

        public override void  Adjust()
        {
        	_theMeas.AbortAndRestart();
        }
    }
}
