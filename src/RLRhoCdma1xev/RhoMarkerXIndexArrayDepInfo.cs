/*
 * Keeps each marker's X index, its sample position in its trace, in step with its absolute X. On
 * the EVM trace with I/Q combined on, absolute X is doubled, which undoes the halving in
 * RhoMarkerAbsXArrayDepInfo. Adjust branches on the instigating node. A result trace change
 * recomputes every marker on that trace while any marker is on. A fake marker trace change resets
 * that marker to sample 0. Any other array change recomputes the changed marker. CDPower markers
 * are skipped on all three paths.
 */
using System;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Interfaces;
using BriroDor.UI;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public class RhoMarkerXIndexArrayDepInfo : Measurements.MarkerDepInfos.MarkerXIndexArrayDepInfo
    {
        private IOnOffParameter m_iqCombined;
        public RhoMarkerXIndexArrayDepInfo(IDoubleParameterArray markerXIndexArray, IDoubleParameterArray markerAbsXArray,
            IBooleanParameterArray markerStateArray, IIntParameterArray markerTraceArray, 
            SAListParameterArray<double> traceArray, IBooleanParameter isAnyMarkerOn,
            IDoubleParameter centerFrequency, IDoubleParameter span, IOnOffParameter iqCombined)
            : base(markerXIndexArray, markerAbsXArray, markerStateArray, markerTraceArray, traceArray, 
                    isAnyMarkerOn,centerFrequency,span)
        {
            this._name = typeof(Measurements.MarkerDepInfos.MarkerXIndexArrayDepInfo).Name;
            m_iqCombined = iqCombined;
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (instigator == null)
            {
                return;
            }

            if (instigator is Measurements.MarkerDepInfos.ResultTraceDepInfo)
            {
                if (_isAnyMarkerOn.Value)
                {
                    for (int index = 0; index < _markerXIndexArray.Size; index++)
                    {
                        int traceIndex = _markerTraceArray[index].Value-1;

                        // The result trace node's ChangedIndex is taken as a zero-based trace
                        // number and compared with this marker's trace minus one; e.g. trace value
                        // 3 matches changed index 2.
                        if ((traceIndex != (int)MarkerTrace.CDPower) && (instigator.ChangedIndex == traceIndex))
                        {
                            CalcMarkerXIndex(index);
                        }
                    }
                }
            }
            else if (instigator is FakeMarkerTraceArrayDepInfo)
            {
                int traceIndex = _markerTraceArray[instigator.ChangedIndex].Value-1;
                if (traceIndex != (int)MarkerTrace.CDPower)
                {
                    // A marker moved to another trace starts at sample 0 instead of keeping its
                    // old position.
                    _markerXIndexArray[instigator.ChangedIndex].Value = 0;
                }
            }
            else // primary marker dependency
            {
                int traceIndex = _markerTraceArray[instigator.ChangedIndex].Value-1;
                if (traceIndex != (int)MarkerTrace.CDPower)
	            {
                    CalcMarkerXIndex(instigator.ChangedIndex);
	            }
            }

        }

        public override void CalcMarkerXIndex(int index)
        {
            int traceIndex = _markerTraceArray[index].Value-1;

            if (_markerStateArray[index].Value == true)
            {
                double AbsMkrX;
                // we have to set the m_AbsMkrX twice the original one, if I/Q combined is On.
                if (traceIndex == (int)MarkerTrace.Evm && m_iqCombined.Value == OnOffValue.On)
                {
                    AbsMkrX = _markerAbsXArray[index].Value * 2;
                }
                else
                {
                    AbsMkrX = _markerAbsXArray[index].Value;
                }

                // Sample count of this marker's trace, found with the same one-based-to-zero step
                // on the trace value.
                int samples = _traceArray[_markerTraceArray[index].Value-1].Value.Length;
                // A one-sample trace pins the index at 0 whatever absolute X holds.
                if (samples == 1)
                {
                    _markerXIndexArray[index].Value = 0;
                    return;
                }
                // Valid range is 0 to samples minus 1 inclusive: with 100 samples, 99 is kept,
                // while 100 or -1 give NaN. The value is stored without rounding, so a fractional
                // X stays fractional.
                if (AbsMkrX >= 0 && AbsMkrX <= samples - 1)
                {
                    _markerXIndexArray[index].Value = AbsMkrX;
                }
                else
                {
                    _markerXIndexArray[index].Value = Double.NaN;
                }
            }
            else
            {
                // A marker that is off always gets NaN as its index.
                _markerXIndexArray[index].Value = Double.NaN;
            }
        }
    }
}
