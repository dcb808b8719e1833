/*
 * Builds the setup state for the tracking variant of the tuned RF level measurement. The
 * constructor first runs the shared ConfigureComponent from the base class, then adds a track
 * range, an integration bandwidth and a hidden resolution bandwidth. The track range sets the
 * starting limits and default of the other two through SPAN_TO_RESBW_RATIO, but only once, during
 * construction.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.Trfl
{

	/// <summary>
	/// State Factory for a measurement
	/// </summary>
	public class TrackingTrfMeasSetupStateFactory : MeasSetupBaseStateFactory
	{
		// public parameters/properties (will be available at ccl interface should have appropriate attributes/IScpiFactoryObject to work correctly)
		private IFrequencyParameter _trackRange;
		private IFrequencyParameter _integBw;
		private IFrequencyParameter _rbw;
		/// <summary>
		/// Span-to-bandwidth divisor: the default 200 kHz track range gives 200000 / 50 = 4000 Hz.
		/// </summary>
		public const double SPAN_TO_RESBW_RATIO = 50d;

		

		#region constructor

		/// <summary>
		/// constructor. Create management objects
		/// </summary>
		public TrackingTrfMeasSetupStateFactory(IMeasurement meas, string measNode) :
			base(meas, measNode)
		{

			// Runs the shared setup first; the base constructor has already stored the measurement
			// that the two actions bind to.
			ConfigureComponent(meas.DataDictionary, measNode);

			#region Track Range
			_trackRange = new FrequencyParameter();
			_trackRange.CustomerVisible = true;
			_trackRange.FormatString = "{0:A5}Hz";
			_trackRange.FormattedValue = "1.875 MHz";
			_trackRange.MaxValue = 3000000;
			_trackRange.MinValue = 10000;
			_trackRange.DefaultValue = 200000;
			_trackRange.Value = _trackRange.DefaultValue;
			_trackRange.Key = "TrackRange";
			_trackRange.SaveRecallType = 22; // DevNonVol, DevState
			// Track range is bound to the :SPAN command and limited to 10 kHz through 3 MHz.
			SetScpiCommand(_trackRange, "[:SENSe]:" + measNode + ":SPAN");
			#endregion
			#region IBW
			// integration bandwidth
			_integBw = new FrequencyParameter();
			_integBw.CustomerVisible = true;
			_integBw.FormatString = "{0:A5}Hz";
			_integBw.FormattedValue = "1.875 MHz";
			// Limits come from the track range value at this point, 200 kHz, giving 4 kHz to 200
			// kHz, with the 10 kHz default inside. They are computed once here.
			_integBw.MaxValue = _trackRange.Value;
			_integBw.MinValue = _trackRange.Value/SPAN_TO_RESBW_RATIO;
			_integBw.DefaultValue = 10000;
			_integBw.Value = _integBw.DefaultValue;
			_integBw.Key = "IntegBw";
			_integBw.SaveRecallType = 22; // DevNonVol, DevState
			SetScpiCommand(_integBw, "[:SENSe]:" + measNode + ":IBW");
			#endregion
			#region IF Bandwidth
			// resolution bandwidth
			_rbw = new FrequencyParameter();
			// Hidden from the customer and bound to no SCPI command here, unlike the track range
			// and integration bandwidth.
			_rbw.CustomerVisible = false;
			_rbw.Key = "Resolution Band Width";
			_rbw.FormatString = "{0:A5}Hz";
			_rbw.FormattedValue = "2.0000 MHz";
			_rbw.MaxValue = 300000000;
			_rbw.MinValue = 0.1;
			_rbw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
			_rbw.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
			// Default derived from the track range default: 200000 / 50 = 4000 Hz, well inside the
			// 0.1 Hz to 300 MHz limits.
			_rbw.DefaultValue = _trackRange.DefaultValue/SPAN_TO_RESBW_RATIO;
			_rbw.Value = _rbw.DefaultValue;
			_rbw.SaveRecallType =
				22; // DevNonVol, DevState
			#endregion
		}
		#endregion
	}
}
