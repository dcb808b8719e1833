/*
 * Ties element 0 of the sweep frequency array to the center frequency. It runs whenever
 * CenterFrequencyDepInfo, its only superior, triggers it.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
	public class ListSweepFreqDepInfo : global::Common.DR.ParameterArrayDepInfo
	{
		IFrequencyParameterArray m_ListSweepFreqArray;
		IFrequencyParameter m_CenterFrequency;
		IApplication m_Application;

		public ListSweepFreqDepInfo( IDataDictionary data, IApplication app )
			: base( data.SafeGet<IParameterArray>("SweepFreqArray"), data, m_superiors )
		{
			m_ListSweepFreqArray = (IFrequencyParameterArray)this._externalObj;
			m_CenterFrequency = data.SafeGet<IFrequencyParameter> ("Center Frequency");
			m_Application = app;
		}

		public override void Adjust()
		{
			// While a state is being recalled, element 0 is left as recalled instead of being
			// overwritten by the center frequency. The other elements are never touched here.
			if ( m_Application.IsStateRecalling == false )
			m_ListSweepFreqArray [0].Value = m_CenterFrequency.Value;
		}
		private static Type[] m_superiors = new Type[] { typeof(CenterFrequencyDepInfo) };
	}
}
