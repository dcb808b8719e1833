/*
 * Builds the result parameters of the custom OFDM measurement. These are a nine-slot array of
 * float list traces, scalar results such as EVM, frequency error and I/Q impairments, a
 * trace-length time value and a user string. CreateParameters, called once from the constructor,
 * gives each parameter a key and a Required save/recall setting. Each scalar also gets a default
 * value that is copied into its current value.
 */
using Keysight.SA.Data;
using BriroDor.Vsa;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Dsp;

namespace  BriroDor.Measurements.CustomOfdm
{
	/// <summary>
	/// This class defines the elements in the result states that will be 
	/// used by the measurement.  The state factory is responsible for
	/// creating state settings, initializing them and initializing other parameters.
	/// </summary>

	public class ResultsStateFactory : StateFactoryBase
	{
		// parameter arrays
		private IStringParameter _resUsers;

        /// <summary>
        /// The traces live as elements of one parameter array, and the fields below take elements 1
        /// to 8 by index.
        /// </summary>
        private SAListParameterArray<float> _resultsVectors;
        private SAListParameter<float> _iqRawDataEnvelopeV;
		private SAListParameter<float> _burstInfoV;

		private SAListParameter<float> _iqMeasDataV;
		private SAListParameter<float> _iMeasDataV;
		private SAListParameter<float> _qMeasDataV;

		private SAListParameter<float>   _iqRefDataV;
		private SAListParameter<float>   _iRefDataV;
		private SAListParameter<float>   _qRefDataV;

        // scalar parameters

		// measurement result scalars
		private IDoubleParameter _rmsEvm;
		private IDoubleParameter _peakEvm;
		private IDoubleParameter _pilotEvm;
		private IDoubleParameter _dataEvm;
		private IDoubleParameter _pmblEvm;

		private IDoubleParameter _freqError;
		private IDoubleParameter _symClkError;
		private IDoubleParameter _cpe;
		private IDoubleParameter _syncCorrection;

		private IDoubleParameter _iqOffset;
		private IDoubleParameter _iqQuadError;
		private IDoubleParameter _iqGainImb;
		private IDoubleParameter _iqTimeSkew;

		/// <summary>
		/// Unlike the other scalars, this one is created when the field is initialised;
		/// CreateParameters only configures it.
		/// </summary>
		private ITimeParameter _rfEnvelopeTraceLength = new TimeParameter();



		/// <summary>
		/// Constructor creates the state factory and parameters;
		/// </summary>
		public ResultsStateFactory(IDataDictionary state, string measNode)
			: base("ResultsStateFactory")
        {
			// All parameter setup happens here; the base class receives only the factory name.
			CreateParameters();
        }

		/// <summary>
		/// Create the parameters that represent measurement states
		/// Assign default values. Assign result elements to measurement
		/// state elements.
		/// </summary>
		private void CreateParameters()
		{
			// parameter arrays
			_resultsVectors = new SAListParameterArray<float>();

			_resultsVectors.Key = "ResultTraceArray";
			// The array is sized before any element is taken, and the fields below use indices 1
			// through 8 of it.
			_resultsVectors.Size = 9;	// 9 results
			_resultsVectors.SaveRecallType = StateRecallType.Required;

			// Each element taken from the array gets its own key and save/recall setting, on top
			// of those of the array.
			_iqMeasDataV = _resultsVectors[1];
			_iqMeasDataV.Key = "ResIqMeasDataV";
			_iqMeasDataV.SaveRecallType = StateRecallType.Required;

			_iMeasDataV = _resultsVectors[2];
			_iMeasDataV.Key = "ResIMeasDataV";
			_iMeasDataV.SaveRecallType = StateRecallType.Required;

			_qMeasDataV = _resultsVectors[3];
			_qMeasDataV.Key = "ResQMeasDataV";
			_qMeasDataV.SaveRecallType = StateRecallType.Required;

			_iqRefDataV = _resultsVectors[4];
			_iqRefDataV.Key = "ResIqRefDataV";
			_iqRefDataV.SaveRecallType = StateRecallType.Required;

			_iRefDataV = _resultsVectors[5];
			_iRefDataV.Key = "ResIRefDataV";
			_iRefDataV.SaveRecallType = StateRecallType.Required;

			_qRefDataV = _resultsVectors[6];
			_qRefDataV.Key = "ResQRefDataV";
			_qRefDataV.SaveRecallType = StateRecallType.Required;

			_iqRawDataEnvelopeV = _resultsVectors[7];
			_iqRawDataEnvelopeV.Key = "ResIqRawDataEnvelopeV";
			_iqRawDataEnvelopeV.SaveRecallType = StateRecallType.Required;

			_burstInfoV = _resultsVectors[8];
			_burstInfoV.Key = "ResBurstInfoV";
			_burstInfoV.SaveRecallType = StateRecallType.Required;

			// scalar paramters

			_rmsEvm = new DoubleParameter();
			// Each scalar follows the same pattern: key, two-decimal format, default, value set
			// from the default so it starts there, Required save/recall, and NaN accepted as a
			// value.
			_rmsEvm.Key = "ResRmsEvm";
			_rmsEvm.FormatString = "{0:F2}";
			_rmsEvm.DefaultValue = -999d;
			_rmsEvm.Value = _rmsEvm.DefaultValue;
			_rmsEvm.SaveRecallType = StateRecallType.Required;
			_rmsEvm.NanAllowed = true;

			_peakEvm = new DoubleParameter();
			_peakEvm.Key = "ResPkEvm";
			_peakEvm.FormatString = "{0:F2}";
			_peakEvm.DefaultValue = -999d;
			_peakEvm.Value = _peakEvm.DefaultValue;
			_peakEvm.SaveRecallType = StateRecallType.Required;
			_peakEvm.NanAllowed = true;
			
			_pilotEvm = new DoubleParameter();
			_pilotEvm.Key = "ResPilotEvm";
			_pilotEvm.FormatString = "{0:F2}";
			// The pilot EVM default is -999.2, not the -999 that the other scalars use.
			_pilotEvm.DefaultValue = -999.2;
			_pilotEvm.Value = _pilotEvm.DefaultValue;
			_pilotEvm.SaveRecallType = StateRecallType.Required;
			_pilotEvm.NanAllowed = true;

			_dataEvm = new DoubleParameter();
			_dataEvm.Key = "ResDataEvm";
			_dataEvm.FormatString = "{0:F2}";
			_dataEvm.DefaultValue = -999d;
			_dataEvm.Value = _dataEvm.DefaultValue;
			_dataEvm.SaveRecallType = StateRecallType.Required;
			_dataEvm.NanAllowed = true;

			_pmblEvm = new DoubleParameter();
			_pmblEvm.Key = "ResPbmlEvm";
			_pmblEvm.FormatString = "{0:F2}";
			_pmblEvm.DefaultValue = -999d;
			_pmblEvm.Value = _pmblEvm.DefaultValue;
			_pmblEvm.SaveRecallType = StateRecallType.Required;
			_pmblEvm.NanAllowed = true;


			// Frequency error is a FrequencyParameter whose format appends a Hz suffix, so 12.345
			// shows as 12.35Hz.
			_freqError = new FrequencyParameter();
			_freqError.Key = "ResFreqError";
			_freqError.FormatString = "{0:F2}Hz";
			_freqError.DefaultValue = -999d;
			_freqError.Value = _freqError.DefaultValue;
			_freqError.SaveRecallType = StateRecallType.Required;
			_freqError.NanAllowed = true;

			_symClkError = new DoubleParameter();
			_symClkError.Key = "ResSymClkError";
			_symClkError.FormatString = "{0:F2}";
			_symClkError.DefaultValue = -999d;
			_symClkError.Value = _symClkError.DefaultValue;
			_symClkError.SaveRecallType = StateRecallType.Required;
			_symClkError.NanAllowed = true;

			_cpe = new	DoubleParameter();
			_cpe.Key = "ResCpe";
			_cpe.FormatString = "{0:F2}";
			_cpe.DefaultValue = -999d;
			_cpe.Value = _cpe.DefaultValue;
			_cpe.SaveRecallType = StateRecallType.Required;
			_cpe.NanAllowed = true;

			_syncCorrection =  new DoubleParameter();
			_syncCorrection.Key = "ResSyncCorrection";
			_syncCorrection.FormatString = "{0:F2}";
			_syncCorrection.DefaultValue = -999d;
			_syncCorrection.Value = _syncCorrection.DefaultValue;
			_syncCorrection.SaveRecallType = StateRecallType.Required;
			_syncCorrection.NanAllowed = true;


			// I/Q offset and gain imbalance are RelativeAmplitudeParameter values with a dB
			// suffix; the other I/Q values are plain doubles with no unit.
			_iqOffset = new RelativeAmplitudeParameter();
			_iqOffset.Key = "ResIqOffset";
			_iqOffset.FormatString = "{0:F2}dB";
			_iqOffset.DefaultValue = -999d;
			_iqOffset.Value = _iqOffset.DefaultValue;
			_iqOffset.SaveRecallType = StateRecallType.Required;
			_iqOffset.NanAllowed = true;

			_iqQuadError = new DoubleParameter();
			_iqQuadError.Key = "ResIqQuadError";
			_iqQuadError.FormatString = "{0:F2}";
			_iqQuadError.DefaultValue = -999d;
			_iqQuadError.Value = _iqQuadError.DefaultValue;
			_iqQuadError.SaveRecallType = StateRecallType.Required;
			_iqQuadError.NanAllowed = true;

			_iqGainImb = new RelativeAmplitudeParameter();
			_iqGainImb.Key = "ResIqGainImb";
			_iqGainImb.FormatString = "{0:F2}dB";
			_iqGainImb.DefaultValue = -999d;
			_iqGainImb.Value = _iqGainImb.DefaultValue;
			_iqGainImb.SaveRecallType = StateRecallType.Required;
			_iqGainImb.NanAllowed = true;

			_iqTimeSkew = new DoubleParameter();
			_iqTimeSkew.Key = "ResIqTimeSkew";
			_iqTimeSkew.FormatString = "{0:F2}";
			_iqTimeSkew.DefaultValue = -999d;
			_iqTimeSkew.Value = _iqTimeSkew.DefaultValue;
			_iqTimeSkew.SaveRecallType = StateRecallType.Required;
			_iqTimeSkew.NanAllowed = true;
			
			// Formatted to three decimals with an s suffix, so 0.25 shows as 0.250 s.
			_rfEnvelopeTraceLength.Key = "ResRfEnvelopeTraceLength";
			_rfEnvelopeTraceLength.FormatString = "{0:F3} s";
			_rfEnvelopeTraceLength.DefaultValue = -999d;
            _rfEnvelopeTraceLength.Value = _rfEnvelopeTraceLength.DefaultValue;
			_rfEnvelopeTraceLength.SaveRecallType = StateRecallType.Required;
			_rfEnvelopeTraceLength.NanAllowed = true;

			// The only non-numeric result: it has no format string and no NaN setting, and it
			// defaults to an empty string.
			_resUsers = new StringParameter();
			_resUsers.Key = "ResUsers";
            _resUsers.DefaultValue = string.Empty;
			_resUsers.Value = _resUsers.DefaultValue;
			_resUsers.SaveRecallType = StateRecallType.Required;
		}
	}	// end of class ResultsStateFactory
}
