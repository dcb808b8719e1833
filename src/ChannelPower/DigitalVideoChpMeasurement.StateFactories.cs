/*
 * Builds the stored parameters for a digital-video channel power measurement's spectral mask test,
 * and sets a few shared measurement settings to mode-specific defaults. CreateNewStateFactories
 * creates each parameter, gives it a lookup key and a save/recall category, and gives most result
 * parameters NaN as both default and current value, so a result reads as absent until a value is
 * written. MappingYAxisUnitParam first runs the base mapping, then binds three amplitude
 * parameters from the shared DataDictionary to the current "Y Axis Unit" and "Impedance"
 * parameters. SetModeDependentDefaultValue passes the measurement's own DataDictionary to
 * SetDefaultValues, which writes each default and then copies it into Value so the live setting
 * matches at once. ConnectWithScpiAndSaveRecallMarker overrides the base method with an empty
 * body.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ChannelPower
{
	/// <summary>
	/// Class that represents the digital video (DVB-T/H) channel power measurement.
	/// </summary>
	public partial class DigitalVideoChpMeasurement : ChpMeasurement
	{	
		#region override ChPowerMeasurement.
		/// <summary>
		/// For DVB-TH Spec Mask Pass/Fail test.
		/// </summary>
		private void CreateNewStateFactories()
		{
			//Result for DVB-TH
			m_resultIsAvailableForDVB = new BooleanParameter();
			// The Key is the string the parameter is identified by; the other parameters below
			// follow the same create, key, configure pattern.
			m_resultIsAvailableForDVB.Key = "ResultIsAvailableForDVB";
			m_resultIsAvailableForDVB.DefaultValue = true;
			// This flag uses SaveRecallAttribute.State, while the fail-point and trace arrays
			// below use SaveRecallAttribute.Auto.
			m_resultIsAvailableForDVB.SaveRecallType = SaveRecallAttribute.State;

			//Spec mask test
			m_SpecMaskFailPointsDataObjects = new SAListParameterArray<double>();
			// Holds values of type double, unlike the three trace arrays below, which hold float;
			// no default is assigned to it.
			m_SpecMaskFailPointsDataObjects.Key = "SpecMaskFailedPoints";
			m_SpecMaskFailPointsDataObjects.SaveRecallType = SaveRecallAttribute.Auto;

			m_NumOfFailedPoints = new IntParameter();
			m_NumOfFailedPoints.Key = "NumOfFailedPoints";
			// Value is copied from DefaultValue on the next line, so the parameter starts at 10
			// without relying on DefaultValue to update Value.
			m_NumOfFailedPoints.DefaultValue = 10;
			m_NumOfFailedPoints.Value = m_NumOfFailedPoints.DefaultValue;
			m_NumOfFailedPoints.SaveRecallType = SaveRecallAttribute.Auto;

			m_DVBTHLeftShoulderTraceDataObjects = new SAListParameterArray<float>();
			// The left shoulder, right shoulder and mask traces are separate float arrays, each
			// with its own key, and none gets a default here.
			m_DVBTHLeftShoulderTraceDataObjects.Key = "DVBTHLeftViewShoulderTrace";
			m_DVBTHLeftShoulderTraceDataObjects.SaveRecallType = SaveRecallAttribute.Auto;

			m_DVBTHRightShoulderTraceDataObjects = new SAListParameterArray<float>();
			m_DVBTHRightShoulderTraceDataObjects.Key = "DVBTHRightViewShoulderTrace";
			m_DVBTHRightShoulderTraceDataObjects.SaveRecallType = SaveRecallAttribute.Auto;

			m_DVBTHSpecMaskTraceDataObjects = new SAListParameterArray<float>();
			m_DVBTHSpecMaskTraceDataObjects.Key =
				"DVBTHMaskViewTraceArray";
			m_DVBTHSpecMaskTraceDataObjects.SaveRecallType = SaveRecallAttribute.Auto;
			
			//Spectral mask integration BW - used for limit check and Carrier Power.
			m_DVBTHUsefulSignalBW = new FrequencyParameter();
			m_DVBTHUsefulSignalBW.Key = "DVBTHUsefulSignalBW";
			// The custom "A5" format specifier is passed to the parameter's formatter as given,
			// with "Hz" appended.
			m_DVBTHUsefulSignalBW.FormatString = "{0:A5}Hz";
			// 8000000.0 Hz is 8 MHz, which is wider than the 7.61 MHz "Integ BW" and "RRC Filter
			// BW" defaults set in SetDefaultValues, so these values are independent settings and
			// not copies of one another.
			m_DVBTHUsefulSignalBW.DefaultValue = 8000000.0;
			m_DVBTHUsefulSignalBW.Value = m_DVBTHUsefulSignalBW.DefaultValue;
			m_DVBTHUsefulSignalBW.AllowReentrantCalls = true;

			// Stepping and RPG increments come from two separate provider objects, so changing one
			// does not change the other.
			m_DVBTHUsefulSignalBW.StepProvider = new ThreePPDStepProvider();
			m_DVBTHUsefulSignalBW.RpgProvider = new DigitStepProvider(3);
			m_DVBTHUsefulSignalBW.SaveRecallType = SaveRecallAttribute.State;

			//Results.
			m_overallShouAttenResult = new DoubleParameter();
			// Each result parameter enables NanAllowed before NaN is assigned as its default and
			// value, so NaN is already permitted when it is first set.
			m_overallShouAttenResult.Key = "OverallShouAttenResult";
			m_overallShouAttenResult.SaveRecallType = SaveRecallAttribute.State;
			m_overallShouAttenResult.NanAllowed = true;
			m_overallShouAttenResult.DefaultValue = double.NaN;
			m_overallShouAttenResult.Value = m_overallShouAttenResult.DefaultValue;

			m_lowerShouAttenResult = new DoubleParameter();
			m_lowerShouAttenResult.Key = "LowerShouAttenResult";
			m_lowerShouAttenResult.SaveRecallType = SaveRecallAttribute.State;
			m_lowerShouAttenResult.NanAllowed = true;
			m_lowerShouAttenResult.DefaultValue = double.NaN;
			m_lowerShouAttenResult.Value = m_lowerShouAttenResult.DefaultValue;

			m_upperShouAttenResult = new DoubleParameter();
			m_upperShouAttenResult.Key = "UpperShouAttenResult";
			m_upperShouAttenResult.SaveRecallType = SaveRecallAttribute.State;
			m_upperShouAttenResult.NanAllowed = true;
			m_upperShouAttenResult.DefaultValue = double.NaN;
			m_upperShouAttenResult.Value = m_upperShouAttenResult.DefaultValue;

			// This is an AmplitudeParameter, not a DoubleParameter, so MappingYAxisUnitParam can
			// attach a unit and impedance to it; with "{0:F2}dBm", a value of -35.456 displays as
			// "-35.46dBm".
			m_lowerMaxShouPowerResult = new AmplitudeParameter();
			// The key string matches the one MappingYAxisUnitParam passes to SafeGet, so the two
			// must change together or the unit binding will look up a different entry.
			m_lowerMaxShouPowerResult.Key = "LowerMaxShouPowerResult";
			m_lowerMaxShouPowerResult.SaveRecallType = SaveRecallAttribute.State;
			m_lowerMaxShouPowerResult.FormatString = "{0:F2}dBm";
			m_lowerMaxShouPowerResult.NanAllowed = true;
			m_lowerMaxShouPowerResult.DefaultValue = double.NaN;
			m_lowerMaxShouPowerResult.Value = m_lowerMaxShouPowerResult.DefaultValue;

			// The frequency of the maximum is kept in a plain DoubleParameter with no format
			// string, unlike the power result before it.
			m_lowerMaxShouFreqResult = new DoubleParameter();
			m_lowerMaxShouFreqResult.Key = "LowerMaxShouFreqResult";
			m_lowerMaxShouFreqResult.SaveRecallType = SaveRecallAttribute.State;
			m_lowerMaxShouFreqResult.NanAllowed = true;
			m_lowerMaxShouFreqResult.DefaultValue = double.NaN;
			m_lowerMaxShouFreqResult.Value = m_lowerMaxShouFreqResult.DefaultValue;

			m_upperMaxShouPowerResult = new AmplitudeParameter();
			// Like the lower result, this key is also used by MappingYAxisUnitParam and must stay
			// in step with it.
			m_upperMaxShouPowerResult.Key = "UpperMaxShouPowerResult";
			m_upperMaxShouPowerResult.SaveRecallType = SaveRecallAttribute.State;
			m_upperMaxShouPowerResult.FormatString = "{0:F2}dBm";
			m_upperMaxShouPowerResult.NanAllowed = true;
			m_upperMaxShouPowerResult.DefaultValue = double.NaN;
			m_upperMaxShouPowerResult.Value = m_upperMaxShouPowerResult.DefaultValue;

			m_upperMaxShouFreqResult = new DoubleParameter();
			m_upperMaxShouFreqResult.Key = "UpperMaxShouFreqResult";
			m_upperMaxShouFreqResult.SaveRecallType = SaveRecallAttribute.State;
			m_upperMaxShouFreqResult.NanAllowed = true;
			m_upperMaxShouFreqResult.DefaultValue = double.NaN;
			m_upperMaxShouFreqResult.Value = m_upperMaxShouFreqResult.DefaultValue;

			//---------------------------------------------------------------------
			// For making parallel lines in the spec mask.
			m_lowerEdgePowerResult = new DoubleParameter();
			// The four edge results hold a power and a frequency for each side, and each starts as
			// NaN like the results above.
			m_lowerEdgePowerResult.Key = "LowerEdgePowerResult";
			m_lowerEdgePowerResult.SaveRecallType = SaveRecallAttribute.State;
			m_lowerEdgePowerResult.NanAllowed = true;
			m_lowerEdgePowerResult.DefaultValue = double.NaN;
			m_lowerEdgePowerResult.Value = m_lowerEdgePowerResult.DefaultValue;

			m_lowerEdgeFreqResult = new DoubleParameter();
			m_lowerEdgeFreqResult.Key = "LowerEdgeFreqResult";
			m_lowerEdgeFreqResult.SaveRecallType = SaveRecallAttribute.State;
			m_lowerEdgeFreqResult.NanAllowed = true;
			m_lowerEdgeFreqResult.DefaultValue = double.NaN;
			m_lowerEdgeFreqResult.Value = m_lowerEdgeFreqResult.DefaultValue;

			m_upperEdgePowerResult = new DoubleParameter();
			m_upperEdgePowerResult.Key = "UpperEdgePowerResult";
			m_upperEdgePowerResult.SaveRecallType = SaveRecallAttribute.State;
			m_upperEdgePowerResult.NanAllowed = true;
			m_upperEdgePowerResult.DefaultValue = double.NaN;
			m_upperEdgePowerResult.Value = m_upperEdgePowerResult.DefaultValue;

			m_upperEdgeFreqResult = new DoubleParameter();
			m_upperEdgeFreqResult.Key = "UpperEdgeFreqResult";
			m_upperEdgeFreqResult.SaveRecallType = SaveRecallAttribute.State;
			m_upperEdgeFreqResult.NanAllowed = true;
			m_upperEdgeFreqResult.DefaultValue = double.NaN;
			m_upperEdgeFreqResult.Value = m_upperEdgeFreqResult.DefaultValue;

			// Lower Part
			m_lowerParallelLineBeginPower = new DoubleParameter();
			// Each side has three line points (begin, end and mid), and each point is stored as a
			// separate power and frequency pair, giving six parameters per side.
			m_lowerParallelLineBeginPower.Key = "LowerParallelLineBeginPower";
			m_lowerParallelLineBeginPower.SaveRecallType = SaveRecallAttribute.State;
			m_lowerParallelLineBeginPower.NanAllowed = true;
			m_lowerParallelLineBeginPower.DefaultValue = double.NaN;
			m_lowerParallelLineBeginPower.Value = m_lowerParallelLineBeginPower.DefaultValue;

			m_lowerParallelLineBeginFreq = new DoubleParameter();
			m_lowerParallelLineBeginFreq.Key = "LowerParallelLineBeginFreq";
			m_lowerParallelLineBeginFreq.SaveRecallType = SaveRecallAttribute.State;
			m_lowerParallelLineBeginFreq.NanAllowed = true;
			m_lowerParallelLineBeginFreq.DefaultValue = double.NaN;
			m_lowerParallelLineBeginFreq.Value = m_lowerParallelLineBeginFreq.DefaultValue;

			m_lowerParallelLineEndPower = new DoubleParameter();
			m_lowerParallelLineEndPower.Key = "LowerParallelLineEndPower";
			m_lowerParallelLineEndPower.SaveRecallType = SaveRecallAttribute.State;
			m_lowerParallelLineEndPower.NanAllowed = true;
			m_lowerParallelLineEndPower.DefaultValue = double.NaN;
			m_lowerParallelLineEndPower.Value = m_lowerParallelLineEndPower.DefaultValue;

			m_lowerParallelLineEndFreq = new DoubleParameter();
			m_lowerParallelLineEndFreq.Key = "LowerParallelLineEndFreq";
			m_lowerParallelLineEndFreq.SaveRecallType = SaveRecallAttribute.State;
			m_lowerParallelLineEndFreq.NanAllowed = true;
			m_lowerParallelLineEndFreq.DefaultValue = double.NaN;
			m_lowerParallelLineEndFreq.Value = m_lowerParallelLineEndFreq.DefaultValue;

			m_lowerParallelLineMidPower = new DoubleParameter();
			m_lowerParallelLineMidPower.Key = "LowerParallelLineMidPower";
			m_lowerParallelLineMidPower.SaveRecallType = SaveRecallAttribute.State;
			m_lowerParallelLineMidPower.NanAllowed = true;
			m_lowerParallelLineMidPower.DefaultValue = double.NaN;
			m_lowerParallelLineMidPower.Value = m_lowerParallelLineMidPower.DefaultValue;

			m_lowerParallelLineMidFreq = new DoubleParameter();
			m_lowerParallelLineMidFreq.Key = "LowerParallelLineMidFreq";
			m_lowerParallelLineMidFreq.SaveRecallType = SaveRecallAttribute.State;
			m_lowerParallelLineMidFreq.NanAllowed = true;
			m_lowerParallelLineMidFreq.DefaultValue = double.NaN;
			m_lowerParallelLineMidFreq.Value = m_lowerParallelLineMidFreq.DefaultValue;

			// Upper Part.
			m_upperParallelLineBeginPower = new DoubleParameter();
			// The upper side mirrors the lower side exactly, differing only in the "Upper" prefix
			// of each key and field.
			m_upperParallelLineBeginPower.Key = "UpperParallelLineBeginPower";
			m_upperParallelLineBeginPower.SaveRecallType = SaveRecallAttribute.State;
			m_upperParallelLineBeginPower.NanAllowed = true;
			m_upperParallelLineBeginPower.DefaultValue = double.NaN;
			m_upperParallelLineBeginPower.Value = m_upperParallelLineBeginPower.DefaultValue;

			m_upperParallelLineBeginFreq = new DoubleParameter();
			m_upperParallelLineBeginFreq.Key = "UpperParallelLineBeginFreq";
			m_upperParallelLineBeginFreq.SaveRecallType = SaveRecallAttribute.State;
			m_upperParallelLineBeginFreq.NanAllowed = true;
			m_upperParallelLineBeginFreq.DefaultValue = double.NaN;
			m_upperParallelLineBeginFreq.Value = m_upperParallelLineBeginFreq.DefaultValue;

			m_upperParallelLineEndPower = new DoubleParameter();
			m_upperParallelLineEndPower.Key = "UpperParallelLineEndPower";
			m_upperParallelLineEndPower.SaveRecallType = SaveRecallAttribute.State;
			m_upperParallelLineEndPower.NanAllowed = true;
			m_upperParallelLineEndPower.DefaultValue = double.NaN;
			m_upperParallelLineEndPower.Value = m_upperParallelLineEndPower.DefaultValue;

			m_upperParallelLineEndFreq = new DoubleParameter();
			m_upperParallelLineEndFreq.Key = "UpperParallelLineEndFreq";
			m_upperParallelLineEndFreq.SaveRecallType = SaveRecallAttribute.State;
			m_upperParallelLineEndFreq.NanAllowed = true;
			m_upperParallelLineEndFreq.DefaultValue = double.NaN;
			m_upperParallelLineEndFreq.Value = m_upperParallelLineEndFreq.DefaultValue;			

			m_upperParallelLineMidPower = new DoubleParameter();
			m_upperParallelLineMidPower.Key = "UpperParallelLineMidPower";
			m_upperParallelLineMidPower.SaveRecallType = SaveRecallAttribute.State;
			m_upperParallelLineMidPower.NanAllowed = true;
			m_upperParallelLineMidPower.DefaultValue = double.NaN;
			m_upperParallelLineMidPower.Value = m_upperParallelLineMidPower.DefaultValue;

			m_upperParallelLineMidFreq = new DoubleParameter();
			m_upperParallelLineMidFreq.Key = "UpperParallelLineMidFreq";
			m_upperParallelLineMidFreq.SaveRecallType = SaveRecallAttribute.State;
			m_upperParallelLineMidFreq.NanAllowed = true;
			m_upperParallelLineMidFreq.DefaultValue = double.NaN;
			m_upperParallelLineMidFreq.Value = m_upperParallelLineMidFreq.DefaultValue;			

			//----------------------------------------------------------------------
			// Shoulder start.
			m_lowerShoulderStart = new DoubleParameter();
			// One shoulder start value per side, NaN by default like the other results.
			m_lowerShoulderStart.Key = "LowerShoulderStart";
			m_lowerShoulderStart.SaveRecallType = SaveRecallAttribute.State;
			m_lowerShoulderStart.NanAllowed = true;
			m_lowerShoulderStart.DefaultValue = double.NaN;
			m_lowerShoulderStart.Value = m_lowerShoulderStart.DefaultValue;

			m_upperShoulderStart = new DoubleParameter();
			m_upperShoulderStart.Key = "UpperShoulderStart";
			m_upperShoulderStart.SaveRecallType = SaveRecallAttribute.State;
			m_upperShoulderStart.NanAllowed = true;
			m_upperShoulderStart.DefaultValue = double.NaN;
			m_upperShoulderStart.Value = m_upperShoulderStart.DefaultValue;
		}
		/// <summary>
		/// DVBTH specific call
		/// </summary>
		protected override void ConnectWithScpiAndSaveRecallMarker()
		{
		}

		/// <summary>
		/// calls the top level version to get the value based on instead of manual
		/// AND if they are bound to other parameters, update their y axis unit to be what the instrument state is too.
		/// </summary>
		protected override void MappingYAxisUnitParam()
		{
			// mapping only state in the instrument.
			base.MappingYAxisUnitParam();
			// A direct cast turns a null entry into null, which the check below handles; an entry
			// of another type makes the cast throw instead.
			IAmplitudeUnitParameter yAxisParameter = (IAmplitudeUnitParameter)DataDictionary["Y Axis Unit"];
			IImpedanceParameter impedenceParameter = (IImpedanceParameter)DataDictionary["Impedance"];

			if (yAxisParameter != null && impedenceParameter != null)
			{				
				// The results of SafeGet are used without a null check; Temp is reused for all
				// three parameters, so each one gets the same unit and impedance objects.
				IAmplitudeParameter Temp = DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
				Temp.AmplitudeUnit = yAxisParameter;
				Temp.Impedance = impedenceParameter;

				// This key and the next one must match the keys assigned in
				// CreateNewStateFactories.
				Temp = DataDictionary.SafeGet<IAmplitudeParameter>("LowerMaxShouPowerResult");
				Temp.AmplitudeUnit = yAxisParameter;
				Temp.Impedance = impedenceParameter;

				Temp = DataDictionary.SafeGet<IAmplitudeParameter>("UpperMaxShouPowerResult");
				Temp.AmplitudeUnit = yAxisParameter;
				Temp.Impedance = impedenceParameter;
			}
		}
		/// <summary>
		/// Utility method to make it easy to set mode dependent default values.
		/// Support descendents.
		/// </summary>
		protected override void SetModeDependentDefaultValue()
		{
			// SetDefaultValues takes the dictionary as an argument, and this override supplies the
			// measurement's own DataDictionary.
			SetDefaultValues(DataDictionary);
		}
		/// <summary>
		/// Sets the mode specific default values in the given dictionary.
		/// </summary>
		/// <param name="dictionary">Dictionary holding the measurement parameters.</param>
		private void SetDefaultValues(IDataDictionary dictionary)
		{
			// Each setting writes DefaultValue and then copies it into Value, calling SafeGet
			// again for every access; this sets the average count to 20.
			dictionary.SafeGet<IIntParameter>("Average Number").DefaultValue = 20;
			dictionary.SafeGet<IIntParameter>("Average Number").Value = dictionary.SafeGet<IIntParameter>("Average Number").DefaultValue;

			// 7610000.0 Hz is 7.61 MHz, the same value used for "RRC Filter BW" below.
			dictionary.SafeGet<IFrequencyParameter>("Integ BW").DefaultValue = 7610000.0;
			dictionary.SafeGet<IFrequencyParameter>("Integ BW").Value = dictionary.SafeGet<IFrequencyParameter>("Integ BW").DefaultValue;

			// A 10 MHz span around the 8 MHz useful signal bandwidth leaves (10 − 8) / 2 = 1 MHz
			// on each side.
			dictionary.SafeGet<IFrequencyParameter>("Span").DefaultValue = 10000000;
			dictionary.SafeGet<IFrequencyParameter>("Span").Value = dictionary.SafeGet<IFrequencyParameter>("Span").DefaultValue;

			// Resolution bandwidth gets a fixed default of 4000 Hz, and its Auto flag is set to
			// false afterward.
			dictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").DefaultValue = 4000;
			dictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").Value = dictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").DefaultValue;

			dictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto").DefaultValue = false;
			dictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto").Value = dictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto").DefaultValue;

			// 40000 Hz is ten times the 4000 Hz resolution bandwidth, but unlike resolution
			// bandwidth, its Auto flag defaults to true.
			dictionary.SafeGet<IFrequencyParameter>("Video Bandwidth").DefaultValue = 40000;
			dictionary.SafeGet<IFrequencyParameter>("Video Bandwidth").Value = dictionary.SafeGet<IFrequencyParameter>("Video Bandwidth").DefaultValue;

			dictionary.SafeGet<IBooleanParameter>("Video Bandwidth Auto").DefaultValue = true;
			dictionary.SafeGet<IBooleanParameter>("Video Bandwidth Auto").Value = dictionary.SafeGet<IBooleanParameter>("Video Bandwidth Auto").DefaultValue;

			dictionary.SafeGet<IFrequencyParameter>("RRC Filter BW").DefaultValue = 7610000.0;
			dictionary.SafeGet<IFrequencyParameter>("RRC Filter BW").Value = dictionary.SafeGet<IFrequencyParameter>("RRC Filter BW").DefaultValue;

			// With 2001 points spaced evenly over the 10 MHz span, adjacent points are 10,000,000
			// / 2000 = 5000 Hz apart.
			dictionary.SafeGet<IIntParameter>("Sweep Points").DefaultValue = 2001;
			dictionary.SafeGet<IIntParameter>("Sweep Points").Value = dictionary.SafeGet<IIntParameter>("Sweep Points").DefaultValue;
			
			// The detector's Auto flag defaults to false, and both its default and its current
			// value are set.
			dictionary.SafeGet<IBooleanParameter>("Detector Auto").DefaultValue = false;
			dictionary.SafeGet<IBooleanParameter>("Detector Auto").Value = dictionary.SafeGet<IBooleanParameter>("Detector Auto").DefaultValue;
		}
		#endregion
	}
}
