/*
 * Keeps each marker's band span, counted in trace points, in step with its MarkerWidth in
 * frequency or time units. A user edit of the point span sets the width. Adjust goes the other
 * way, rebuilding the point span from the width. It runs with trace span, sweep time, marker
 * state, width, marker trace and sweep points listed as superiors. A trace with a positive span is
 * scaled by that span. A trace with zero span is scaled by its sweep time.
 */
using System;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
  public class MarkerXSpanDepInfo : SelectMarkerBaseDepInfo
  {
    public MarkerXSpanDepInfo(IDataDictionary info)
      : base((IDoubleParameterArray)info["BandSpanPoint"], info, _sups)
    {
      _spanPt = (IDoubleParameterArray)_externalObj;
      _traceSpan = _data.SafeGet<IDoubleParameterArray>("TraceSpan");
      _traceSweepTime = _data.SafeGet<IDoubleParameterArray>("TraceSweepTime");
      _traceNum = _data.SafeGet<IIntParameterArray>("MarkerTraceNum");
      _width = _data.SafeGet<ITimeFreqParameterArray>("MarkerWidth");
      _numPts = _data.SafeGet<IIntParameter>("Sweep Points");
    }

    public override void ElementFirstChanged(int indexThatChanged)
    {
      base.ElementFirstChanged(indexThatChanged);
      // A sweep of 1001 points gives 1000 intervals. Zero or one sweep points are clamped to 1
      // here, so the divisor is never zero or negative.
      double numPtsBandwidthMinusOne = Math.Max(1, _numPts.Value - 1);
      if (_state[indexThatChanged].Value)//marker is on
      {
        // MarkerTraceNum is 1-based, so trace 1 maps to index 0.
        int traceIndex = _traceNum[indexThatChanged].Value - 1;
        // Example: span point 100, 1000 intervals and a 1 GHz trace span give 100 / 1000 * 1e9 =
        // 100 MHz of width.
        if (_traceSpan[traceIndex].Value > 0)
          _width[indexThatChanged].Value = (_spanPt[indexThatChanged].Value / numPtsBandwidthMinusOne * _traceSpan[traceIndex].Value);
        else
          _width[indexThatChanged].Value = (_spanPt[indexThatChanged].Value / numPtsBandwidthMinusOne * _traceSweepTime[traceIndex].Value);
      }
      else
        _spanPt[indexThatChanged].Value = _spanPt[indexThatChanged].PreviousValue;
    }

    public override void Adjust()
    {
      base.Adjust();
      // Uses the same clamped interval count as ElementFirstChanged, so the two conversions are
      // exact inverses.
      double pts = Math.Max(1, _numPts.Value - 1);
      for (int i = 0; i < _spanPt.Size; i++)
      {
        int traceNum = _traceNum[i].Value - 1;
        double span = _traceSpan[traceNum].Value;
        IDoubleParameter pt = _spanPt[i];

        if (span > 0)
        {
          // Inverse of the edit path: 100 MHz / 1 GHz * 1000 = 100 points. The value is written
          // only when it differs, which avoids a needless change.
          double val = _width[i].Value/(double)span*pts;
          if (pt.Value != val)
            pt.Value = val;
        }
        else
        {
          // On a zero-span trace the width is a time, so the trace's sweep time takes the place of
          // the span.
          double val = _width[i].Value/_traceSweepTime[traceNum].Value*pts;
          if (pt.Value != val)
            pt.Value = val;
        }
      }
    }

    private static Type[] _sups = new Type[]
    {
      typeof(TraceSpanDepInfo),
      typeof(TraceSweepTimeDepInfo),
      typeof(MarkerStateDepInfo),
      typeof(MarkerWidthDepInfo),
      typeof(MarkerTraceDepInfo),
      typeof(SweepPointsDepInfo)
    };

    private IDoubleParameterArray _traceSpan;
    private IDoubleParameterArray _traceSweepTime;
    private IDoubleParameterArray _spanPt;
    private IIntParameterArray _traceNum;
    private ITimeFreqParameterArray _width;
    private IIntParameter _numPts;
  }
}
