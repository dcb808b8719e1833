/*
 * Registers the list parameter array of traces as a dependency object that adds no adjustment
 * logic of its own.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.LogPlot
{
    public class TraceArrayDepInfo : ParameterArrayDepInfo
    {
        public TraceArrayDepInfo(IListParameterArray tracerray)
            : base(tracerray)
        {
        }
    }
}
