/*
 * Keeps start below stop when the start frequency changes, and brings span, last span and center
 * into line with it. Adjust first forces start to 10 under stop, or equal to stop in zero span.
 * Only when an instigator exists does it recompute span, record the previous span, enforce a span
 * of at least 10 outside zero span and set center to the midpoint.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using System;

namespace BriroDor.GPSA.Deps;

public class StartDepInfo : DataObjDepInfo
{
    public StartDepInfo(IDataDictionary info)
        : base(info["Start Frequency"], info, _superiors, null)
    {
        _span = (IFrequencyParameter)info["Span"];
        _lastSpan = (IFrequencyParameter)info["LastSpan"];
        _zeroSpan = (IBooleanParameter)info["ZeroSpanBoolean"];
        _center = (IFrequencyParameter)info["Center Frequency"];
        _start = (IFrequencyParameter)info["Start Frequency"];
        _stop = (IFrequencyParameter)info["Stop Frequency"];
        _offset = (IFrequencyParameter)info["Frequency Offset"];
    }

    public override void Adjust()
    {
        // Example: start 1000 and stop 1000 outside zero span give start 990.
        if (_start.Value >= _stop.Value)
        {
            if (!_zeroSpan.Value)
            {
                _start.Value = _stop.Value - 10;
            }
            else // allow 0 span
            {
                _start.Value = _stop.Value;
            }
        }

        var instigator = _dependencyResolver.Instigator;
        // Without an instigator, only the ordering above is applied, and span and center keep
        // their values.
        if (instigator == null)
            return;
        double calcedSpan = _stop.Value - _start.Value;
        if (_span.Value != calcedSpan)
        {
            _lastSpan.Value = _span.Value;
            if (!_zeroSpan.Value && calcedSpan >= 0 && calcedSpan < 10)
            {
                // A span between 0 and 10 is raised to 10 when not in zero span. For example,
                // start 995 and stop 1000 give a span of 10 and a start of 990.
                calcedSpan = 10;
                _start.Value = _stop.Value - calcedSpan;
            }
            _span.Value = calcedSpan;

            // Re-reads span after setting it. If the parameter holds a value other than the one
            // written, start is moved so that stop minus start equals the stored span.
            if (calcedSpan != _span.Value)
            {
                _start.Value = _stop.Value - _span.Value;
            }
        }
        _center.Value = (_start.Value + _stop.Value) / 2;
    }

    private static Type[] _superiors = {typeof(StopDepInfo)};

    private IFrequencyParameter _span;
    private IFrequencyParameter _lastSpan;
    private IBooleanParameter _zeroSpan;
    private IFrequencyParameter _center;
    private IFrequencyParameter _start;
    private IFrequencyParameter _stop;
    private IFrequencyParameter _offset;
}
