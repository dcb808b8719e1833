/*
 * Sets the center/span mode flag from whichever frequency control started the current change.
 * Center or span edits set the mode on, and start or stop edits set it off. The four frequency
 * parameters are fetched but not read by Adjust.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.GPSA.Deps
{
    public class CenterSpanModeDepInfo : DataObjDepInfo
    {
        static Type[] _superiors =
            new Type[]
                {
                typeof(SpanDepInfo),
                typeof(CenterFreqDepInfo),
                typeof(StartDepInfo),
                typeof(StopDepInfo),
                };

        IFrequencyParameter _cf;
        IFrequencyParameter _span;
        IFrequencyParameter _start;
        IFrequencyParameter _stop;

        public CenterSpanModeDepInfo(IDataDictionary info) : base(info["CenterSpanMode"], info, _superiors, null) 
        {
            _cf = _data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            _span = _data.SafeGet<IFrequencyParameter>("Span");
            _start = _data.SafeGet<IFrequencyParameter>("Start Frequency UI");
            _stop = _data.SafeGet<IFrequencyParameter>("Stop Frequency UI");
        }

        public override void Adjust()
        {        
            // The instigator is the dependency that began the current resolution pass.
            DependencyInfo instigator = _dependencyResolver.Instigator;

            // With no instigator, or with one that is not listed below, the mode keeps its current
            // value.
            if (instigator != null)
            {
                // The user worked in center/span terms, so that mode is turned on.
                if (instigator is CenterFreqDepInfo || instigator is CFUIDepInfo || instigator is SpanDepInfo)
                {
                    _externalObj.Value = true;
                }
                else if (instigator is StartUIDepInfo || instigator is StopUIDepInfo)
                {
                    // The user worked in start/stop terms, so that mode is turned off.
                    _externalObj.Value = false;
                }
            }
        }
    }
}
