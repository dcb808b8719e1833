/*
 * Creates and names the data objects that hold one measurement's results. These are single scalar
 * parameters, a fixed-size array of double lists indexed by ResultFetchIndexEnum, several
 * stand-alone lists, and a second array pre-filled with NaN for invalid results. The constructor
 * first builds every object and then points most list fields at slots of the results array, so a
 * field and its slot are the same object. Only after that does it call Initialize, which gives
 * each object its lookup key, sets its save and recall type to None, and sets the starting values
 * of the pass/fail and state parameters. The two small classes at the end hold constant key
 * strings.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.TdCdp
{
	/// <summary>
	/// The empty designer category tells Visual Studio to open this class as code rather than in a
	/// designer; the two constant classes below carry the same attribute.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class ResultStateFactory : BriroDor.Application.StateFactoryBase
	{
		#region Fetch Index Enum
		/**************************************
		 * Result Fetch Index
		 **************************************/
		public enum ResultFetchIndexEnum
		{
			/// <summary>
			/// Each value is a slot index into _results and, for values 0 through 16, into
			/// _invalidResults. Reordering the members moves every slot, so the alias assignments
			/// and NaN fills in the constructor would then point at different data.
			/// </summary>
			FETCH_ID_IQ = 0,
			FETCH_ID_SCALAR_RESULTS,
			FETCH_ID_CODE_LENGTH,
			FETCH_ID_CHANNEL_ACTIVE_FLAG,
			FETCH_ID_UNNORMALIZED_CDP,
			FETCH_ID_NORMALIZED_CDP,
			FETCH_ID_UNNORMALIZED_CDE,
			FETCH_ID_NORMALIZED_CDE,
			FETCH_ID_MAG_ERROR,
			FETCH_ID_PHASE_ERROR,
			FETCH_ID_EVM,
			FETCH_ID_UNNORMALIZED_IQ_POLAR_DATA_TRACE,
			FETCH_ID_NORMALIZED_IQ_POLAR_DATA_TRACE,
			FETCH_ID_SYMBOL_POWER,
			FETCH_ID_DEMOD_BITS,
			FETCH_ID_MIDAMBLE_SHIFT,
			FETCH_ID_PHASE_SHIFT,
			/// <summary>
			/// Index 17; no named field aliases this slot, so it is reached through _results by
			/// index and keeps the empty list given to it in the constructor until something writes
			/// it.
			/// </summary>
			FETCH_ID_NUMBER,
			/// <summary>
			/// Values from here on, 18 through 22, lie beyond the 17 slots of _invalidResults, so
			/// these display and polar slots have no invalid-result counterpart.
			/// </summary>
			FETCH_ID_DISPLAY_CDP,
			FETCH_ID_DISPLAY_CDE,
			FETCH_ID_DISPLAY_SYMBOL_POWER,
			FETCH_ID_I_POLAR,
			FETCH_ID_Q_POLAR,
			/// <summary>
			/// Not a slot: its value, 23, is the count of the members above and sets _results.Size,
			/// so a member inserted before it grows the results array without any other change to
			/// the size.
			/// </summary>
			FETCH_ID_BUTT
		};

		/**************************************
		 * Scalar Result Index
		 **************************************/
		public enum ScalarResultIndexEnum
		{
			/// <summary>
			/// Values run 0 through 23, and the scalar fields below are declared in this same
			/// order, one field per member.
			/// </summary>
			SCALAR_RESULT_RMS_EVM = 0,
			SCALAR_RESULT_PEAK_EVM,
			SCALAR_RESULT_PEAK_EVM_POS,
			SCALAR_RESULT_RMS_MAG_ERROR,
			SCALAR_RESULT_PEAK_MAG_ERROR,
			SCALAR_RESULT_PEAK_MAG_ERROR_POS,
			SCALAR_RESULT_RMS_PHS_ERROR,
			SCALAR_RESULT_PEAK_PHS_ERROR,
			SCALAR_RESULT_PEAK_PHS_ERROR_POS,
			SCALAR_RESULT_CODE_PHS_ERROR,
			SCALAR_RESULT_MUMBER_OF_ACT_CHANNELS,

			SCALAR_RESULT_TOTAL_DATA_POWER,
			SCALAR_RESULT_CDP_IN_DBM,
			SCALAR_RESULT_CDP_IN_DB,
			SCALAR_RESULT_CDE_IN_DBM,
			SCALAR_RESULT_CDE_IN_DB,
			
			SCALAR_RESULT_PEAK_ACTIVE_CDE,
			SCALAR_RESULT_LENGTH_PEAK_ACTIVE_CDE,
			SCALAR_RESULT_NO_PEAK_ACTIVE_CDE,
			SCALAR_RESULT_PEAK_CDE,
			SCALAR_RESULT_LENGTH_PEAK_CDE,
			SCALAR_RESULT_NO_PEAK_CDE,
			SCALAR_RESULT_NO_USER,
			SCALAR_RESULT_MODE_DETECTION,

			/// <summary>
			/// Value 24, equal to the number of scalar members above, so it can serve as a length
			/// for a list of scalar results.
			/// </summary>
			SCALAR_RESULT_BUTT
		};
		#endregion

		//////////
		////////// ResultStateFactory
		//////////
		#region Scalar Results
		private IDoubleParameter _rmsEvm;
		private IDoubleParameter _peakEvm;
		/// <summary>
		/// Peak positions such as this one are IntParameter, while the EVM, magnitude and phase
		/// figures they locate are DoubleParameter.
		/// </summary>
		private IIntParameter _peakEvmPos;
		private IDoubleParameter _magErrorRms;
		private IDoubleParameter _magErrorPeak;
		private IIntParameter _peakMagErrorPos;
		private IDoubleParameter _phaseErrorRms;
		private IDoubleParameter _phaseErrorPeak;
		private IIntParameter _peakPhaseErrorPos;
		private IDoubleParameter _codePhaseError;
		private IIntParameter _numberOfActiveChannels;
		private IDoubleParameter _totalDataPower;
		private IDoubleParameter _cdpInDbm;
		private IDoubleParameter _cdpInDb;
		private IDoubleParameter _cdeInDbm;
		private IDoubleParameter _cdeInDb;
		private IDoubleParameter _peakActiveCde;
		private IIntParameter _lengthPeakActiveCde;
		private IIntParameter _noPeakActiveCde;
		private IDoubleParameter _peakCde;
		private IIntParameter _lengthPeakCde;
		private IIntParameter _noPeakCde;
		private IIntParameter _noUser;
		private IIntParameter _modeDetection;
		#endregion

		#region Data Objects
		/**************************************
		 *	 API Read Fetch Commands
		 **************************************/
		private SAListParameterArray<double> _results;
		/// <summary>
		/// Created on its own as a float list rather than taken from _results, so the FETCH_ID_IQ
		/// slot of _results stays a separate empty double list.
		/// </summary>
		private SAListParameter<float> _iqTraceVector;

		/// <summary>
		/// Alias of the FETCH_ID_SCALAR_RESULTS slot, assigned in the constructor; every list field
		/// from here through _symbolPowerDisplayVector is likewise an alias of one _results slot,
		/// so writing its Value changes what the array holds.
		/// </summary>
		private SAListParameter<double> _scalarResults;

		private SAListParameter<double> _codeLengthVector;

		private SAListParameter<double> _channelActiveFlagVector;

		private SAListParameter<double> _unnormalizedCDPVector;

		private SAListParameter<double> _normalizedCDPVector;

		private SAListParameter<double> _unnormalizedCdeVector;

		private SAListParameter<double> _normalizedCdeVector;

		private SAListParameter<double> _magErrorVector;

		private SAListParameter<double> _phaseErrorVector;

		private SAListParameter<double> _evmVector;

		private SAListParameter<double> _unnormalizedIqPolarVector;

		private SAListParameter<double> _normalizedIqPolarVector;

		private SAListParameter<double> _symbolPowerVector;

		private SAListParameter<double> _demodBitsVector;

		private SAListParameter<double> _midambleShiftVector;

		private SAListParameter<double> _phastShiftVector;

		private SAListParameter<double> _displayCDPVector;

		private SAListParameter<double> _displayCdeVector;

		private SAListParameter<double> _symbolPowerDisplayVector;

		/****************************
		 * Pass/Fail Result
		 ***************************/
		private IBooleanParameter _passFail;

		/****************************
		 * State 
		 ***************************/
		private IIntParameter _acturalAcqPoints;

		/// <summary>
		/// Like _acturalAcqPoints, this and the next state value start at 0 or 0.0, set in
		/// Initialize.
		/// </summary>
		private IDoubleParameter _acturalAcqTime;

		private IDoubleParameter _acturalSampleInterval;

		private IDoubleParameter _acturalIfbw;

		/// <summary>
		/// Starts false in Initialize under the key Actural Flag.
		/// </summary>
		private IBooleanParameter _activeFlag;

		/// <summary>
		/// This and the bar width list are new objects, not _results slots, so they have no fetch
		/// index.
		/// </summary>
		private SAListParameter<double> _displayCdActiveFlagVector;

		private SAListParameter<double> _displayCDPBarWidthVector;
		#endregion

		#region Other Data objects
		/***********************
		 * Other Data objects
		 ***********************/
		private SAListParameter<double> _chipPowerVsTimeVector;

		/// <summary>
		/// The five channel-list vectors are stand-alone lists, each keyed separately in Initialize
		/// and kept outside the indexed _results array.
		/// </summary>
		private SAListParameter<double> _channelListCodeLevelVector;
		private SAListParameter<double> _channelListCodeIndexVector;
		private SAListParameter<double> _channelListCdpInDbmVector;
		private SAListParameter<double> _channelListCdpInDbVector;
		private SAListParameter<double> _channelListCdeInDbVector;

		/// <summary>
		/// _iPolarVector and _qPolarVector alias the last two _results slots, 21 and 22, while the
		/// two full-polar vectors below are stand-alone lists.
		/// </summary>
		private SAListParameter<double> _iPolarVector;

		private SAListParameter<double> _qPolarVector;

		private SAListParameter<double> _iFullPolarVector;
		private SAListParameter<double> _qFullPolarVector;
		private SAListParameter<double> _phaseShiftForChannel;

		/**************************************
		 *	 API Read Fetch invalid Commands
		 **************************************/
		private SAListParameterArray<double> _invalidResults;

		#endregion

		/// <summary>
		/// Builds every result object in a fixed order. The scalar parameters come first, then the
		/// indexed _results array and its aliases, then the state and stand-alone lists, and then
		/// the NaN-filled _invalidResults. It ends by calling Initialize to key them all. The base
		/// class receives the name ResultStateFactory.
		/// </summary>
		public ResultStateFactory(System.Collections.Hashtable platform)
		: base("ResultStateFactory")
		{
			/****************************************
			 * Define Data Object with default value
			 ****************************************/
			_rmsEvm		= new DoubleParameter();
			_peakEvm	= new DoubleParameter();
			_peakEvmPos = new IntParameter();
			_magErrorRms	= new DoubleParameter();
			_magErrorPeak	= new DoubleParameter();
			_peakMagErrorPos = new IntParameter();
			_phaseErrorRms	= new DoubleParameter();
			_phaseErrorPeak = new DoubleParameter();
			_peakPhaseErrorPos = new IntParameter();
			_codePhaseError = new DoubleParameter();
			_numberOfActiveChannels = new IntParameter();
			_totalDataPower = new DoubleParameter();
			_cdpInDbm = new DoubleParameter();
			_cdpInDb = new DoubleParameter();
			_cdeInDbm = new DoubleParameter();
			_cdeInDb = new DoubleParameter();
			_peakActiveCde = new DoubleParameter();
			_lengthPeakActiveCde = new IntParameter();
			_noPeakActiveCde = new IntParameter();
			_peakCde = new DoubleParameter();
			_lengthPeakCde = new IntParameter();
			_noPeakCde = new IntParameter();
			_noUser = new IntParameter();
			_modeDetection = new IntParameter();

			// Array of double lists addressed by ResultFetchIndexEnum; its key marks it as the
			// store for MEAS/READ/FETC results.
			_results = new SAListParameterArray<double>();
			_results.Key = "MEAS/READ/FETC Results";
			// Size becomes 23 from FETCH_ID_BUTT. It has to be set before the loop below, which
			// walks slots 0 through Size minus 1.
			_results.Size = (int)ResultFetchIndexEnum.FETCH_ID_BUTT;
			// None is the save and recall setting applied to the objects throughout this file.
			_results.SaveRecallType = SaveRecallType.None;
			// Create new list for every element in vector
			for (int i = 0; i < _results.Size; i++ )
			{
				// Every slot, including the ones no field aliases such as FETCH_ID_IQ and
				// FETCH_ID_NUMBER, holds a list of length 0 until written.
				_results[i].Value = new SAListValue<double>(new double[0]);
			}

			// Its empty float list starts this trace at length 0, like the _results slots.
			_iqTraceVector = new SAListParameter<float>();
			_iqTraceVector.Value = new SAListValue<float>(new float[0]);

			// The as cast returns the slot object itself, so each alias and its slot are one
			// object. If a slot were not an SAListParameter<double>, the field would be null, and
			// Initialize would throw when it casts the field to set its key.
			_scalarResults = _results[(int)ResultFetchIndexEnum.FETCH_ID_SCALAR_RESULTS] as SAListParameter<double>;
			_codeLengthVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_CODE_LENGTH] as SAListParameter<double>;
			_channelActiveFlagVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_CHANNEL_ACTIVE_FLAG] as SAListParameter<double>;
			_unnormalizedCDPVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_UNNORMALIZED_CDP] as SAListParameter<double>;
			_normalizedCDPVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_NORMALIZED_CDP] as SAListParameter<double>;
			_unnormalizedCdeVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_UNNORMALIZED_CDE] as SAListParameter<double>;
			_normalizedCdeVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_NORMALIZED_CDE] as SAListParameter<double>;
			_magErrorVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_MAG_ERROR] as SAListParameter<double>;
			_phaseErrorVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_PHASE_ERROR] as SAListParameter<double>;
			_evmVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_EVM] as SAListParameter<double>;
			_unnormalizedIqPolarVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_UNNORMALIZED_IQ_POLAR_DATA_TRACE] as SAListParameter<double>;
			_normalizedIqPolarVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_NORMALIZED_IQ_POLAR_DATA_TRACE] as SAListParameter<double>;
			_symbolPowerVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_SYMBOL_POWER] as SAListParameter<double>;
			_demodBitsVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_DEMOD_BITS] as SAListParameter<double>;
			_midambleShiftVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_MIDAMBLE_SHIFT] as SAListParameter<double>;
			_phastShiftVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_PHASE_SHIFT] as SAListParameter<double>;
			_displayCDPVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_DISPLAY_CDP] as SAListParameter<double>;
			_displayCdeVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_DISPLAY_CDE] as SAListParameter<double>;
			_symbolPowerDisplayVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_DISPLAY_SYMBOL_POWER] as SAListParameter<double>;
			_iPolarVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_I_POLAR] as SAListParameter<double>;
			_qPolarVector = _results[(int)ResultFetchIndexEnum.FETCH_ID_Q_POLAR] as SAListParameter<double>;

			// The pass/fail and state parameters are created here; Initialize then gives them
			// their keys and starting values of false, 0 or 0.0.
			_passFail = new BooleanParameter();
			_acturalAcqPoints = new IntParameter();
			_acturalAcqTime = new DoubleParameter();
			_acturalSampleInterval = new DoubleParameter();
			_acturalIfbw = new DoubleParameter();
			_activeFlag = new BooleanParameter();

			// The lists from here through _phaseShiftForChannel are new objects, not slots of
			// _results, so none of them can be reached through a fetch index.
			_displayCdActiveFlagVector = new SAListParameter<double>();

			_displayCDPBarWidthVector = new SAListParameter<double>();

			_chipPowerVsTimeVector = new SAListParameter<double>();

			_channelListCodeLevelVector = new SAListParameter<double>();
			_channelListCodeIndexVector = new SAListParameter<double>();
			_channelListCdpInDbmVector = new SAListParameter<double>();
			_channelListCdpInDbVector = new SAListParameter<double>();
			_channelListCdeInDbVector = new SAListParameter<double>();
			_iFullPolarVector = new SAListParameter<double>();
			_qFullPolarVector = new SAListParameter<double>();
			_phaseShiftForChannel = new SAListParameter<double>();

			//
			// Invalid results
			//
			SAListValue<double> invalidVector = new SAListValue<double>(new double[] { double.NaN });
			// Sixteen NaN entries, used for slots 2 through 7; the one-entry invalidVector above
			// fills the other slots.
			SAListValue<double> invalidFlagVector = new SAListValue<double>(new double[] { double.NaN, double.NaN, double.NaN, 
			 double.NaN, double.NaN, 
                                 double.NaN, double.NaN, double.NaN, 
                                 double.NaN, double.NaN, double.NaN, 
                                 double.NaN, double.NaN, double.NaN, 
                                 double.NaN, double.NaN});

			// A second array keyed separately from _results, whose slots use the same
			// ResultFetchIndexEnum positions but hold fixed NaN lists.
			_invalidResults = new SAListParameterArray<double>();
			_invalidResults.Key = "MEAS/READ/FETC Invalid Results";
			// Size 17 covers indices 0 (FETCH_ID_IQ) through 16 (FETCH_ID_PHASE_SHIFT), which are
			// exactly the slots filled below; indices 17 to 22 fall outside this array.
			_invalidResults.Size = 17;
			_invalidResults.SaveRecallType = SaveRecallType.None;
			// Slots 0, 1 and 8 through 16 get the single-NaN list, so each of them reads back as
			// one entry of NaN.
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_IQ].Value = invalidVector;
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_SCALAR_RESULTS].Value = invalidVector;
			// Code length, active flag and the four CDP and CDE slots, indices 2 through 7, get
			// the sixteen-entry NaN list instead of the single entry.
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_CODE_LENGTH].Value = invalidFlagVector;
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_CHANNEL_ACTIVE_FLAG].Value = invalidFlagVector;
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_UNNORMALIZED_CDP].Value = invalidFlagVector;
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_NORMALIZED_CDP].Value = invalidFlagVector;
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_UNNORMALIZED_CDE].Value = invalidFlagVector;
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_NORMALIZED_CDE].Value = invalidFlagVector;
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_MAG_ERROR].Value = invalidVector;
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_PHASE_ERROR].Value = invalidVector;
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_EVM].Value = invalidVector;
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_UNNORMALIZED_IQ_POLAR_DATA_TRACE].Value = invalidVector;
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_NORMALIZED_IQ_POLAR_DATA_TRACE].Value = invalidVector;
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_SYMBOL_POWER].Value = invalidVector;
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_DEMOD_BITS].Value = invalidVector;
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_MIDAMBLE_SHIFT].Value = invalidVector;
			_invalidResults[(int)ResultFetchIndexEnum.FETCH_ID_PHASE_SHIFT].Value = invalidVector;

			// This call comes last because Initialize casts and keys the aliased list fields,
			// which are null until the alias assignments above have run.
			Initialize();
		}

		/// <summary>
		/// Gives each object its string key and sets its save and recall type to None. Scalars are
		/// cast to ISetting and lists to DataObject to reach those members. The pass/fail and state
		/// parameters also get their starting values of false, 0 or 0.0 here. It depends on the
		/// constructor having created and aliased every field first, or a cast would meet null.
		/// </summary>
		private void Initialize()
		{
			((ISetting)_rmsEvm).Key = "RMS EVM";
			((ISetting)_rmsEvm).SaveRecallType = SaveRecallType.None;

			((ISetting)_peakEvm).Key = "Peak EVM";
			((ISetting)_peakEvm).SaveRecallType = SaveRecallType.None;

			((ISetting)_peakEvmPos).Key = "Peak EVM Pos";
			((ISetting)_peakEvmPos).SaveRecallType = SaveRecallType.None;

			((ISetting)_magErrorRms).Key = "Mag Error Rms";
			((ISetting)_magErrorRms).SaveRecallType = SaveRecallType.None;

			((ISetting)_magErrorPeak).Key = "Mag Error Peak";
			((ISetting)_magErrorPeak).SaveRecallType = SaveRecallType.None;

			((ISetting)_peakMagErrorPos).Key = "Mag Error Peak Pos";
			((ISetting)_peakMagErrorPos).SaveRecallType = SaveRecallType.None;

			((ISetting)_phaseErrorRms).Key = "Phase Error Rms";
			((ISetting)_phaseErrorRms).SaveRecallType = SaveRecallType.None;

			((ISetting)_phaseErrorPeak).Key = "Phase Error Peak";
			((ISetting)_phaseErrorPeak).SaveRecallType = SaveRecallType.None;

			((ISetting)_peakPhaseErrorPos).Key = "Phase Error Peak Pos";
			((ISetting)_peakPhaseErrorPos).SaveRecallType = SaveRecallType.None;

			((ISetting)_codePhaseError).Key = "Code Phase Error";
			((ISetting)_codePhaseError).SaveRecallType = SaveRecallType.None;

			((ISetting)_numberOfActiveChannels).Key = "Number Of Active Channels";
			((ISetting)_numberOfActiveChannels).SaveRecallType = SaveRecallType.None;

			((ISetting)_totalDataPower).Key = "Total Data Power";
			((ISetting)_totalDataPower).SaveRecallType = SaveRecallType.None;

			((ISetting)_cdpInDbm).Key = "Cdp In Dbm";
			((ISetting)_cdpInDbm).SaveRecallType = SaveRecallType.None;

			((ISetting)_cdpInDb).Key = "Cdp In Db";
			((ISetting)_cdpInDb).SaveRecallType = SaveRecallType.None;

			((ISetting)_cdeInDbm).Key = "Cde In Dbm";
			((ISetting)_cdeInDbm).SaveRecallType = SaveRecallType.None;

			((ISetting)_cdeInDb).Key = "Cde In Db";
			((ISetting)_cdeInDb).SaveRecallType = SaveRecallType.None;

			((ISetting)_peakActiveCde).Key = "Peak Active Cde";
			((ISetting)_peakActiveCde).SaveRecallType = SaveRecallType.None;

			((ISetting)_lengthPeakActiveCde).Key = "Peak Active Cde Pos Code Length";
			((ISetting)_lengthPeakActiveCde).SaveRecallType = SaveRecallType.None;

			((ISetting)_noPeakActiveCde).Key = "Peak Active Cde Pos Code Index";
			((ISetting)_noPeakActiveCde).SaveRecallType = SaveRecallType.None;

			((ISetting)_peakCde).Key = "Peak Cde";
			((ISetting)_peakCde).SaveRecallType = SaveRecallType.None;

			((ISetting)_lengthPeakCde).Key = "Peak Cde Pos Code Length";
			((ISetting)_lengthPeakCde).SaveRecallType = SaveRecallType.None;

			((ISetting)_noPeakCde).Key = "Peak Cde Pos Code Index";
			((ISetting)_noPeakCde).SaveRecallType = SaveRecallType.None;

			((ISetting)_noUser).Key = "No User";
			((ISetting)_noUser).SaveRecallType = SaveRecallType.None;

			((ISetting)_modeDetection).Key = "Mode Detection";
			((ISetting)_modeDetection).SaveRecallType = SaveRecallType.None;

			((DataObject)_iqTraceVector).Key = "IQ Trace Vector";
			((DataObject)_iqTraceVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_scalarResults).Key = "Scalar Results";
			((DataObject)_scalarResults).SaveRecallType = SaveRecallType.None;
			((DataObject)_codeLengthVector).Key = "Code Length Vector";
			((DataObject)_codeLengthVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_channelActiveFlagVector).Key = "Channel Active Flag Vector";
			((DataObject)_channelActiveFlagVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_unnormalizedCDPVector).Key = "Unnormalized CDP Vector";
			((DataObject)_unnormalizedCDPVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_normalizedCDPVector).Key = "Normalized CDP Vector";
			((DataObject)_normalizedCDPVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_unnormalizedCdeVector).Key = "Unnormalized CDE Vector";
			((DataObject)_unnormalizedCdeVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_normalizedCdeVector).Key = "Normalized CDE Vector";
			((DataObject)_normalizedCdeVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_magErrorVector).Key = "Mag Error Vector";
			((DataObject)_magErrorVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_phaseErrorVector).Key = "Phase Error Vector";
			((DataObject)_phaseErrorVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_evmVector).Key = "EVM Vector";
			((DataObject)_evmVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_unnormalizedIqPolarVector).Key = "Unnormalized IQ Polar Vector";
			((DataObject)_unnormalizedIqPolarVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_normalizedIqPolarVector).Key = "Normalized IQ Polar Vector";
			((DataObject)_normalizedIqPolarVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_symbolPowerVector).Key = "Symbol Power Vector";
			((DataObject)_symbolPowerVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_demodBitsVector).Key = "Demod Bits Vector";
			((DataObject)_demodBitsVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_midambleShiftVector).Key = "Midamble Shift Vector";
			((DataObject)_midambleShiftVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_phastShiftVector).Key = "Phase Shift Vector";
			((DataObject)_phastShiftVector).SaveRecallType = SaveRecallType.None;

			((ISetting)_passFail).Key = "Pass/Fail Result";
			((ISetting)_passFail).SaveRecallType = SaveRecallType.None;
			((IParameter<bool>)_passFail).Value = false;

			((ISetting)_acturalAcqPoints).Key = "Actural Acq Points";
			((ISetting)_acturalAcqPoints).SaveRecallType = SaveRecallType.None;
			((IParameter<int>)_acturalAcqPoints).Value = 0;

			((ISetting)_acturalAcqTime).Key = "Actural Acq Time";
			((ISetting)_acturalAcqTime).SaveRecallType = SaveRecallType.None;
			((IParameter<double>)_acturalAcqTime).Value = 0.0;

			((ISetting)_acturalSampleInterval).Key = "Actural Sample Interval";
			((ISetting)_acturalSampleInterval).SaveRecallType = SaveRecallType.None;
			((IParameter<double>)_acturalSampleInterval).Value = 0.0;

			((ISetting)_acturalIfbw).Key = "Actural IFBW";
			((ISetting)_acturalIfbw).SaveRecallType = SaveRecallType.None;
			((IParameter<double>)_acturalIfbw).Value = 0.0;

			((ISetting)_activeFlag).Key = "Actural Flag";
			((ISetting)_acturalIfbw).SaveRecallType = SaveRecallType.None;
			((IParameter<bool>)_activeFlag).Value = false;

			((DataObject)_symbolPowerDisplayVector).Key = "Symbol Power Display Vector";
			((DataObject)_symbolPowerDisplayVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_displayCDPVector).Key = "Display CDP Vector";
			((DataObject)_displayCDPVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_displayCdeVector).Key = "Display CDE Vector";
			((DataObject)_displayCdeVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_displayCdActiveFlagVector).Key = "Display CD Active Flag Vector";
			((DataObject)_displayCdActiveFlagVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_displayCDPBarWidthVector).Key = "Display CDP Bar Width Vector";
			((DataObject)_displayCDPBarWidthVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_chipPowerVsTimeVector).Key = "Chip Power Vs Time";
			((DataObject)_chipPowerVsTimeVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_channelListCodeLevelVector).Key = "Channel List Code Level Vector";
			((DataObject)_channelListCodeLevelVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_channelListCodeIndexVector).Key = "Channel List Code Index Vector";
			((DataObject)_channelListCodeIndexVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_channelListCdpInDbmVector).Key = "Channel List Cdp In Dbm Vector";
			((DataObject)_channelListCdpInDbmVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_channelListCdpInDbVector).Key = "Channel List Cdp In Db Vector";
			((DataObject)_channelListCdpInDbVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_channelListCdeInDbVector).Key = "Channel List Cde In Db Vector";
			((DataObject)_channelListCdeInDbVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_iPolarVector).Key = "I Polar Trace";
			((DataObject)_iPolarVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_qPolarVector).Key = "Q Polar Trace";
			((DataObject)_qPolarVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_iFullPolarVector).Key = "I Full Polar Vector";
			((DataObject)_iFullPolarVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_qFullPolarVector).Key = "Q Polar Vector";
			((DataObject)_qFullPolarVector).SaveRecallType = SaveRecallType.None;

			((DataObject)_phaseShiftForChannel).Key = "PhaseShiftForChannel";
			((DataObject)_phaseShiftForChannel).SaveRecallType = SaveRecallType.None;
		}
	}

	/// <summary>
	/// Holds compile-time string constants. Const values are copied into each assembly that uses
	/// them at build time, so changing one needs those users rebuilt.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class NameStringCdpTdscdma
	{
		#region Reslut length object. Subframes
		/// <summary>
		/// The value is Result Length, not the field name, so a lookup has to use this constant or
		/// that exact text.
		/// </summary>
		public const string ResultInterval = "Result Length";
		public const string AnalysisSubframe = "Analysis Subframe";
		#endregion

		#region Input Config object
		public const string InfoBw = "InfoBw";
		#endregion

		#region General Setup object
		/// <summary>
		/// Each value is a fixed lookup string, and spelling, case and spacing must match exactly
		/// wherever the same text is used.
		/// </summary>
		public const string CdpSpreadCodeLength = "Cdp Spread Code Len";
		public const string CdpCodeChannel = "Cdp Code Channel";
		public const string AdcDitherState = "TD Cdp AdcDitherState";
		#endregion
	}

	/// <summary>
	/// A single display constant, a const like those above, so its text is built into each user at
	/// compile time.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class NameStringCdpTdscdmaDisplay
	{
		#region Traces and General objects
		/// <summary>
		/// The text is the lower-case word subframes, separate from the Analysis Subframe key in
		/// the class above.
		/// </summary>
		public const string SubframeUnit = "subframes";
		#endregion
	}
}
