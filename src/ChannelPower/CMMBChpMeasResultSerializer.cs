/*
 * Reads CMMB channel power results out of the shared data dictionary and hands them to the base
 * serializer through AddMeasResult, grouped by result index. AddResults reads every value up front
 * and converts the power figures from dBm into the Y axis unit when that unit is in the
 * dictionary. The current view selection then decides which groups are emitted. The constructor
 * passes its arguments straight to MeasResultSerializerBase.
 */
namespace BriroDor.Measurements.ChannelPower
{
	using System;
	using Keysight.SA.Data;
	using BriroDor.Measurements;
	using BriroDor.Application;

	/// <summary>
	/// CMMBChpMeasResultSerializer used to Serialize the Measurement CMMB Channel Power.
	/// </summary>
	public class CMMBChpMeasResultSerializer : MeasResultSerializerBase
	{
		/// <summary>
		/// Constructor of CMMBChpMeasResultSerializer
		/// </summary>
		/// <param name="measSyncObject">measSyncObject</param>
		/// <param name="keys">keys </param>
		/// <param name="dic">dic</param>
		/// <param name="appName">appName</param>
		/// <param name="measName">measName</param>
		public CMMBChpMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName)
			: base(measSyncObject, keys, dic, appName, measName)
		{
		}
		/// <summary>
		/// AddResults
		/// </summary>
		protected override void AddResults()
		{
			IEnumParameter viewSelect = _dataDictionary.SafeGet<IEnumParameter>("View Selection");
			IDoubleParameter chPower = _dataDictionary.SafeGet<IDoubleParameter>("ChannelPowerResult");
			IDoubleParameter chDensity = _dataDictionary.SafeGet<IDoubleParameter>("PowerSpecralDensityResult");
			// Index 0 holds channel power and index 1 the power spectral density; both go out
			// together as result 1 in the spectrum view.
			double[] _resultdouble = new double[2];
			// Whether to convert depends only on the "Y Axis Unit" key being present; when it is
			// absent, the stored values pass through unchanged.
			if (_dataDictionary.Contains("Y Axis Unit"))
			{
				// ConvertFromDbm takes the stored dBm value together with the unit and "Impedance"
				// parameters, which are looked up again for each converted value.
				_resultdouble[0] = YAxisConversion.ConvertFromDbm(chPower.Value, _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
													 _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
				_resultdouble[1] = YAxisConversion.ConvertFromDbm(chDensity.Value, _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
														 _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
			}
			else
			{
				_resultdouble[0] = chPower.Value;
				_resultdouble[1] = chDensity.Value;
			}
			IDoubleParameter shoulderAttenOverall = _dataDictionary.SafeGet<IDoubleParameter>("OverallShouAttenResult");
			IDoubleParameter shoulderAttenLower = _dataDictionary.SafeGet<IDoubleParameter>("LowerShouAttenResult");
			IDoubleParameter shoulderAttenUpper = _dataDictionary.SafeGet<IDoubleParameter>("UpperShouAttenResult");
			// Order is overall, lower, then upper shoulder attenuation; the array is sent as
			// result 2 of the shoulder attenuation view.
			double[] _resultdouble2 = new double[3];
			if (_dataDictionary.Contains("Y Axis Unit"))
			{
				_resultdouble2[0] = shoulderAttenOverall.Value;
				_resultdouble2[1] = shoulderAttenLower.Value;
				_resultdouble2[2] = shoulderAttenUpper.Value;
			}
			else
			{
				_resultdouble2[0] = shoulderAttenOverall.Value;
				_resultdouble2[1] = shoulderAttenLower.Value;
				_resultdouble2[2] = shoulderAttenUpper.Value;
			}
			
			IDoubleParameter maxShoulderFreqLower = _dataDictionary.SafeGet<IDoubleParameter>("LowerMaxShouFreqResult");
			IDoubleParameter maxShoulderPowerLower = _dataDictionary.SafeGet<IDoubleParameter>("LowerMaxShouPowerResult");
			IDoubleParameter maxShoulderFreqUpper = _dataDictionary.SafeGet<IDoubleParameter>("UpperMaxShouFreqResult");
			IDoubleParameter maxShoulderPowerUpper = _dataDictionary.SafeGet<IDoubleParameter>("UpperMaxShouPowerResult");
			
			double[] _resultdouble3 = new double[4];
			if (_dataDictionary.Contains("Y Axis Unit"))
			{
				_resultdouble3[0] = maxShoulderFreqLower.Value;
				_resultdouble3[1] = YAxisConversion.ConvertFromDbm(maxShoulderPowerLower.Value, _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
														 _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
				_resultdouble3[2] = maxShoulderFreqUpper.Value;
				_resultdouble3[3] = YAxisConversion.ConvertFromDbm(maxShoulderPowerUpper.Value, _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
														 _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
			}
			else
			{
				_resultdouble3[0] = maxShoulderFreqLower.Value;
				_resultdouble3[1] = maxShoulderPowerLower.Value;
				_resultdouble3[2] = maxShoulderFreqUpper.Value;
				_resultdouble3[3] = maxShoulderPowerUpper.Value;
			}

			IBooleanParameter passFail = _dataDictionary.SafeGet<IBooleanParameter>("PassFailStatus");
			// Only the first entry of this trace list is reported, as result 2 of the spectrum
			// view.
			SAListParameterArray<float> resulttrace = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");

			// The stored view selection is cast to enumViewSelectCMMB to choose which result
			// indices are filled and with what.
			switch ((enumViewSelectCMMB)viewSelect.Value)
			{
				case enumViewSelectCMMB.RFSpectrum:
				// Any view value other than ShoulderAtten, including values outside the enum,
				// falls through to the spectrum results.
				default:
					AddMeasResult (1, _resultdouble);
					AddMeasResult (2, resulttrace[0].Value);
					break;
				// The shoulder view emits three results: the pass/fail flag, the attenuations, and
				// the lower and upper maximum shoulder points.
				case enumViewSelectCMMB.ShoulderAtten:
					AddMeasResult(1, passFail.Value);
					AddMeasResult(2, _resultdouble2);
					// Order is lower frequency, lower power, upper frequency, upper power; the power
					// entries go through the unit conversion when a Y axis unit is present, while
					// the frequencies are reported as stored.
					AddMeasResult(3, _resultdouble3);
					break;
			}
		}
	}
}
