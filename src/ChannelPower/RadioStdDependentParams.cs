/*
 * Holds a mutable set of sweep, bandwidth and filter settings whose starting values come from the
 * constructor.
 */
using System;

namespace BriroDor.Measurements.ChannelPower
{
	#region Radio Std Params
	public class RadioStdDependentParams
	{
		/// <summary>
		/// Most numeric settings start at -1, but sweep time starts at 1e-3. Of the four flags,
		/// only VideoBWAuto starts true; the others stay false.
		/// </summary>
		public RadioStdDependentParams()
		{
			SweepTime = 1e-3;
			RrcFilterAlpha = -1.0;
			RrcFilterBW = -1.0;
			SweepPoints = -1;
			VideoBWAuto = true;
			VideoBW = -1.0;
			ResBW = -1.0;
			Span = -1.0;
			IntegBW = -1.0;
		}

		public double IntegBW { get; set; }
        public double Span { get; set; }
		public double ResBW { get; set; }
		public bool ResBWAuto { get; set; }
		public double VideoBW { get; set; }
		public bool VideoBWAuto { get; set; }
		public int SweepPoints { get; set; }
		public bool RrcFilterOnOff { get; set; }
		public double RrcFilterBW { get; set; }
		public double RrcFilterAlpha { get; set; }
		public double SweepTime { get; set; }
		public bool SweepTimeAuto { get; set; }
	}
	#endregion
}
