/*
 * Creates a GSM variant of the monitor spectrum frequency and span state factory, passing the base
 * a table whose only key is Center Frequency.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class GsmMonitorSpecFreqSpanParamStateFactory : MonitorSpecFreqSpanParamStateFactory
    {
        public GsmMonitorSpecFreqSpanParamStateFactory(IDataDictionary data, IApplication parent, bool supportExtMixing) 
            : base(data,parent,supportExtMixing, GsmCreateParmsToExcludeTable())
        {
        }

        /// <summary>
        /// This must be static because it runs inside the base constructor call, where instance
        /// members are not yet available; each factory gets its own new table.
        /// </summary>
        private static System.Collections.Hashtable GsmCreateParmsToExcludeTable()
        {
            System.Collections.Hashtable paramList = new System.Collections.Hashtable();
            paramList.Add("Center Frequency", true);
            return paramList;
        }
    }
}
