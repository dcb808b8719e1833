/*
 * Registers a result-trace list array with the ParameterArrayDepInfo base, passing null for its
 * other two arguments and adding no behavior.
 */
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MarkerDepInfos
{
    /// <summary>
    /// Summary description for TDResultTraceDepInfo.
    /// </summary>
    public class TDResultTraceDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        public TDResultTraceDepInfo(IListParameterArray resultTrace)
            : base(resultTrace, null, null)
        {
        }
    }
}
