/*
 * Keeps each marker's band right edge consistent with its band left edge, its center X and its
 * width. A user edit of the right edge on an active marker, made while _enable is true, first
 * turns band span auto off. It then either pulls the right edge up to band left, or recenters X
 * and recomputes the width from both edges. Adjust rebuilds the right edge as X plus half the
 * width, except when band left, span or zero span started the pass. On preset, Adjust only widens
 * the right edge limits.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps;

public class MarkerBandRightDepInfo : SelectMarkerBaseDepInfo
{
    private ITimeFreqParameterArray _bandRight;
    private ITimeFreqParameterArray _bandLeft;
    private IBooleanParameterArray _bandSpanAuto;
    private ITimeFreqParameterArray _width;
    private IDoubleParameterArray _markerX;

    /// <summary>
    /// Superior dependency types passed to the base; Adjust tests Instigator against
    /// MarkerBandLeftDepInfo and PresetEventDepInfo from this list.
    /// </summary>
    private static Type[] s_sups = {typeof(MarkerXDepInfo), typeof(MarkerWidthDepInfo), typeof(MarkerFuncDepInfo), typeof(MarkerBandLeftDepInfo), typeof(PresetEventDepInfo), typeof(MarkerXReadTypeDepInfo)};

    public MarkerBandRightDepInfo(IDataDictionary info) : base((ITimeFreqParameterArray)info["BandRight"], info, s_sups)
    {
        _bandRight = (ITimeFreqParameterArray)(object)_externalObj;
        _markerX = _data.SafeGet<IDoubleParameterArray>("MarkerXBase");
        _width = _data.SafeGet<ITimeFreqParameterArray>("MarkerWidth");
        _bandLeft = _data.SafeGet<ITimeFreqParameterArray>("BandLeft");
        _bandSpanAuto = _data.SafeGet<IBooleanParameterArray>("BandSpanAuto");
    }

    /// <summary>
    /// Handles a first edit of element index. Nothing happens while _enable is false, and an
    /// inactive marker (_state false) gets its previous right edge back.
    /// </summary>
    public override void ElementFirstChanged(int index)
    {
        if (((IParameter<bool>)_enable).Value)
        {
            base.ElementFirstChanged(index);
            ((IParameter<bool>)_bandSpanAuto[index]).Value = false;
            double value = ((IParameter<double>)_bandLeft[index]).Value;
            double value2 = ((IParameter<double>)_bandRight[index]).Value;
            if (((IParameter<bool>)_state[index]).Value)
            {
                // If band left exceeds the new right edge, the right edge is raised to band left
                // and X and width stay as they were. Otherwise X becomes the midpoint and width
                // the span; e.g. left 1e9 and right 2e9 give X 1.5e9 and width 1e9.
                if (value > value2)
                {
                    ((IParameter<double>)_bandRight[index]).Value = value;
                    return;
                }
                ((IParameter<double>)_markerX[index]).Value = (value + value2) / 2.0;
                ((IParameter<double>)_width[index]).Value = value2 - value;
                // Band left may not go past the new right edge; a NaN right edge leaves that limit
                // unchanged.
                if (!double.IsNaN(value2))
                {
                    ((INumericParameter<double>)_bandLeft[index]).MaxValue = value2;
                }
            }
            else
            {
                ((IParameter<double>)_bandRight[index]).Value = ((IParameter<double>)_bandRight[index]).PreviousValue;
            }
        }
    }

    public override void Adjust()
    {
        base.Adjust();
        // Passes started by band left, span or zero span do not write back into the right edge.
        if (base.Instigator is MarkerBandLeftDepInfo)
        {
            return;
        }
        if (base.Instigator is SpanDepInfo || base.Instigator is ZeroSpanDepInfo)
        {
            return;
        }
        // Preset removes the right edge limits on every element instead of recomputing the edge.
        if (base.Instigator is PresetEventDepInfo)
        {
            for (int i = 0; i < ((IParameterArray)_bandRight).Size; i++)
            {
                ((INumericParameter<double>)_bandRight[i]).MinValue = double.NegativeInfinity;
                ((INumericParameter<double>)_bandRight[i]).MaxValue = double.PositiveInfinity;
            }
        }
        else
        {
            for (int j = 0; j < ((IParameterArray)_bandRight).Size; j++)
            {
                // Markers whose X is NaN, or whose right edge element is disabled, are left alone.
                if (double.IsNaN(((IParameter<double>)_markerX[j]).Value) || !((IScpiFactoryObject)_bandRight[j]).Enabled)
                {
                    continue;
                }
                ((IParameter<double>)_bandRight[j]).Value = ((IParameter<double>)_markerX[j]).Value + ((IParameter<double>)_width[j]).Value / 2.0;
                if (!double.IsNaN(((IParameter<double>)_bandRight[j]).Value))
                {
                    ((INumericParameter<double>)_bandLeft[j]).MaxValue = ((IParameter<double>)_bandRight[j]).Value;
                }
                double num2;
                double num3;
                // The tolerance uses frequency accuracy when the right edge is held in Hz, and
                // time accuracy otherwise.
                if (_bandRight[j].InternalUnit == TimeFrequencyUnit.HZ)
                {
                    num2 = ((Precision)_bandRight[j].FrequencyAccuracy).FixedDigits;
                    num3 = ((Precision)_bandRight[j].FrequencyAccuracy).SignificantDigits;
                }
                else
                {
                    num2 = ((Precision)_bandRight[j].TimeAccuracy).FixedDigits;
                    num3 = ((Precision)_bandRight[j].TimeAccuracy).SignificantDigits;
                }
                // Tolerance is the larger of one fixed-digit step and one step in the last
                // significant digit. E.g. a right edge of 1.5e9 with 0 fixed and 10 significant
                // digits gives max(1, 10^(1+9-10)) = 1. A zero edge makes the second term 0; a
                // negative edge makes it NaN, and then the comparison below is false.
                double val = Math.Max(Math.Pow(10.0, 0.0 - num2), Math.Pow(10.0, 1.0 + Math.Floor(Math.Log10(((IParameter<double>)_bandRight[j]).Value)) - num3));
                double num4 = Math.Abs(((IParameter<double>)_bandRight[j]).Value - (((IParameter<double>)_markerX[j]).Value + ((IParameter<double>)_width[j]).Value / 2.0));
                // If the stored right edge differs from X + width/2 by more than the tolerance,
                // Visited is cleared.
                if (num4 > val)
                {
                    base.Visited = false;
                }
            }
        }
    }
}
