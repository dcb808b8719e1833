/*
 * Derives each marker's X index, its position in the trace data, from the marker's absolute X,
 * choosing the work by which dependency node changed. A result-trace change recomputes every
 * marker on the changed trace. A change from FakeMarkerTraceArrayDepInfo resets the changed marker
 * to index 0, and any other array change recomputes just that marker. All three paths skip markers
 * on the Symbol trace. CalcMarkerXIndex doubles absolute X for Evm and MagError traces while IQ
 * combining is off, the inverse of RLCdpMarkerAbsXArrayDepInfo, and gives NaN for markers that are
 * off or fall outside the trace.
 */
using System.Diagnostics.Contracts;
using Common.DR;
using MeasCoreCommon;
using Keysight.SA.Data;
using BriroDor.MeasCoreCommon;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class RLCdpMarkerXIndexArrayDepInfo : MarkerDepInfos.MarkerXIndexArrayDepInfo
    {
        IBooleanParameter m_IQCombined;              

        public RLCdpMarkerXIndexArrayDepInfo(
            IDoubleParameterArray markerXIndexArray,
            IDoubleParameterArray markerAbsXArray,
            IBooleanParameterArray markerStateArray,
            IIntParameterArray markerTraceArray,
            SAListParameterArray<double> traceArray,
            IBooleanParameter isAnyMarkerOn,
            IDoubleParameter centerFrequency,
            IDoubleParameter span,
            IBooleanParameter IQCombined)
            : base(
            markerXIndexArray,
            markerAbsXArray,
            markerStateArray,
            markerTraceArray,
            traceArray,
            isAnyMarkerOn,
            centerFrequency,
            span)
        {
            // As in the abs X node, the instance takes the base class's type name.
            _name = typeof(MarkerDepInfos.MarkerXIndexArrayDepInfo).Name;
            m_IQCombined = IQCombined;
        }       

        public override void Adjust()
        {
            ParameterArrayDepInfo arrayInstigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (arrayInstigator == null)
            {
                return;
            }
            // Here ChangedIndex is the index of the trace that changed, not of a marker, so it is
            // matched against each marker's zero-based trace.
            if (arrayInstigator is MarkerDepInfos.ResultTraceDepInfo)
            {
                // With no marker on, nothing is recomputed.
                if (_isAnyMarkerOn.Value)
                {
                    // The loop reads _markerTraceArray with the same index, so that array must be
                    // at least as long as _markerXIndexArray.
                    for (int i = 0; i < _markerXIndexArray.Size; i++)
                    {
                        int traceIndex = _markerTraceArray[i].Value - 1;
                        if ((traceIndex != (int)MeasCoreCommon.Traces.Symbol) && arrayInstigator.ChangedIndex == traceIndex)
                        {
                            CalcMarkerXIndex(i);
                        }
                    }                   
                }
            }
            else if (arrayInstigator is FakeMarkerTraceArrayDepInfo)
            {
                int traceIndex = _markerTraceArray[arrayInstigator.ChangedIndex].Value - 1;
                if (traceIndex != (int)Traces.Symbol)
                {
                    // Changing a marker's trace restarts it at the first point rather than
                    // converting its old X.
                    _markerXIndexArray[arrayInstigator.ChangedIndex].Value = 0;
                }
            }
            else
            {
                int traceIndex = _markerTraceArray[arrayInstigator.ChangedIndex].Value - 1;
                if (traceIndex != (int)Traces.Symbol) //if the trace is symbol, leave it to having a different dependency using MarkerInSymbol parameter
                {
                    CalcMarkerXIndex(arrayInstigator.ChangedIndex);
                }                
            }
        }

        public override void CalcMarkerXIndex(int index)
        {
            // Example: absolute X 5.5 on an Evm trace with IQCombined off becomes 11; on a
            // 20-point trace 11 lies in 0..19 and is stored, while 12 would become 24 and give
            // NaN.
            if (_markerStateArray[index].Value)
            {
                int traceIndex = _markerTraceArray[index].Value - 1;
                double markerAbsXValue;
                if ((traceIndex == (int)MeasCoreCommon.Traces.Evm || traceIndex == (int)MeasCoreCommon.Traces.MagError) && (!m_IQCombined.Value))
                {
                    markerAbsXValue = _markerAbsXArray[index].Value * 2; //double the symbol value if markerAbsX is evm or magError, and IQCombined is off
                }
                else
                {
                    markerAbsXValue = _markerAbsXArray[index].Value;
                }
                // The same one-based trace number, minus 1, picks the trace whose length bounds
                // the index.
                int numTracePoints = _traceArray[_markerTraceArray[index].Value - 1].Value.Length;
                if (numTracePoints == 1)
                {
                    _markerXIndexArray[index].Value = 0; //if there is only one data point on the trace, set the markerXIndex to 0
                }
                else if (markerAbsXValue >= 0 && markerAbsXValue <= numTracePoints - 1)
                {
                    _markerXIndexArray[index].Value = markerAbsXValue;
                }
                else
                {
                    _markerXIndexArray[index].Value = double.NaN;
                }
            }
            else
            {
                _markerXIndexArray[index].Value = double.NaN;
            }
        }
    }    
}
