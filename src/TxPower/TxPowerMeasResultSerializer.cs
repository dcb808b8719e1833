/*
 * Hands the TxPower results to the base serializer under four fixed indices, taking the arrays
 * from the results generator supplied through Initialize.
 */
using BriroDor.Application;

namespace BriroDor.Measurements.TxPower
{
	public class TxPowerMeasResultSerializer : MeasResultSerializerBase
	{
        ResultsGenerator m_ResultsGenerator;
		public TxPowerMeasResultSerializer(object measSyncObject, string[] keys, Keysight.SA.Data.DataDictionary dic, string appName, string measName)
			: base(measSyncObject, keys, dic, appName, measName)
		{
			
		}

		/// <summary>
		/// Must run before AddResults; with no generator set, the first line of AddResults throws a
		/// NullReferenceException.
		/// </summary>
		public void Initialize(ResultsGenerator resultsGenerator)
		{
			m_ResultsGenerator = resultsGenerator;		}
		protected override void AddResults()
		{
            // Index 1 holds the RMS values, 2 the averaged dBm trace, 3 max hold and 4 min hold;
            // readers of the results depend on this numbering.
            double[] originalIQ_rms = m_ResultsGenerator.ScpiIndex1Results; 
            global::Common.MemoryManager.ArraySegmentEx<float> originalIQ_dBm_Avg = m_ResultsGenerator.IQ_dBm_Avg;
            global::Common.MemoryManager.ArraySegmentEx<float> originalMaxHoldTrace = m_ResultsGenerator.MaxHoldTrace;
            global::Common.MemoryManager.ArraySegmentEx<float> originalMinHoldTrace = m_ResultsGenerator.MinHoldTrace;
            base.AddMeasResult(1, originalIQ_rms);

            base.AddMeasResult(2, originalIQ_dBm_Avg);
            
            base.AddMeasResult(3, originalMaxHoldTrace);
            base.AddMeasResult(4, originalMinHoldTrace);
        }
	}
}
