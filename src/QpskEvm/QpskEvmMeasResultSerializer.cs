/*
 * Reads the shared results array from the data dictionary when constructed, then adds each
 * element's list as a measurement result under its own index.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.QpskEvm
{
	public class QpskEvmMeasResultSerializer : MeasResultSerializerBase
	{
		
		public QpskEvmMeasResultSerializer(Object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName) : base(measSyncObject, keys, dic, appName, measName)
		{

			m_resultsVectors = dic.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Results");
		}

		protected override void AddResults()
		{
			for ( int i = 0; i < m_resultsVectors.Size; i++ )
			{
				// Slot 0 is skipped because fetch IDs start at 1.
				if ( i != 0 )
				{
					AddMeasResult( i, m_resultsVectors[i].Value );
				}
			}
		}

		private SAListParameterArray<double> m_resultsVectors = null;
	}
}
