/*
 * Keeps an integer array in step with the marker trace enum array, one element at a time. When one
 * marker's trace changes, the same index in the integer array gets the enum's value plus one, so
 * enum value 0 becomes 1 and 2 becomes 3. Other indexes are left untouched.
 */
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
	public class FakeMarkerTraceArrayDepInfo : ParameterArrayDepInfo
	{
		#region Constructors

		public FakeMarkerTraceArrayDepInfo
			(IEnumParameterArray markerTrace, IIntParameterArray fakeMarkerTrace)
			: base(markerTrace)
		{
			m_MarkerTraceArray = markerTrace;
			m_FakeMarkerTraceArray = fakeMarkerTrace;
		}

		public override void ElementFirstChanged(int indexThatChanged)
		{
			// always derive scpi marker tracenmu from marker trace as the index starts
			// from 1
			this.m_FakeMarkerTraceArray[indexThatChanged].Value =
					((int)this.m_MarkerTraceArray[indexThatChanged].Value) + 1;
		}
		private IEnumParameterArray m_MarkerTraceArray;
		private IIntParameterArray m_FakeMarkerTraceArray;
		#endregion
	}
}
