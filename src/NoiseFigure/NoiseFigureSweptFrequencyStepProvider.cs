/*
 * Steps a swept frequency by a tenth of the current span, reading the span afresh on every call,
 * moving down for negative step counts and up otherwise.
 */
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
	[DesignerCategory("")]
	class NoiseFigureSweptFrequencyStepProvider : INumericStepProvider, INumericStepProvider<double>
	{
		private IDataDictionary m_data;
		private IFrequencyParameter m_span;

		public NoiseFigureSweptFrequencyStepProvider(IDataDictionary data)
		{
			m_data = data;
		}

		public double GetNextValue(double curVal, int stepCount)
		{

			m_span = NoiseFigureFunctions.GetCurrentSpan(m_data);
			// With no span available, the value is returned unchanged.
			if (m_span == null) return curVal;
			double delta = m_span.Value * .1;
			// For example, a span of 5 gives 0.5, which is raised to the minimum step of 1.
			if (delta < 1) delta = 1;
			if (stepCount < 0)
			{
				return curVal - delta;
			}
			else
			{
				return curVal + delta;
			}
		}
	}
}
