/*
 * Copies a marker's trace choice from the common enum array into this int array at the index that
 * changed in the instigating array. It is passed to the base constructor with
 * MarkerCommonTraceArrayDepInfo, which converts in the other direction.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.GpsaTypes;

namespace BriroDor.Measurements.LogPlot
{
    public class LogPlotMarkerTraceArrayDepInfo : ParameterArrayDepInfo
    {
        IIntParameterArray m_markerTraceArray;
        IEnumParameterArray m_commonTraceArray;

        public LogPlotMarkerTraceArrayDepInfo(IIntParameterArray markerTraceArray, IEnumParameterArray commonTraceArray)
            : base(markerTraceArray, typeof(MarkerCommonTraceArrayDepInfo))
        {
            m_markerTraceArray = markerTraceArray;
            m_commonTraceArray = commonTraceArray;
        }

        public override void Adjust()
        {
            // Acts only when the instigator is a ParameterArrayDepInfo. Its ChangedIndex is used
            // on both arrays, so they must share indexing.
            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (instigator != null)
            {
                // The enum's underlying number is stored directly, whereas the reverse direction
                // maps 1, 2 and 3 through a table.
                m_markerTraceArray[instigator.ChangedIndex].Value = (int)m_commonTraceArray[instigator.ChangedIndex].Value;
            }
        }
    }
}
