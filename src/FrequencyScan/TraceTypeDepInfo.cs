/*
 * Watches the per-trace Trace Type array. When one element first changes, it sets the same index
 * in the Trace Update and Trace Display arrays to true. It declares no supporter types. The
 * constructor fetches both arrays before calling ConnectDataTouchedEvent.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.FrequencyScan
{
	public class TraceTypeDepInfo : ParameterArrayDepInfo
	{
		/// <summary>
		/// The empty supporter list means the base is given no other entries this one depends on.
		/// </summary>
		private static Type[] m_sups = new Type[] { };
		private readonly IEnumParameterArray m_traceType;
		private readonly IBooleanParameterArray m_traceUpdate;
		private readonly IBooleanParameterArray m_traceDisplay;

		public TraceTypeDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameterArray>("Trace Type"), data, m_sups)
		{
			m_traceType = (IEnumParameterArray)_externalObj;
			m_traceUpdate = data.SafeGet<IBooleanParameterArray>("Trace Update");
			m_traceDisplay = data.SafeGet<IBooleanParameterArray>("Trace Display");

			ConnectDataTouchedEvent();
		}

		public override void ElementFirstChanged(int indexThatChanged)
		{
			base.ElementFirstChanged(indexThatChanged);
			// change anything on a trace, implicitly turns it on
			// The 'DataTouched' event can change 'Trace Update' without getting this call
			m_traceUpdate[indexThatChanged].Value = true;
			m_traceDisplay[indexThatChanged].Value = true;
		}
	}
}
