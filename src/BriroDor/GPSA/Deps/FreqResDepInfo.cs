/*
 * Sets the display accuracy of the six start, center and stop frequency parameters from the source
 * tracking state. Adjust runs UpdateFreqRes. With tracking off, every parameter gets
 * ComplexAccuracy(12, 0). With tracking on, the exponent is derived from the source frequency
 * resolution and applied only when it is zero or less.
 */
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Common.DR;
using System;

namespace BriroDor.GPSA.Deps;

public class FreqResDepInfo : DependencyInfo
{
    public FreqResDepInfo(IDataDictionary info) : base(_superiors)
    {
        _startFreq = (IFrequencyParameter)info["Start Frequency"];
        _startFreqUI = (IFrequencyParameter)info["Start Frequency UI"];
        _cf = (IFrequencyParameter)info["Center Frequency"];
        _cfUI = (IFrequencyParameter)info["Center Frequency UI"];
        _stopFreq = (IFrequencyParameter)info["Stop Frequency"];
        _stopFreqUI = (IFrequencyParameter)info["Stop Frequency UI"];

        // The tracking flag chooses the branch in UpdateFreqRes, and the resolution drives the
        // exponent loop.
        _escTracking = (IBooleanParameter)info["SourceTrackingEnabled"];
        _escSourceFreqRes = (IFrequencyParameter)info["SourceFrequencyResolution"];
    }

    public override void Adjust()
    {
        UpdateFreqRes();
    }

    static Type[] _superiors = {
        typeof(EscTrackingEnabledDepInfo)
    };

    internal void UpdateFreqRes()
    {
        var trackingEnable = _escTracking.Value;
        var ten = 10;

        // Tracking off always writes exponent 0, which replaces any negative exponent set while
        // tracking was on.
        if (trackingEnable.Equals(false))
        {
            _startFreq.Accuracy = new ComplexAccuracy((ulong)12, (int)0);
            _startFreqUI.Accuracy = new ComplexAccuracy((ulong)12, (int)0); ;
            _cf.Accuracy = new ComplexAccuracy((ulong)12, (int)0); ;
            _cfUI.Accuracy = new ComplexAccuracy((ulong)12, (int)0); ;
            _stopFreq.Accuracy = new ComplexAccuracy((ulong)12, (int)0); ;
            _stopFreqUI.Accuracy = new ComplexAccuracy((ulong)12, (int)0); ;
        }
        else
        {
            // Steps the exponent up from -3 until resolution times ten to that power reaches 1. A
            // resolution of 1 stops at 0. A resolution of 0.5 goes on to 1, so the accuracy stays
            // as it was. A resolution of 2000 stays at -3, the lowest exponent this loop yields.
            int internalCalDelta = -3;

            while (_escSourceFreqRes.Value * Math.Pow(ten, internalCalDelta) < 1)
            {
                ++internalCalDelta;
            }

            // Only a result of 0 or less changes accuracy; otherwise the current accuracy is kept. A
            // resolution of 0 or less never ends this loop.
            if (internalCalDelta <= 0)
            {
                _startFreq.Accuracy = new ComplexAccuracy((ulong)12, (int)internalCalDelta);
                _startFreqUI.Accuracy = new ComplexAccuracy((ulong)12, (int)internalCalDelta); ;
                _cf.Accuracy = new ComplexAccuracy((ulong)12, (int)internalCalDelta); ;
                _cfUI.Accuracy = new ComplexAccuracy((ulong)12, (int)internalCalDelta); ;
                _stopFreq.Accuracy = new ComplexAccuracy((ulong)12, (int)internalCalDelta); ;
                _stopFreqUI.Accuracy = new ComplexAccuracy((ulong)12, (int)internalCalDelta); ;
            }
        }
    }

    private IFrequencyParameter _startFreq;
    private IFrequencyParameter _startFreqUI;
    private IFrequencyParameter _cf;
    private IFrequencyParameter _cfUI;
    private IFrequencyParameter _stopFreq;
    private IFrequencyParameter _stopFreqUI;
    private IBooleanParameter _escTracking;
    private IFrequencyParameter _escSourceFreqRes;
}
