/*
 * Applies the start rule in reverse when the stop frequency changes. Adjust forces stop to 10
 * above start, or equal to start in zero span. When an instigator exists, it recomputes span with
 * the previous value saved to LastSpan, and sets center to the midpoint.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using System;

namespace BriroDor.GPSA.Deps;

public class StopDepInfo : DataObjDepInfo
{
    public StopDepInfo(IDataDictionary info)
        : base(info["Stop Frequency"], info, _superiors, null)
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
        // Example: start 500 and stop 400 outside zero span give stop 510. In zero span, stop
        // becomes 500.
        if (_stop.Value <= _start.Value)
        {
            if (!_zeroSpan.Value)
            {
                _stop.Value = _start.Value + 10;
            }
            else // allow 0 span
            {
                _stop.Value = _start.Value;
            }
        }

        var instigator = _dependencyResolver.Instigator;
        // Without an instigator, span and center keep their values.
        if (instigator == null)
            return;
        double calcedSpan = _stop.Value - _start.Value;
        if (_span.Value != calcedSpan)
        {
            _lastSpan.Value = _span.Value;
            // A span between 0 and 10 outside zero span becomes 10, and the previous span goes to
            // LastSpan first; stop moves to start + 10.
            if (!_zeroSpan.Value && calcedSpan >= 0 && calcedSpan < 10)
            {
                calcedSpan = 10;
                _stop.Value = _start.Value + calcedSpan;
            }
            _span.Value = calcedSpan;

            // If span holds a value other than the one just written, stop is moved to start plus
            // the stored span.
            if (calcedSpan != _span.Value)
            {
                _stop.Value = _start.Value + _span.Value;
            }
        }
        _center.Value = (_start.Value + _stop.Value) / 2;
    }

    /// <summary>
    /// StartDepInfo names this class in its own list, and this class names StartDepInfo.
    /// </summary>
    private static Type[] _superiors = {typeof(StartDepInfo)};

    private IFrequencyParameter _span;
    private IFrequencyParameter _lastSpan;
    private IBooleanParameter _zeroSpan;
    private IFrequencyParameter _center;
    private IFrequencyParameter _start;
    private IFrequencyParameter _stop;
    private IFrequencyParameter _offset;
}
