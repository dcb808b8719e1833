/*
 * Re-decimates the frequency scan's display trace after start, stop, mid-screen frequency or X
 * scale type changes, then fires OnChanged so dependents such as LimitTraceXDepInfo react.
 * Decimation runs only if the scale-type depinfo was visited in this pass or the scan is stopped.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;

namespace BriroDor.Measurements.FrequencyScan
{
    public class DispTraceDecimationDepInfo : SADepInfo
    {
        private FreqScanMeasurement _fscMeas;
        public DispTraceDecimationDepInfo(IMeasurement meas)
            : base(_superiors)
        {
            this._fscMeas = (FreqScanMeasurement)meas;
        }

        public override void Adjust()
        {
            // Without an instigator no change started this pass, so nothing is done.
            if (this._dependencyResolver.Instigator != null)
            {
                bool scaleTypeAdjusted = 
                    this._dependencyResolver.GetDependencyInfo(typeof(XScaleTypeDepInfo).Name).Visited;
                IBooleanParameter paraIsScanStopped = _fscMeas.DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
                if (scaleTypeAdjusted || paraIsScanStopped.Value == true)
                {
                    this._fscMeas.DecimateIfNeeded();
                    this.OnChanged(null, null);
                }
            }

        }
        
        private static Type[] _superiors = new Type[] { typeof(StartFreqDepInfo), typeof(StopFreqDepInfo), 
												typeof(MidScreenFreqDepInfo), typeof(XScaleTypeDepInfo)};
    }
}
