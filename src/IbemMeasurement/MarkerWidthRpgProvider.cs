using Keysight.SA.Data;
using System;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.IbemMeasurement
{
	/// <summary>
	/// This class provides control over the knob steps for the MarkerWidth
	/// parameter.  When the marker width is zero or less, a step sets the width
	/// to three frequency bins per tick.  Further steps will advance the width by
	/// two frequency bins per tick, never going below zero.
	/// </summary>
	[DesignerCategory("")]
	public class MarkerWidthRpgProvider : INumericStepProvider, INumericStepProvider<double>
	{
		private IIntParameter m_sweepPoints;
		private IDoubleParameter m_span;

		public MarkerWidthRpgProvider(IDoubleParameter span, IIntParameter sweepPoints)
		{
			m_sweepPoints = sweepPoints;
			m_span = span;
		}

		#region INumericStepProvider Members
		public virtual double GetNextValue(double curVal, int rawTicks)
		{
			// Same bin width as the spin-button provider, for example 1 Hz for a 1000 Hz span with
			// 1001 points.
			double hzPerBin = m_span.Value / (m_sweepPoints.Value - 1);

			// From zero or below, each tick gives three bins. Otherwise each tick moves the width
			// two bins, clamped at zero.
			if (curVal <= 0)
				return hzPerBin * 3 * rawTicks;
			else
				return Math.Max(0, curVal + hzPerBin * 2 * rawTicks);
		}
		#endregion
	}
}
