using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CMMBEvmMeasurement
{
	/// <summary>
	/// Measurement results serializer for CMMB EVM measurement
	/// </summary>
	public class CMMBEvmMeasResultSerializer : MeasResultSerializerBase
	{
		private SAListParameterArray<float> m_resultsVectors;

		//theMeas is used to update the overall peak in Band at the time of READ FETCH
		private CMMBEvmMeasurement m_meas;

		/// <summary>
		/// constructor of measurement results serializer for CMMB EVM measurement
		/// </summary>
		public CMMBEvmMeasResultSerializer(object measSyncObject, string[] keys, Keysight.SA.Data.DataDictionary dic, CMMBEvmMeasurement theMeas, string appName, string measName)
			: base(measSyncObject, keys, dic, appName, measName)
		{
			m_resultsVectors = dic.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
			m_meas = theMeas;
		}

		/// <summary>
		/// Add measurement results to collection
		/// </summary>
		protected override void AddResults()
		{
			// Size is read once, so an empty vector adds no results.
			int size = this.m_resultsVectors.Size;

			for (int i = 0; i < size; ++i)
			{
				// Slot 0 holds a count and is never exported as a result.
				if (i == 0)
				{
					// count place holder
				}
				else
				{
					// Slot 1 comes fresh from the measurement rather than from the stored vector,
					// so the in-band peaks match the time of the read.
					if (i == 1)
					{
						// because the top 3 peaks in Band need to be recalculated at READ:FETCH time
						AddMeasResult(1, m_meas.UpdateScalarResults());
					}
					else
					{
						AddMeasResult(i, m_resultsVectors[i].Value);
					}
				}
			}
		}
	}
}
