/*
 * Publishes power-versus-time results to numbered SCPI result indexes from a ResultsGenerator that
 * is supplied after construction. Initialize must run before AddResults, because AddResults reads
 * every array from that generator. WiMAX, and any unlisted mode, publishes four results: a time
 * array, the averaged trace, and the max-hold and min-hold traces. GSM and EDGE add a fifth time
 * array and differ only in which array fills index 1.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using InstConfiguration;
using MemoryManager = Agilent.Common.MemoryManager;

namespace BriroDor.Measurements.PvT
{
    public class PvTMeasurementResultSerializer : MeasResultSerializerBase
    {
        ResultsGenerator m_ResultsGenerator;
        MeasMode m_MeasMode;

        /// <summary>
        /// The mode is fixed here and selects the result layout in AddResults.
        /// </summary>
        public PvTMeasurementResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName, MeasMode measMode)
            : base(measSyncObject, keys, dic, appName, measName)
		{
            m_MeasMode = measMode;
        }

        public void Initialize(ResultsGenerator resultsGenerator)
        {
            // Replaces any earlier generator; later AddResults calls read from this one.
            m_ResultsGenerator = resultsGenerator;
		}

        protected override void AddResults()
        {
            switch (m_MeasMode)
            {
                case MeasMode.WiMAXOFDMA:   //include WiMax and Wibro
                default:
                    double[] time = m_ResultsGenerator.ScpiIndex1Results;
                    MemoryManager.ArraySegmentEx<float> values = m_ResultsGenerator.IQ_dBm_Avg;
                    MemoryManager.ArraySegmentEx<float> maxHold = m_ResultsGenerator.MaxHoldTrace;
                    MemoryManager.ArraySegmentEx<float> minHold = m_ResultsGenerator.MinHoldTrace;
                    AddMeasResult(1, time);
                    AddMeasResult(2, values);
                    AddMeasResult(3, maxHold);
                    AddMeasResult(4, minHold);
                    break;
                case MeasMode.GMSK:
                    double[] gsm400Us = m_ResultsGenerator.ScpiIndex1Results;
                    MemoryManager.ArraySegmentEx<float> valuesGSM = m_ResultsGenerator.IQ_dBm_Avg;
                    MemoryManager.ArraySegmentEx<float> maxHoldGSM = m_ResultsGenerator.MaxHoldTrace;
                    MemoryManager.ArraySegmentEx<float> minHoldGSM = m_ResultsGenerator.MinHoldTrace;
                    // Index 5 comes from the same generator array in both GSM and EDGE.
                    double[] time_rising_falling_GSM = m_ResultsGenerator.ScpiGsmIndex7Results;
                    AddMeasResult(1, gsm400Us);
                    AddMeasResult(2, valuesGSM);
                    AddMeasResult(3, maxHoldGSM);
                    AddMeasResult(4, minHoldGSM);
                    AddMeasResult(5, time_rising_falling_GSM);
                    break;
                case MeasMode.EDGE:
                    // EDGE fills index 1 from a different generator array than GSM and WiMAX;
                    // indexes 2 to 5 match GSM.
                    double[] edge400Us = m_ResultsGenerator.ScpiGsmIndex10Results;
                    MemoryManager.ArraySegmentEx<float> valuesEDGE = m_ResultsGenerator.IQ_dBm_Avg;
                    MemoryManager.ArraySegmentEx<float> maxHoldEDGE = m_ResultsGenerator.MaxHoldTrace;
                    MemoryManager.ArraySegmentEx<float> minHoldEDGE = m_ResultsGenerator.MinHoldTrace;
                    double[] time_rising_falling_EDGE = m_ResultsGenerator.ScpiGsmIndex7Results;
                    AddMeasResult(1, edge400Us);
                    AddMeasResult(2, valuesEDGE);
                    AddMeasResult(3, maxHoldEDGE);
                    AddMeasResult(4, minHoldEDGE);
                    AddMeasResult(5, time_rising_falling_EDGE);
                    break;
            }
        }
	}
}
