using System;
using Keysight.SA.Data;
using BriroDor.Application;
using Xsa.Measurement.Core;

using Keysight.NativeMemory.Arrays;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Result serializer of Waveform Meas
    /// </summary>
    public class WaveformMeasResultSerializer : MeasResultSerializerBase
    {
        private ResultsGenerator m_ResultsGenerator;

        /// <summary>
        /// ctor
        /// </summary>
        public WaveformMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
        }

        /// <summary>
        /// Must be called before the first serialization; AddResults reads m_ResultsGenerator
        /// without a null check.
        /// </summary>
        public void Initialize(ResultsGenerator resultsGenerator)
        {
            this.m_ResultsGenerator = resultsGenerator;
        }

        /// <summary>
        /// add serialized measurement result
        /// </summary>
        protected override void AddResults()
        {
            // The copies are taken before any is serialized, so indexes 0 and 2 and the index 1
            // results all come from the same generator state.
            SingleArray RawIQDataTrace = m_ResultsGenerator.RawIQDataTrace_Copy;
            double[] Index1Results = m_ResultsGenerator.ScpiIndex1Results;
            SingleArray RfEnvelopeTrace = m_ResultsGenerator.RfEnvelopeTrace_Copy;

            // Serialize trace data (Result Index 0)
            base.AddMeasResult(0, RawIQDataTrace);

            // Serialize index 1 results (Result Index 1)
            base.AddMeasResult(1, Index1Results);

            // Single rfenvelope
            base.AddMeasResult(2, RfEnvelopeTrace);
        }
    }
}
