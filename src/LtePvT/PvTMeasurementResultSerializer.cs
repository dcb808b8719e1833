/*
 * Packs the PvT results into the numbered result slots of the serializer base. Initialize must
 * supply the ResultsGenerator before AddResults runs, because AddResults reads its scalar results
 * and converts the IQ, max hold and min hold arrays to SA list values.
 */
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using System.Linq;

namespace BriroDor.Measurements.LtePvT
{
	// This class is responsible for packing the SA result data created in PvT measurement
	public class PvTMeasurementResultSerializer:MeasResultSerializerBase
	{
   		/// <summary>
   		/// Set only by Initialize, and read by AddResults each time results are serialized.
   		/// </summary>
   		private ResultsGenerator m_ResultsGenerator;
        public PvTMeasurementResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys,dic, appName,measName)
        {
        }

		public void Initialize(ResultsGenerator resultsGenerator)
		{
			m_ResultsGenerator = resultsGenerator;
		}


		/// <summary>
        /// This will add the measurement results from the algorithm run
        /// </summary>
        protected override void AddResults()
        {
	        // Check MeasResultSerializerBase for detailed explanation
	        
	        var _CurrentPvTResult = m_ResultsGenerator.ScpiIndex1Results;
            // The raw trace arrays are converted to SA list parameters before they are added.
            var _CurrentPvTResultCCLIQData = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue<float>(m_ResultsGenerator.IQ_dBm);
            var _MaxHoldPvTTrace = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue<float>(m_ResultsGenerator.MaxHoldTrace);
            var _MinHoldPvTTrace = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue<float>(m_ResultsGenerator.MinHoldTrace);

			// The slot numbers 1 to 4 are the result indexes under which each item is stored:
			// scalar results, the current trace, max hold and min hold.
			this.AddMeasResult(1, _CurrentPvTResult);
			this.AddMeasResult(2, _CurrentPvTResultCCLIQData);

            this.AddMeasResult(3, _MaxHoldPvTTrace);
            this.AddMeasResult(4, _MinHoldPvTTrace);
        }
	}
}
