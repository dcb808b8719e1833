/*
 * Sets up every measurement-setup parameter for the CCDF measurement in the constructor, giving
 * each a key, limits, a default, a save/recall category and usually a SCPI command. The MeasMode
 * passed in decides the interval and offset limits and defaults, and which SCPI commands get
 * registered, so the set of remotely reachable settings differs by mode. The product family picks
 * the default count. Availability flags from IoUtils decide whether the IF dithering and image
 * protection commands exist. No member other than the constructor is defined, and the fields are
 * only assigned.
 */
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Utils;

namespace BriroDor.Measurements.Ccdf
{
	/// <summary>
	/// An empty designer category keeps the IDE from opening this class in a visual designer; the
	/// base constructor receives the factory's name string.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class CcdfParameterStateFactory : StateFactoryBase
	{
		#region Members
		private IRelativeAmplitudeParameter _xScalePerDiv;
		private IBooleanParameter _refTraceVisible;
		private IBooleanParameter _gaussTraceVisible;
		private IDoubleParameter _measCycles;
		private IIntParameter _targetCounts;
		private IIntParameter _currentCounts;
		private IIntParameter _acquisitionPoints;		
		private ITimeParameter _measInterval;
		private ITimeParameter _measOffset;
		private IDoubleParameter _fakeStartTime;
		private IDoubleParameter _fakeStopTime;
		private IDoubleParameter _dummyDoubleParam;
		private IIntParameter _slotNum;
		private IBooleanParameter _slotViewState;
		private ITimeParameter _slotViewDspMargin;
		private IRelativeAmplitudeParameter _dummyYScalePerDiv;
		private IBooleanParameter _ifDitheringState;
		private IBooleanParameter _imageProtectionState;

		/// <summary>
		/// Set once from the constructor argument and read only there, to choose limits, defaults
		/// and SCPI registrations.
		/// </summary>
		private MeasMode _measMode;

		#endregion

		#region Constructors
		//-------------------------------------------------------------------
		#region CcdfParameterStateFactory
		public CcdfParameterStateFactory(MeasMode measMode) : base("CcdfParameterStateFactory")
		{
			_measMode = measMode;
           
			// Only a key, a zero default and a save category are set: no limits and no SCPI
			// command.
			_acquisitionPoints = new IntParameter();
			_acquisitionPoints.Key = NameStrings.AcquisitionPoints;
			_acquisitionPoints.DefaultValue = 0;
            _acquisitionPoints.SaveRecallType = States.SaveRecallType.AllFiles;

			_xScalePerDiv = new RelativeAmplitudeParameter();
			_xScalePerDiv.Key = NameStrings.XScalePerDiv;
			_xScalePerDiv.DisplayName = "X Sclale/Div";
			_xScalePerDiv.DefaultValue = 2.0;
			_xScalePerDiv.MinValue = 0.1;
			_xScalePerDiv.MaxValue = 20.0;
            _xScalePerDiv.SaveRecallType = States.SaveRecallType.AllFiles;

            // The primary command and the alias are two command strings bound to the same
            // parameter, so either one reaches the X scale.
            SetScpiCommand(_xScalePerDiv, ":DISPlay:PSTatistic:VIEW:WINDow2:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommandAlias(_xScalePerDiv, ":DISPlay:PSTatistic:XSCale");

			// Shares the 0 to 2e9 range of the target count but, unlike it, has no SCPI command
			// and no display name.
			_currentCounts = new IntParameter();
			_currentCounts.Key = NameStrings.CurrentCounts;
			_currentCounts.FormatString = "{0:A3}";
			_currentCounts.DefaultValue = 0;
			_currentCounts.MinValue = 0;
			_currentCounts.MaxValue = 2000000000;
            _currentCounts.SaveRecallType = States.SaveRecallType.AllFiles;
            
            _targetCounts = new IntParameter();
			_targetCounts.Key = NameStrings.TargetCounts;
			_targetCounts.DisplayName = "Counts";
			_targetCounts.FormatString = "{0:A3}";
			_targetCounts.FormattedValueSuffix = "pt";

			// NFE instruments get 100000 counts and every other family gets 10000000; Value is set
			// as well as DefaultValue so the parameter starts at that count.
			var defaultCount = LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.NFE ? 100000 : 10000000;
			_targetCounts.DefaultValue = defaultCount;
			_targetCounts.Value = defaultCount;
			_targetCounts.MinValue = 1000;
			_targetCounts.MaxValue = 2000000000;
			// Step and knob increments are both 1000, the same as the minimum.
			_targetCounts.StepProvider = new LinearSequenceProvider(1000);
			_targetCounts.RpgProvider = new LinearSequenceProvider(1000);
            _targetCounts.SaveRecallType = States.SaveRecallType.AllFiles;
            
			SetScpiCommand(_targetCounts, "[:SENSe]:PSTatistic:COUNts");

			_measCycles = new DoubleParameter();
			_measCycles.Key = NameStrings.MeasCycles;
			_measCycles.DisplayName = "Meas Cycles";
			_measCycles.FormatString = "{0:A5}";
			_measCycles.AllowReentrantCalls = true;
			_measCycles.MinValue = 1.0;
			_measCycles.MaxValue = 2e9;           
			_measCycles.StepProvider = new LinearSequenceProvider(1);
			_measCycles.RpgProvider = new LinearSequenceProvider(1);
            // Saved as PhysicsOnly rather than AllFiles, and, unlike its neighbours, it gets no
            // DefaultValue here.
            _measCycles.SaveRecallType = States.SaveRecallType.PhysicsOnly;

            SetScpiCommand(_measCycles, "[:SENSe]:PSTatistic:SWEep:CYCLes");

			_measInterval = new TimeParameter();
			_measInterval.Accuracy = AccuracyFactory.Relative(5);
			_measInterval.Key = NameStrings.MeasInterval;
			_measInterval.DisplayName = "Meas Interval";
			_measInterval.FormatString = "{0:A5}s";
		    // The base range is 50 µs to 10 ms with a 1 ms default; the mode blocks below lower
		    // the minimum to 1 µs and replace the default but keep the 10 ms maximum.
		    _measInterval.DefaultValue = 0.001;
			_measInterval.MinValue = 5e-5;
			_measInterval.MaxValue = 0.01;
			_measInterval.StepProvider = new LinearSequenceProvider(1e-6);
			_measInterval.RpgProvider = new LinearSequenceProvider(1e-8);
            _measInterval.SaveRecallType = States.SaveRecallType.AllFiles;

            // In TDSCDMA the sweep-time command is bound to _slotNum instead, so the interval has
            // no primary command in that mode.
            if (_measMode != MeasMode.TDSCDMA)
                SetScpiCommand(_measInterval, "[:SENSe]:PSTatistic:SWEep:TIME");

            // This block and the next test different modes, so at most one runs; each sets Value
            // after changing DefaultValue so the current value follows the new default, and each
            // adds the MEAS:TIME alias.
            if (_measMode == MeasMode.CDMA1XEVDO)
            {
                _measInterval.MinValue = 1e-6;
                _measInterval.DefaultValue = 0.00018229;
                _measInterval.Value = _measInterval.DefaultValue;
                SetScpiCommandAlias(_measInterval, "[:SENSe]:PSTatistic:MEAS:TIME");
            }
            if (_measMode == MeasMode.TDDLTEADV || _measMode == MeasMode.NR5G)
            {
                _measInterval.MinValue = 1e-6;
                _measInterval.DefaultValue = 0.0005;
                _measInterval.Value = _measInterval.DefaultValue;
                SetScpiCommandAlias(_measInterval, "[:SENSe]:PSTatistic:MEAS:TIME");
            }


			// The offset is built in one of two forms with different keys: TDDLTEADV and NR5G get
			// a 0 default within 0 to 10 ms and always register the offset command.
			if (_measMode == MeasMode.TDDLTEADV || _measMode == MeasMode.NR5G)
			{
				_measOffset = new TimeParameter();
				_measOffset.Accuracy = AccuracyFactory.Relative(5);
				_measOffset.Key = "LTETDD_CCDF_Meas_Meas Offset";
				_measOffset.DisplayName = "Meas Offset";
				_measOffset.FormatString = "{0:A5}s";
				_measOffset.DefaultValue = 0.0;
				_measOffset.MinValue = 0.0;
				_measOffset.MaxValue = 0.01;
				_measOffset.Value = _measOffset.DefaultValue;
				_measOffset.StepProvider = new LinearSequenceProvider(1e-6);
				_measOffset.RpgProvider = new LinearSequenceProvider(1e-8);
				_measOffset.SaveRecallType = States.SaveRecallType.AllFiles;

				SetScpiCommand(_measOffset, "[:SENSe]:PSTatistic:MEAS:OFFSet");
			}
			else
			{
				// Every other mode gets this key, a default of 0.00032552 s and a range of 0 to
				// 0.00166667 s, but only CDMA1XEVDO binds the offset command; in the rest the
				// parameter exists without one.
				_measOffset = new TimeParameter();
				_measOffset.Accuracy = AccuracyFactory.Relative(5);
				_measOffset.Key = "CDMA1XEVDO_CCDF_Meas_Meas Offset";
				_measOffset.DisplayName = "Meas Offset";
				_measOffset.FormatString = "{0:A5}s";
				_measOffset.DefaultValue = 0.00032552;
				_measOffset.MinValue = 0.0;
				_measOffset.MaxValue = 0.00166667;
				_measOffset.Value = _measOffset.DefaultValue;
				_measOffset.StepProvider = new LinearSequenceProvider(1e-6);
				_measOffset.RpgProvider = new LinearSequenceProvider(1e-8);
				_measOffset.SaveRecallType = States.SaveRecallType.AllFiles;

				if (_measMode == MeasMode.CDMA1XEVDO)
				{
					SetScpiCommand(_measOffset, "[:SENSe]:PSTatistic:MEAS:OFFSet");
				}
			}
			
			// The reference trace starts hidden and the Gaussian trace starts shown; each has a
			// DISPlay command plus a SENSe alias.
			_refTraceVisible = new BooleanParameter();
			_refTraceVisible.Key = NameStrings.RefTraceVisible;
			_refTraceVisible.DefaultValue = false;
            _refTraceVisible.SaveRecallType = States.SaveRecallType.AllFiles;

            SetScpiCommand(_refTraceVisible, "DISPlay:PSTatistic:RTRace[:STATe]");
			SetScpiCommandAlias(_refTraceVisible, "[:SENSe]:PSTatistic:RTRace[:STATe]");

			_gaussTraceVisible = new BooleanParameter();
			_gaussTraceVisible.Key = NameStrings.GaussTraceVisible;
			_gaussTraceVisible.DefaultValue = true;
            _gaussTraceVisible.SaveRecallType = States.SaveRecallType.AllFiles;

            SetScpiCommand(_gaussTraceVisible, "DISPlay:PSTatistic:GAUSsian[:STATe]");
			SetScpiCommandAlias(_gaussTraceVisible, "[:SENSe]:PSTatistic:GAUSsian[:STATe]");

			// Min, max and default are all equal (0 here, 50 for the stop value below), so the
			// default is the only value within limits.
			_fakeStartTime = new DoubleParameter();
			_fakeStartTime.Key = "Start Frequency";
			_fakeStartTime.DefaultValue = 0;
			_fakeStartTime.MaxValue = 0;
			_fakeStartTime.MinValue = 0;
            _fakeStartTime.SaveRecallType = States.SaveRecallType.AutoSaveRecall;

			_fakeStopTime = new DoubleParameter();
			_fakeStopTime.Key = "Stop Frequency";
			_fakeStopTime.DefaultValue = 50.0;
			_fakeStopTime.MaxValue = 50.0;
			_fakeStopTime.MinValue = 50.0;
            _fakeStopTime.SaveRecallType = States.SaveRecallType.AutoSaveRecall;

            // Slot count runs from 1 to 9 with default 1; in TDSCDMA it takes the sweep-time
            // command that _measInterval skips there, so that one command string sets a slot count
            // in that mode and a time in the others.
            _slotNum = new IntParameter();
			_slotNum.Key = NameStrings.SlotNum;
			_slotNum.MinValue = 1;
			_slotNum.MaxValue = 9;
			_slotNum.DefaultValue = 1;
			_slotNum.Value = _slotNum.DefaultValue;
            _slotNum.SaveRecallType = States.SaveRecallType.AllFiles;
			_slotNum.FormattedValueSuffix = "slots";

			if (_measMode == MeasMode.TDSCDMA)
				SetScpiCommand(_slotNum, "[:SENSe]:PSTatistic:SWEep:TIME");

			_slotViewState = new BooleanParameter();
			_slotViewState.Key = NameStrings.SlotViewState;
			_slotViewState.DefaultValue = false;
            _slotViewState.SaveRecallType = States.SaveRecallType.AutoSaveRecall;

			// Slot view is remotely settable only in TDSCDMA, TDDLTEADV and NR5G; elsewhere it
			// exists without a command.
			if(_measMode==MeasMode.TDSCDMA || _measMode==MeasMode.TDDLTEADV || _measMode==MeasMode.NR5G)
				SetScpiCommand(_slotViewState, "[:SENSe]:PSTatistic:SLTView[:STATe]");
			

			// Only a key and a save type are set, with no default and no limits.
			_slotViewDspMargin = new TimeParameter();
			_slotViewDspMargin.Key = NameStrings.SlotViewDspMargin;
            _slotViewDspMargin.SaveRecallType = States.SaveRecallType.PhysicsOnly;

			// Pinned like the start and stop pair: default, value, minimum and maximum are all 0.
			_dummyDoubleParam = new DoubleParameter();
			_dummyDoubleParam.Key = NameStrings.Dummy;
			_dummyDoubleParam.DefaultValue = 0.0;
			_dummyDoubleParam.Value = 0.0;
			_dummyDoubleParam.MaxValue = 0.0;
			_dummyDoubleParam.MinValue = 0.0;
            _dummyDoubleParam.SaveRecallType = States.SaveRecallType.PhysicsOnly;

			// MeasMode is cast to ModePresets.MeasModes for the Spectrum test, so the match rests
			// on the two enums' underlying numbers; in any other mode this field is never assigned
			// and stays null.
			if ((ModePresets.MeasModes)_measMode == ModePresets.MeasModes.Spectrum)
			{
				_dummyYScalePerDiv = new RelativeAmplitudeParameter();
				_dummyYScalePerDiv.DefaultValue = 10.0;
				_dummyYScalePerDiv.MaxValue = 20.0;
				_dummyYScalePerDiv.MinValue = 0.1;
				_dummyYScalePerDiv.Key = "YScalePerDiv";
				_dummyYScalePerDiv.Value = _dummyYScalePerDiv.DefaultValue;
                _dummyYScalePerDiv.SaveRecallType = States.SaveRecallType.PhysicsOnly;
			}

			// Dithering and image protection both start on, and neither gets a save type here;
			// each SCPI command is registered only when its IoUtils flag is set, otherwise the
			// parameter has no remote command.
			_ifDitheringState = new BooleanParameter();
			_ifDitheringState.Key = "IF Dithering";
			_ifDitheringState.DefaultValue = true;
			_ifDitheringState.Value = true;
			if (IoUtils.IsIfDitheringAvailable)
			{
				SetScpiCommand(_ifDitheringState, "[:SENSe]:SWEep:IF:DITHer");

			}

			_imageProtectionState = new BooleanParameter();
			_imageProtectionState.Key = "Image Protection";
			_imageProtectionState.DefaultValue = true;
			_imageProtectionState.Value = true;
			if (IoUtils.IsImageProtectionAvailable)
			{
				SetScpiCommand(_imageProtectionState, "[:SENSe]:SWEep:IMAGeprot");
			}
		}
		#endregion
		
		#endregion

		
	}
}
