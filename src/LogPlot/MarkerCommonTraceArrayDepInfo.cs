/*
 * Converts a marker's trace number in the int array to the matching MarkerTraceEnum in the common
 * array, at the index that changed in the instigating array. It is passed to the base constructor
 * with LogPlotMarkerTraceArrayDepInfo, which copies values back the other way.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.GpsaTypes;
using System.Collections;

namespace BriroDor.Measurements.LogPlot
{
    public class MarkerCommonTraceArrayDepInfo : ParameterArrayDepInfo
    {
        IEnumParameterArray m_commonTraceArray;
        IIntParameterArray m_logPlotTraceArray;
        Hashtable m_conversionTable;

        public MarkerCommonTraceArrayDepInfo(IEnumParameterArray commonTraceArray, IIntParameterArray logPlotTraceArray)
            : base(commonTraceArray, typeof(LogPlotMarkerTraceArrayDepInfo))
        {
            m_commonTraceArray = commonTraceArray;
            m_logPlotTraceArray = logPlotTraceArray;
            // The keys are boxed ints, and Hashtable finds them by value equality, so the int 2
            // finds Trace2.
            m_conversionTable = new Hashtable();
            m_conversionTable.Add(1, MarkerTraceEnum.Trace1);
            m_conversionTable.Add(2, MarkerTraceEnum.Trace2);
            m_conversionTable.Add(3, MarkerTraceEnum.Trace3);
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (instigator != null)
            {
                // A trace number outside 1 to 3 makes the Hashtable return null, and unboxing null
                // to the enum then throws.
                m_commonTraceArray[instigator.ChangedIndex].Value = (MarkerTraceEnum)m_conversionTable[m_logPlotTraceArray[instigator.ChangedIndex].Value];
            }
        }
    }
}
