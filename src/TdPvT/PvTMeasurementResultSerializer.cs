using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Instrument.Shared.Utils;

namespace BriroDor.Measurements.TdPvT
{
    /// <summary>
    /// Class for serializing PVT measurement results. It serializes results like Average power, Max Power etc.
    /// This class uses the results generator class to fetch the individual results and serializes them.
    /// </summary>
    public class PvTMeasurementResultSerializer : MeasResultSerializerBase
    {
        private readonly ResultsGenerator m_resultsGenerator = null;

        public PvTMeasurementResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName, ResultsGenerator rg)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            this.m_resultsGenerator = rg;
        }

        /// <summary>
        /// Add PVT measurement results
        /// </summary>
        protected override void AddResults()
        {
            //Get all the required results
            double[] scpi1Results = m_resultsGenerator.ScpiIndex1Results;
            // All traces are converted before any result is added, so a failing conversion adds
            // nothing.
            SAListValue<double> traceAsListValue = m_resultsGenerator.IQ_dBm.GetSAListValue();
            SAListValue<double> maxHoldTrace = m_resultsGenerator.MaxHoldTrace.GetSAListValue();
            SAListValue<double> minHoldTrace = m_resultsGenerator.MinHoldTrace.GetSAListValue();
           

            // Add measurement results of PVT measurement
            AddMeasResult(1, scpi1Results);
            AddMeasResult(2, traceAsListValue);
            AddMeasResult(3, maxHoldTrace);
            AddMeasResult(4, minHoldTrace);
        }
    }
}
