/*
 * Maps a change of the start frequency UI value onto the start frequency by subtracting the
 * frequency offset, in FirstChange. When the integer gap from the new start to the old stop is
 * odd, stop moves by 1 and span and center are recomputed from the new pair.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using System;

namespace BriroDor.GPSA.Deps;

public class StartUIDepInfo : DataObjDepInfo
{
    public StartUIDepInfo(IDataDictionary info)
        : base(info["Start Frequency UI"], info, _superiors, null)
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
        double oldStop = _stop.Value;
        _start.Value = (double)_externalObj.Value - _offset.Value;
        // The cast to long drops any fraction before the parity test.
        long freqDiff = (long)(oldStop - _start.Value);
        // Example: stop 1000, span 900, offset 0 and a UI start of 105 give a gap of 895, which is
        // odd and below span, so stop becomes 999, span 894 and center 552. An odd gap equal to
        // span leaves stop alone but still rewrites span and center.
        if ((freqDiff / 2) * 2 != freqDiff)
        {
            if (freqDiff < _span.Value)
            {
                _stop.Value = oldStop - 1;
            }
            else if (freqDiff > _span.Value)
            {
                _stop.Value = oldStop + 1;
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
