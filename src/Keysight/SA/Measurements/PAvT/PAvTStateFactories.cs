/*
 * Builds the state parameters for the PAvT measurement in three factories. The local factory
 * creates the internal preamp on/off and band parameters. The setup factory builds, in its
 * constructor, the sweep time, point count, manual and auto-calculated frequency error,
 * measurement type, an immediate frequency-error action and the IF gain switches, and attaches
 * their SCPI strings. The results factory creates the raw result lists and initial phase and
 * amplitude parameters under the keys that PAvTResultUtils reads back from the data dictionary.
 */
using System.Collections;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Dca.Hooks;

namespace Keysight.SA.Measurements.PAvT
{
	/// <summary>
	/// A <see cref="StateFactoryBase"/> for the local PAvT State and 
    /// MCS Keys in the IState.
	/// </summary>
	public class MeasLocalStateFactory : StateFactoryBase
	{
        private readonly Hashtable _platformDatatbase;

        /// <summary>
        /// The Local State Factory Constructor
        /// </summary>
        /// <param name="pdb">platform database</param>
        public MeasLocalStateFactory(Hashtable pdb)
			: base( "LocalStateFactory" )
		{
            _platformDatatbase = pdb;
        }

        /// <summary>
        /// Creates the internal preamp state and band parameters.
        /// </summary>
        protected override void InitializeFactory()
		{
			base.InitializeFactory();
			// The preamp starts off, with FormattedValue "Off" matching Value false, and is saved
			// and recalled with the measurement mode.
			BooleanParameter preAmpState = new BooleanParameter
			{
				Key = "Internal Preamp",
				DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.NotAvailableWithActiveMeasHardware),
				FormattedValue = "Off",
				SaveRecallType = SaveRecallType.MeasMode,
				DefaultValue = false,
				Value = false
			};
			Add(preAmpState);
			// The parameter is added either way; only the SCPI binding depends on the instrument
			// reporting an internal preamp, so without one the parameter exists but has no SCPI
			// command.
			if (IoUtils.InternalPreampAvailable)
			{
				SetScpiCommand(preAmpState, ScpiStrings.SensPowRfGainStat);
			}

			// The band is not saved or recalled and starts on the default preamp path.
			EnumParameter<PreampBand> preAmpBandState = new EnumParameter<PreampBand>(true)
			{
				Key = "Internal Preamp Band",
				DefaultValue = PreampBand.DefaultPreampPath,
				Value = PreampBand.DefaultPreampPath,
				SaveRecallType = SaveRecallType.None
			};
			Add(preAmpBandState);
			if (IoUtils.InternalPreampAvailable)
			{
				SetScpiCommand(preAmpBandState, ScpiStrings.SensPowRfGainBand);
			}
		}     
	}

	#region VBT Factories
	/// <summary>
	/// This <see cref="StateFactoryBase"/> creates the factories associated with the PAvT Measurement Setup
	/// </summary>
	class MeasSetupStateFactory : StateFactoryBase
	{
		private ITimeParameter _measTime;
		private IIntParameter _points;
		private IFrequencyParameter _frequencyError;
		private IFrequencyParameter _autoCalcFrequencyError;
		private IEnumParameter<PAvTMeasType> _measType;
		private ImmediateAction _doMeasFreqErrorAction;
        private IBooleanParameter _ifGain;
        private IBooleanParameter _ifGainAutoMan;

		public MeasSetupStateFactory( IDataDictionary data ) : base( "MeasSetupStateFactory" )
		{
			// The default of 2 ms lies inside the 1 µs to 2 s range, and one SCPI string serves as
			// both command and query.
			_measTime = new TimeParameter
			{
				Key = Names.MeasTime,
				DefaultValue = 0.002,
				MinValue = 1e-6,
				MaxValue = 2,
				SaveRecallType = SaveRecallType.MeasMode
			};
			_scpiExtender.SetScpiCommand(_measTime, "[:SENSe]:PAVTime:SWEep:TIME");
			_scpiExtender.SetScpiQuery(_measTime, "[:SENSe]:PAVTime:SWEep:TIME");

			// The point count ranges from 1 to 360 and defaults to 180.
			_points = new IntParameter
			{
				Key = "PAvTPoints",
				DefaultValue = 180,
				MaxValue = 360,
				MinValue = 1,
				SaveRecallType = SaveRecallType.MeasMode
			};
			_scpiExtender.SetScpiCommand(_points, "[:SENSe]:PAVTime:POINts");
			_scpiExtender.SetScpiQuery(_points, "[:SENSe]:PAVTime:POINts");

			// Frequency error spans ±100 MHz, and both the step keys and the knob move it in 1 MHz
			// increments.
			_frequencyError = new FrequencyParameter
			{
				Key = "PAvTFrequencyError",
				DefaultValue = 0,
				MinValue = -1e8,
				MaxValue = 1e8,
                StepProvider = new LinearSequenceProvider(1e6),
                RpgProvider = new LinearSequenceProvider(1e6),
				SaveRecallType = SaveRecallType.MeasMode,
			};
			_scpiExtender.SetScpiCommand(_frequencyError, "[:SENSe]:PAVTime:FERRor");
			_scpiExtender.SetScpiQuery(_frequencyError, "[:SENSe]:PAVTime:FERRor");

			// Default and limits are copied from the manual frequency error, so both share the
			// ±100 MHz range. It gets no SCPI binding and is not saved or recalled.
			_autoCalcFrequencyError = new FrequencyParameter
			{
				Key = "PAvTAutoCalcFrequencyError",
				DefaultValue = _frequencyError.DefaultValue,
				MinValue = _frequencyError.MinValue,
				MaxValue = _frequencyError.MaxValue,
				SaveRecallType = SaveRecallType.None,
			};

			// Stepping past the last measurement type wraps back to the first, and the default is
			// Normal.
			_measType = new EnumParameter<PAvTMeasType>( true )
			{
				DefaultValue = PAvTMeasType.Normal,
				DisabledErrorMessage = "",
				FormatProvider = null,
				Key = "PAvTMeasType",
				WrapAround = true,
				SaveRecallType = SaveRecallType.MeasMode,
				Value = PAvTMeasType.Normal
			};
			SetScpiCommand(_measType, "[:SENSe]:PAVTime:MTYPe");

			_doMeasFreqErrorAction = new ImmediateAction();
			// The action is registered in the data dictionary under "DoMeasFreqErrorAction" so
			// other code can look it up by that key, and the IMMediate SCPI command triggers it.
			data.Add("DoMeasFreqErrorAction", _doMeasFreqErrorAction);
			SetScpiCommand(_doMeasFreqErrorAction, "[:SENSe]:PAVTime:FERRor:IMMediate");   

            _ifGain = new BooleanParameter
            {
                Key = "IFGain",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.MeasMode
            };

            _ifGainAutoMan = new BooleanParameter
            {
                Key = "IFGainAuto",
                DefaultValue = false,
                Value = false,
                WrapAround = true,
                SaveRecallType = SaveRecallType.MeasMode
            };

            // Both IF gain switches default to off, and their SCPI commands are attached only when
            // IoUtils reports IF gain hardware.
            if (IoUtils.IFGainIsAvailable) 
            {                
                SetScpiCommand(_ifGain, "[:SENSe]:PAVTime:IF:GAIN[:STATe]");
                SetScpiCommand(_ifGainAutoMan, "[:SENSe]:PAVTime:IF:GAIN:AUTO[:STATe]");
            }   
		}
	}

    /// <summary>
    /// This <see cref="StateFactoryBase"/> creates the factories associated with the PAvT Results display
    /// </summary>
    [DesignerCategory("")]
    class ResultsStateFactory : StateFactoryBase
    {
        // these results are created here because we still need a parameter for the ABI code to use
        //      they are currently never converted into a string to be put on the display because they won't be used
        private NativeSingleListParameter _resTimeArray;
        private NativeSingleListParameter _resPhaseArray;
        private NativeSingleListParameter _resAmplitudeArray;

        // these are used for converting the results above into formatted results for the scale data and dependent control
        private DoubleParameter _initPhase;
        private AmplitudeParameter _initAmplitude;

        /// <summary>
        /// The Constructor
        /// </summary>
        public ResultsStateFactory(IDataDictionary state, string measNode)
            : base("ResultsStateFactory")
        {
            // make the actual parameters
            CreateParameters();
        }

        /// <summary>
        /// This method creates the actual results parameters themselfs 
        /// </summary>
        void CreateParameters()
        {
            // PAvTResultUtils.GetPAvTResultsList interleaves these three lists by index, using the
            // time list's length, so the phase and amplitude lists must hold at least as many
            // points. Renaming any key here breaks the SafeGet lookups there. The lists are
            // results, so none of them is saved or recalled.
            _resTimeArray = new NativeSingleListParameter
            {
                Key = "TimeResults",
                SaveRecallType = SaveRecallType.None
            };

            _resPhaseArray = new NativeSingleListParameter
            {
                Key = "PhaseResults",
                SaveRecallType = SaveRecallType.None
            };

            _resAmplitudeArray = new NativeSingleListParameter
            {
                Key = "AmplitudeResults",
                SaveRecallType = SaveRecallType.None
            };

            // PAvTResultUtils.GetInitialPhaseAndAmplitude reads this value as an IDoubleParameter
            // under "InitPhase" and narrows it to float. Its "{0:A5}" format matches the phase
            // formatter in that class.
            _initPhase = new DoubleParameter
            {
                Key = "InitPhase",
                SaveRecallType = SaveRecallType.None,
                FormatString = "{0:A5}"
            };

            // The value is held internally in dBm and formatted with a "dBm" suffix.
            // GetInitialPhaseAndAmplitude reads it as an IAmplitudeParameter and places it second
            // in its two-element list.
            _initAmplitude = new AmplitudeParameter
            {
                Key = "InitAmplitude",
                SaveRecallType = SaveRecallType.None,
                FormatString = "{0:A5}dBm",
                InternalUnit = AntennaAmplitudeUnit.Dbm
            };
        }   // end of - CreateParameters()
    }
    #endregion // end of - VBT Factories
}
