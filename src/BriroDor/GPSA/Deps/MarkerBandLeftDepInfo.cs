using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Handles BandLeft Marker Dep Info
    /// </summary>
    public class MarkerBandLeftDepInfo : SelectMarkerBaseDepInfo
    {
        /// <summary>
        /// Constructor for BandLeft DepInfo
        /// </summary>
        /// <param name="info">The information dictionary of the measurement.</param>
        public MarkerBandLeftDepInfo(IDataDictionary info)
            : base((ITimeFreqParameterArray)info["BandLeft"], info, s_sups)
        {
            _bandLeft = (ITimeFreqParameterArray)_externalObj;
            _markerX = _data.SafeGet<IDoubleParameterArray>("MarkerXBase");
            _width = _data.SafeGet<ITimeFreqParameterArray>("MarkerWidth");
            _bandRight = _data.SafeGet<ITimeFreqParameterArray>("BandRight");
            _bandSpanAuto = _data.SafeGet<IBooleanParameterArray>("BandSpanAuto");
        }
        /// <summary>
        /// On first change for a single element set MarkerBandSpanAuto at that index to false
        /// and adjust BandRight's minimum accordingly.
        /// </summary>
        /// <param name="index">The index that changed.</param>
        public override void ElementFirstChanged(int index)
        {
            // Edits made while the enable parameter is false are ignored entirely, and
            // BandSpanAuto is not cleared.
            if (((IBooleanParameter)_enable).Value)
            {
                    base.ElementFirstChanged(index);
                    // Editing a band edge by hand ends auto band span for that marker.
                    _bandSpanAuto[index].Value = false;
                    double left = _bandLeft[index].Value;
                    double right = _bandRight[index].Value;
                if (_state[index].Value)
                {
                    // Left is clamped to right, so the band is never inverted.
                    if (left > right)
                    {
                        _bandLeft[index].Value = right;
                    }
                    else
                    {
                        // Center and width come from the edges. Example: left 1 GHz, right 3 GHz
                        // gives X 2 GHz and width 2 GHz.
                        _markerX[index].Value = (left + right) / 2.0;
                        _width[index].Value = right - left;
                        if (!double.IsNaN(left))
                        {
                            // BandRight may not go below left; a NaN left would make an invalid
                            // bound, so it is skipped.
                            _bandRight[index].MinValue = left;
                        }
                    }
                }
                else
                {
                    // When the marker state is off, the edit is reverted to the previous value.
                    _bandLeft[index].Value = _bandLeft[index].PreviousValue;
                }
                
            }
        }
        /// <summary>
        /// Adjust for BandLeft's Markers
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // When right, span or zero span starts the change, left keeps its value, which avoids
            // recomputing both edges in a loop.
            if (Instigator is MarkerBandRightDepInfo)
            {
               return;
            }
            if (Instigator is SpanDepInfo || Instigator is ZeroSpanDepInfo)
            {
                return;
            }

            if (Instigator is PresetEventDepInfo)
            {
                // Preset clears the bounds on every index so old limits cannot clamp the reset
                // values.
                for (int i = 0; i < _bandLeft.Size; i++)
                {
                    _bandLeft[i].MinValue = Double.NegativeInfinity;
                    _bandLeft[i].MaxValue = Double.PositiveInfinity;
                }
                return;
            }

            bool adjusted = false;

            for (int i = 0; i < _bandLeft.Size; i++)
            {
                if (!double.IsNaN(_markerX[i].Value) && _bandLeft[i].Enabled)
                {
                    // Left is recomputed as X - width/2 for enabled markers with a numeric X.
                    _bandLeft[i].Value = _markerX[i].Value - _width[i].Value / 2.0;

                    if (!double.IsNaN(_bandLeft[i].Value))
                    {
                        _bandRight[i].MinValue = _bandLeft[i].Value;
                    }
                    // Get the number of digits of precision from the unit type and the time or frequency accuracy precision as appropriate
                    double digitsPrecision;
                    double sigDigPrecision;
                    if(_bandLeft[i].InternalUnit == TimeFrequencyUnit.Frequency)
                    {
                        digitsPrecision = _bandLeft[i].FrequencyAccuracy.FixedDigits;
                        sigDigPrecision = _bandLeft[i].FrequencyAccuracy.SignificantDigits;
                    }
                    else
                    {
                        digitsPrecision = _bandLeft[i].TimeAccuracy.FixedDigits;
                        sigDigPrecision = _bandLeft[i].TimeAccuracy.SignificantDigits;
                    }

                    // Compare the value with the minimum precision we could have
                    double minimumPrecision = Math.Max(Math.Pow(10, -digitsPrecision), Math.Pow(10, 1 + Math.Floor(Math.Log10(_bandLeft[i].Value)) - sigDigPrecision));
                    double difference = Math.Abs(_bandLeft[i].Value - (_markerX[i].Value - _width[i].Value / 2.0));
                    // If the difference is greater than the minimum precision, we find that we have actually changed the Left value
                    if(difference > minimumPrecision)
                    {
                        adjusted = true;
                    }

                }
            }
            // The rule is marked visited only when no index moved beyond the tolerance, so any
            // real change keeps it unvisited.
            Visited = !adjusted;
        }
        static Type[] s_sups = { typeof(MarkerXDepInfo), typeof(MarkerWidthDepInfo),
            typeof(MarkerFuncDepInfo),
            typeof(MarkerBandRightDepInfo),
            typeof(PresetEventDepInfo),
            typeof(MarkerXReadTypeDepInfo),
        };

        ITimeFreqParameterArray _bandLeft;
        ITimeFreqParameterArray _bandRight;
        IBooleanParameterArray _bandSpanAuto;
        ITimeFreqParameterArray _width;
        IDoubleParameterArray _markerX;
    }
}
