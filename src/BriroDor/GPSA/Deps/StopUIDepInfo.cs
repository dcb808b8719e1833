/*
 * Maps a change of the stop frequency UI value onto the stop frequency by subtracting the
 * frequency offset, in FirstChange. When the integer gap from the old start to the new stop is
 * odd, start moves by 1 and span and center are recomputed from the new pair.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using System;

namespace BriroDor.GPSA.Deps;

public class StopUIDepInfo : DataObjDepInfo
{
    public StopUIDepInfo(IDataDictionary info)
        : base(info["Stop Frequency UI"], info, _superiors, null)
    {
        _start = (IFrequencyParameter)info["Start Frequency"];
        _offset = (IFrequencyParameter)info["Frequency Offset"];
        _stop = (IFrequencyParameter)info["Stop Frequency"];
        _span = (IFrequencyParameter)info["Span"];
        _center = (IFrequencyParameter)info["Center Frequency"];
    }

    public override void FirstChange()
    {
        base.FirstChange();
        double oldStart = _start.Value;
        _stop.Value = (double)_externalObj.Value - _offset.Value;
        // The cast to long drops any fraction before the parity test.
        long freqDiff = (long)(_stop.Value - oldStart);
        // Example: start 100, span 900, offset 0 and a UI stop of 1005 give a gap of 905, which is
        // odd and above span, so start becomes 99, span 906 and center 552. An odd gap equal to
        // span leaves start alone but still rewrites span and center.
        if ((freqDiff / 2) * 2 != freqDiff)
        {
            if (freqDiff < _span.Value)
            {
                _start.Value = oldStart + 1;
            }
            else if (freqDiff > _span.Value)
            {
                _start.Value = oldStart - 1;
            }
            _span.Value = _stop.Value - _start.Value;
            _center.Value = _start.Value + (_span.Value / 2);
        }
    }

    private static Type[] _superiors = {};

    private IFrequencyParameter _start;
    private IFrequencyParameter _offset;
    private IFrequencyParameter _stop;
    private IFrequencyParameter _span;
    private IFrequencyParameter _center;
}
