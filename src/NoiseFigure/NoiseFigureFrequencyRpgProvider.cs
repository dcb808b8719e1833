/*
 * Steps a frequency by 1/200 of the current span per knob tick, applying both the size and the
 * sign of the tick count and reading the span afresh on each call; for example, a span of 1e8 with
 * 3 ticks adds 1.5e6.
 */
using System.ComponentModel;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
	[DesignerCategory("")]
	class NoiseFigureFrequencyRpgProvider : INumericStepProvider, INumericStepProvider<double>
	{
		private IDataDictionary m_data;
		private IFrequencyParameter m_span;

		public NoiseFigureFrequencyRpgProvider(IDataDictionary data)
		{
			m_data = data;
		}

		public double GetNextValue(double curVal, int rawTicks)
		{
			m_span = NoiseFigureFunctions.GetCurrentSpan(m_data);
			// With no span available, the value is returned unchanged.
			if (m_span == null) return curVal;
			double delta = rawTicks * (m_span.Value / 200);
			return curVal + delta;
		}
	}
}
