/*
 * Hands PvT results to the base serializer. Initialize must supply a ResultsGenerator before
 * AddResults runs. AddResults then reads the index-one results and the average, max hold and min
 * hold envelope traces from it, and registers them as results 1 to 4 in that order.
 */
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev {
    public class PvTMeasurementResultSerializer : MeasResultSerializerBase {
        private ResultsGenerator m_ResultsGenerator;

        public PvTMeasurementResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName) {
        }

        /// <summary>
        /// Without this call m_ResultsGenerator stays null, and AddResults throws on its first
        /// line.
        /// </summary>
        public void Initialize(ResultsGenerator resultsGenerator) {
            m_ResultsGenerator = resultsGenerator;
        }

        protected override void AddResults() {
            double[] scpiindexResult = m_ResultsGenerator.ScpiIndex1Results;
            global::Common.MemoryManager.ArraySegmentEx<float> rfEnvelopeAverage = m_ResultsGenerator.IQ_dBm_Avg;
            global::Common.MemoryManager.ArraySegmentEx<float> rfEnvelopeMaxhold = m_ResultsGenerator.MaxHoldTrace;
            global::Common.MemoryManager.ArraySegmentEx<float> rfEnvelopeMinhold = m_ResultsGenerator.MinHoldTrace;

            AddMeasResult(1, scpiindexResult);
            AddMeasResult(2, rfEnvelopeAverage);
            AddMeasResult(3, rfEnvelopeMaxhold);
            AddMeasResult(4, rfEnvelopeMinhold);
        }
    }
}
