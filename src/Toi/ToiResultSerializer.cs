/*
 * Writes TOI results read from the Metrics entry of the data dictionary. The trace serializer adds
 * metrics.Y as result 1. The measurement serializer adds a flat array of values as result 1.
 */
using Keysight.SA.Data;
using Agilent.TMFramework.DataAnalysis;
using BriroDor.Types;
using BriroDor.Application;
using TMFW = Agilent.TMFramework;

namespace BriroDor.Measurements.Toi
{
    /// <summary>
    /// Serialization of the toi results
    /// </summary>
    public class ToiTraceResultSerializer : TraceSerializerBase
    {
        public ToiTraceResultSerializer(object measSyncObject, string[] keys, DataDictionary data, string appName, string measName)
            :base(measSyncObject,keys,data,appName,measName)
        {
        }

        protected override void AddResults(string path, int index)
        {
            ToiResults metrics = _dataDictionary.SafeGet<ToiResults>("Metrics");
            AddMeasResult(1, metrics.Y);
        }
    }

    /// <summary>
    /// Serialization of the toi results
    /// </summary>
    public class ToiMeasResultSerializer : MeasResultSerializerBase
    {
        public ToiMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
        }

        protected override void AddResults()
        {

            ToiResults metrics = _dataDictionary.SafeGet<ToiResults>("Metrics");
            // The array holds 14 values: TOI and delta first, then frequency, amplitude, TOI and
            // relative amplitude for tone 0, then frequency and amplitude for tones 1 and 2, then
            // all four values for tone 3. Tone needs at least 4 entries, or indexing throws.
            double[] toiResults = { metrics.Toi, metrics.Delta, 
                                      metrics.Tone[0].Frequency, metrics.Tone[0].Amplitude, metrics.Tone[0].Toi, metrics.Tone[0].RelativeAmplitude,
                                      metrics.Tone[1].Frequency, metrics.Tone[1].Amplitude, 
                                      metrics.Tone[2].Frequency, metrics.Tone[2].Amplitude, 
                                      metrics.Tone[3].Frequency, metrics.Tone[3].Amplitude, metrics.Tone[3].Toi, metrics.Tone[3].RelativeAmplitude
                                      };
            AddMeasResult(1, toiResults);
        }
    }
}
