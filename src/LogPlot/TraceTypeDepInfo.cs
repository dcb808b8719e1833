/*
 * Registers the enum parameter array of trace types as a dependency object that adds no adjustment
 * logic of its own.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.LogPlot
{
    public class TraceTypeDepInfo : ParameterArrayDepInfo
    {
        public TraceTypeDepInfo(IEnumParameterArray traceTypeArray)
            : base(traceTypeArray)
        {
        }
    }
}
