/*
 * Feeds the nine timing metrics to the shared serializer base, taking them from a results
 * generator that is attached through Initialize after construction.
 */
using BriroDor.InstInterfaces;
using BriroDor.Application;
using System.Xml.Serialization;
using Keysight.SA.Data;
using BriroDor.Serialize;

namespace BriroDor.Measurements.EtcTiming
{
    /// <summary>
    /// Publish results for the purpose of memory dump/replay
    /// </summary>
    public class EtcTimingMeasResultSerializer : MeasResultSerializerBase
    {
        public EtcTimingMeasResultSerializer(object measSyncObject, string[] keys, Keysight.SA.Data.DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
        }
        public void Initialize(ResultsGenerator resultsGenerator)
        {
            m_ResultsGenerator = resultsGenerator;
        }
        protected override void AddResults()
		{
            //Metrics
            double[] values = m_ResultsGenerator.Metrics;
            // Metrics are stored as result 1, matching index 1 of the read/fetch callback; the
            // array is rebuilt from the parameter values on each call.
            AddMeasResult(1, values);
        }
        #region Members

        ResultsGenerator m_ResultsGenerator;
        #endregion
    }
}
