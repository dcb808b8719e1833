using BriroDor.Application;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

// ReSharper disable once CheckNamespace
namespace BriroDor.Measurements.Sem
{
	/// <summary>
	/// Serializes and deserializes data within the Sem MeasResults
	/// </summary>
	public class SemMeasResultSerializer : MeasResultSerializerBase
	{
		//----------------------------------------------------------
		// Member Variables
		//----------------------------------------------------------
		/// <summary>
		/// A local reference to the active measurement object which is captured by the
		/// measurement worker thread. This object would normally be unnecessary and simply
		/// querying the active measurement property, but when this specific result is being
		/// serialized the active measurement often will have already moved on to a new
		/// measurement and will return that instead of the current one.
		/// </summary>
		protected SemMeasurement m_semMeasurement;

		/// <summary>
		/// Holds the result trace list, read from the dictionary at construction; its first three
		/// entries are published as result slots 2 to 4.
		/// </summary>
		private IListParameterArray m_resultTraceArray;

		//----------------------------------------------------------
		// Construction
		//----------------------------------------------------------
		public SemMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName, SemMeasurement theMeas)
			: base(measSyncObject, keys, dic, appName, measName)
		{
			// Kept so AddResults reads the results of this measurement rather than whichever one
			// is active when serialization runs.
			m_semMeasurement = theMeas;

			// Throws at construction if the dictionary has no "ResultTraceArray" entry or it is
			// not a list parameter array.
			m_resultTraceArray = (IListParameterArray)dic["ResultTraceArray"];
		}

		/// <summary>
		/// Slot numbers are the indices clients query; slot 13 is never filled here.
		/// </summary>
		protected override void AddResults()
		{
			AddMeasResult(1, m_semMeasurement.ScpiIndex1Results());
			// Slots 2 to 4 take the first three entries in order, so the array must hold at least
			// three ListValue parameters.
			AddMeasResult(2, ((IParameter<ListValue>)m_resultTraceArray[0]).Value);
			AddMeasResult(3, ((IParameter<ListValue>)m_resultTraceArray[1]).Value);
			AddMeasResult(4, ((IParameter<ListValue>)m_resultTraceArray[2]).Value);
			AddMeasResult(5, m_semMeasurement.ScpiIndex5Results());
			AddMeasResult(6, m_semMeasurement.ScpiIndex6Results());
			AddMeasResult(7, m_semMeasurement.ScpiIndex7Results());
			AddMeasResult(8, m_semMeasurement.ScpiIndex8Results());
			AddMeasResult(9, m_semMeasurement.ScpiIndex9Results());
			AddMeasResult(10, m_semMeasurement.ScpiIndex10Results());
			AddMeasResult(11, m_semMeasurement.ScpiIndex11Results());
			AddMeasResult(12, m_semMeasurement.ScpiIndex12Results());
			AddMeasResult(14, m_semMeasurement.ScpiIndex14Results());
			AddMeasResult(15, m_semMeasurement.ScpiIndex15Results());
		}
	}
}
