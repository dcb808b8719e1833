/*
 * Builds the noise figure measurement's parameters. A StateFactoryManager over the shared
 * DataDictionary and ScpiExtender receives each state factory in turn, and after each Add the
 * parameters are read from the dictionary into member fields. Some factories take values read
 * earlier: the DUT setup factory takes the 2FP license flag, and the new-uncertainty flag picks
 * which uncertainty calculator factory is added. The method also binds immediate-action SCPI
 * commands to callbacks, sets per-marker formatting and step providers, and wires the limit-line
 * shims. It then initializes the SNS, ENR and external LO helpers and disposes the manager.
 */
using System;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.Types;

namespace BriroDor.Measurements.NoiseFigure
{
	public partial class NoiseFigureMeasurement : MeasurementBase, INoiseFigureActions, IOptimizePresel
	{
		/// <summary>
		/// Runs the whole setup in one pass; each SafeGet below sits after the factory Add that
		/// precedes it, so moving a lookup above its factory changes what the dictionary holds at
		/// that moment.
		/// </summary>
		private void InitializeDataObjects()
		{
      // Averaging defaults (off, Repeat) are set before any factory is added.
      AverageState.DefaultValue = false;
      AverageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
			#region Factory for Noise Figure
			// The manager holds the dictionary and the SCPI extender for every Add below and is
			// disposed only at the end of this method.
			StateFactoryManager states = new StateFactoryManager(DataDictionary, ScpiExtender);

			states.Add(new NoiseFigureParameterStateFactory(DataDictionary), true);

			// These general flags are read right after the parameter state factory is added;
			// m_2FPLicensed and m_EnableNewUncertCalc are used again further down.
			m_MeasValid = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeasValid);
			m_StripChartViewEnabled = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.StripChartViewEnabled);
			m_2FPLicensed = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.NF2FPLicense);
			m_EnableNewUncertCalc = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.EnableNewUncertCalc);

      // The flag is only ever set to true here, never cleared, so if neither named feature is
      // licensed it keeps whatever value it already had.
      if (LicenseUtil.IsAnyFeatureLicensed(new string[] { "NoiseFloorExtension", "PhaseNoiseCompensation" }))
      {
        m_IsNFELicensed = true;
      }

      // The dictionary receives the flag's value as it is now; because it is a bool, later changes
      // to m_IsNFELicensed do not reach this entry.
      DataDictionary.Add(NameStrings.NFEValid, m_IsNFELicensed);

			// The DUT setup factory is built from m_2FPLicensed.Value, so the lookup at the top of
			// the method must run before this line.
			states.Add(new NoiseFigureDUTSetupParamStateFactory(m_2FPLicensed.Value), true);

			// DUT type, system downconversion and LO mode parameters, looked up by literal names
			// and by shared name constants.
			m_DUT = DataDictionary.SafeGet<IEnumParameter>("DUT");
			m_SystDownConv = DataDictionary.SafeGet<IBooleanParameter>("SysDownConv");
			m_DUTLOFreqMode = DataDictionary.SafeGet<IEnumParameter>("LOFreqMode");
			m_SysLOFreqMode = DataDictionary.SafeGet<IEnumParameter>(BriroDor.Names.NFSysLOFreqMode);
			m_FrequencyContext = DataDictionary.SafeGet<IEnumParameter>("Context");

			// The frequency span factory is added before the frequency mode and the RF, LO, IF and
			// user frequency lists are fetched.
			states.Add(new NoiseFigureFreqSpanParamStateFactory(DataDictionary), true);

			m_FrequencyMode			= DataDictionary.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
      m_UserFrequencyList = DataDictionary.SafeGet<IListParameter>(NameStrings.UserFrequencyList);
			m_RFFrequencyList		= DataDictionary.SafeGet<IListParameter>(NameStrings.RFFrequencyList);
			m_LOFrequencyList		= DataDictionary.SafeGet<IListParameter>(NameStrings.LOFrequencyList);
			m_IFFrequencyList		= DataDictionary.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
			m_RFUserFreqList    = DataDictionary.SafeGet<IListParameter>(NameStrings.RFUserFreqList);
			m_IFUserFreqList    = DataDictionary.SafeGet<IListParameter>(NameStrings.IFUserFreqList);
			m_LOUserFreqList    = DataDictionary.SafeGet<IListParameter>(NameStrings.LOUserFreqList);

			// Fixed RF frequency used by the DUT/frequency setup.
			m_RFFixedFrequency = DataDictionary.SafeGet<IFrequencyParameter>("RFFixedFreq");

			// Trace and detector factory, followed by the selected trace and the data type of each
			// of the two traces.
			states.Add(new NoiseFigureTraceDetectorParamStateFactory(DataDictionary), true);

			m_SelectedTrace = DataDictionary.SafeGet<IEnumParameter>(NameStrings.SelectedTrace);
			m_Trace1DataType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace1DataType);
			m_Trace2DataType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);

			// Binding the callback and registering it as an immediate action means that sending
			// this command runs DoScpiAllTracesOn.
			m_AllTracesOn.CallbackDelegate = new Action(DoScpiAllTracesOn);
			ScpiExtender.SetImmediateActionCommand(m_AllTracesOn, "TRACe[:NFIGure]:WRITe:ALL");

			// Amplitude/Y-scale and front-end gain factories come before the preamp, auto-scaling
			// and attenuation lookups that follow.
			states.Add(new NoiseFigureAmptdYScaleParamStateFactory(DataDictionary), true);
			states.Add(new FeGainStateFactory(DataDictionary), true);

			m_InternalPreampOnOff = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");

			m_AutoScaling1 = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScaling1);
			m_AutoScaling2 = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScaling2);
			m_AutoScalingMeterView = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScalingMeterView);

			m_MechAtten = DataDictionary.SafeGet<IDoubleParameter>("Mechanical Atten");

			// The result factory is sized by TRACE_NUM; the result trace array, strip chart trace
			// and meter view data type are fetched after it.
			states.Add(new NoiseFigureResultStateFactory(TRACE_NUM), true);
			m_TraceArray = DataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
			m_StripChartTrace = DataDictionary.SafeGet<SAListParameter<double>>(NameStrings.NfigMeterTrace);
			m_MeterViewTraceDataType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.MeterViewTraceDataType);

			m_MeasFrequencyList = DataDictionary.SafeGet<IListParameter>(NameStrings.MeasFreqList);
			m_DisplayFrequencyList = DataDictionary.SafeGet<IListParameter>(NameStrings.DisplayFreqList);

			// Frequency limits are resolved once the frequency and result parameters have been
			// added, and before the measurement setup factory is added.
			FrequencyResolveUtil.ResolveFrequencyLimits(DataDictionary);

			states.Add(new NoiseFigureMeasSetupParamStateFactory(DataDictionary), true);

			// Sweep averaging state, number and running count.
			m_SweepAverageState = DataDictionary.SafeGet<IBooleanParameter>("Sweep Average State");
			m_SweepAverageNumber = DataDictionary.SafeGet<IIntParameter>("Sweep Average Number");
			m_SweepAverageCounter = DataDictionary.SafeGet<IIntParameter>("Sweep Average Count");

			// Pending flags for calibration, preselector optimisation and user-cal deletion.
			m_CalibrationPending		 = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.CalibrationPending);
			m_OptimisePreselectorPending = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.OptimisePreselectorPending);
			m_DeleteUserCalPending		 = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.DeleteUserCalPending);

			m_ENRMode = DataDictionary.SafeGet<IEnumParameter>(NameStrings.ENRMode);

			m_ApplyCal = DataDictionary.SafeGet<IOnOffParameter>("ApplyCal");
			m_CalType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.CalibrationType);
			// The Internal member of the calibration type is enabled only when IsInternalCalValid
			// returns true; this is evaluated once, during initialization.
			m_CalType.Members[CalType.Internal].Enabled = NoiseFigureFunctions.IsInternalCalValid(DataDictionary);
			m_CalStatus = DataDictionary.SafeGet<IEnumParameter>(NameStrings.CalibrationStatus);
			m_MinAtten = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.MinUserCalAttenuation);

			m_NoiseSourceState = DataDictionary.SafeGet<IEnumParameter>(NameStrings.NoiseSourceState);

			states.Add(new NoiseFigureCalCollectionStateFactory(), true);

			// SNS attachment and cold-temperature parameters, which the SNS and ENR helpers
			// initialized at the end work alongside.
			m_SNSChanged = DataDictionary.SafeGet<IBooleanParameter>("IsSNSChanged");
			m_ThreadSNSAttached = DataDictionary.SafeGet<IBooleanParameter>("Thread SNS Attached");
			m_TColdMode = DataDictionary.SafeGet<IEnumParameter>(NameStrings.TColdMode);
			m_TCold = DataDictionary.SafeGet<ITemperatureParameter>(NameStrings.TCold);
			m_UserTColdFromSNSParam = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.UserTColdFromSNS);
			m_UserTColdFromSNS.CallbackDelegate = new Action(DoUserTColdFromSNS);
			// The same action object is bound to three forms of the command, with and without the
			// optional SENSe and NFIGure nodes; the collision warning is then suppressed for that
			// object.
			ScpiExtender.SetImmediateActionCommand(m_UserTColdFromSNS, "[:SENSe][:NFIGure]:CORRection:TCOLd:USER:SET");
			ScpiExtender.SetImmediateActionCommand(m_UserTColdFromSNS, "[:SENSe]:CORRection:TCOLd:USER:SET");
			ScpiExtender.SetImmediateActionCommand(m_UserTColdFromSNS, ":CORRection:TCOLd:USER:SET");
			ScpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_UserTColdFromSNS);

			// The callback is a delegate to a method on m_ENR, so m_ENR must already be assigned
			// here even though m_ENR.InitializeObjects runs only near the end of this method.
			m_FillMeasTableFromSNS.CallbackDelegate = new Action(m_ENR.FillMeasTableFromSNS);
			ScpiExtender.SetImmediateActionCommand(m_FillMeasTableFromSNS, "[:SENSe][:NFIGure]:CORRection:ENR[:MEASurement]:TABLe:SNS");
      ScpiExtender.SetImmediateActionCommand(m_FillMeasTableFromSNS, "[:SENSe]:CORRection:ENR[:MEASurement]:TABLe:SNS");
      ScpiExtender.SetImmediateActionCommand(m_FillMeasTableFromSNS, ":CORRection:ENR[:MEASurement]:TABLe:SNS");
			ScpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_FillMeasTableFromSNS);

			// Same three-form registration as above, this time for filling the calibration ENR
			// table from the SNS.
			m_FillCalTableFromSNS.CallbackDelegate = new Action(m_ENR.FillCalTableFromSNS);
			ScpiExtender.SetImmediateActionCommand(m_FillCalTableFromSNS, "[:SENSe][:NFIGure]:CORRection:ENR:CALibration:TABLe:SNS");
      ScpiExtender.SetImmediateActionCommand(m_FillCalTableFromSNS, "[:SENSe]:CORRection:ENR:CALibration:TABLe:SNS");
      ScpiExtender.SetImmediateActionCommand(m_FillCalTableFromSNS, ":CORRection:ENR:CALibration:TABLe:SNS");
			ScpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_FillCalTableFromSNS);
	
			// Sending this command runs DoScpiDelUserCal.
			m_DeleteUserCal.CallbackDelegate = new Action(DoScpiDelUserCal);
			ScpiExtender.SetImmediateActionCommand(m_DeleteUserCal, "[:SENSe][:NFIGure]:CALibration:DELete");

			// One marker data handler is shared by the common marker factory and the noise figure
			// marker factory, so both see the same marker data.
			m_MarkerDataHandler = new NoiseFigureMarkerDataHandler(MARKER_NUM, DataDictionary);
			states.Add(new CommonMarkerStateFactory("NFIGure", true, MARKER_NUM, typeof(ExtendedDoubleParameterArray),
				typeof(ExtendedFrequencyParameterArray), NoiseFigureEnums.MarkerTraceEnum.Trace1, m_MarkerDataHandler), true);
			states.Add(new NoiseFigureMarkerStateFactory(m_MarkerDataHandler, DataDictionary), true);

			// For each marker, the X value is formatted in Hz with noise-figure step and RPG
			// providers at 36 ticks per revolution. The X position is limited to 0..MAX_POINTS
			// with a default of 0 and steps of 1. The Y value is shown with two decimals.
			for (int i = 0; i < MARKER_NUM; i++)
			{
				((IDataObject)DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i]).FormatString = "{0:A13}Hz";
				((INumericParameter)DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i]).StepProvider = new NoiseFigureMarkerStepProvider(DataDictionary);
				((INumericParameter)DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i]).RpgProvider = new NoiseFigureMarkerPRGProvider(DataDictionary);
				((INumericParameter)DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i]).RpgTicksPerRevolution = 36;

				((INumericParameter<double>)DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXPosition")[i]).MaxValue = MAX_POINTS;
				((INumericParameter<double>)DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXPosition")[i]).MinValue = 0;
				((IParameter<double>)DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXPosition")[i]).DefaultValue = 0;
				((INumericParameter)DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXPosition")[i]).StepProvider = new LinearSequenceProvider(1.0);
				((INumericParameter)DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXPosition")[i]).RpgProvider = new LinearSequenceProvider(1.0);

				((IFormatAdapter<SANumericUIAdapter>)DataDictionary.SafeGet<IDoubleParameterArray>("MarkerYValue")[i]).FormattingUIAdapter.Format = "F2";
			}

			IBooleanParameterArray markerCombParams = DataDictionary.SafeGet<IBooleanParameterArray>("MarkerState");
			// The marker count goes into the angle brackets; for example, MARKER_NUM of 12 gives
			// "CALCulate[:NFIGure]:MARKer<12>".
			ScpiExtender.SetArrayScpiCommand(markerCombParams, "CALCulate[:NFIGure]:MARKer<" + MARKER_NUM + ">", false);

			m_ContinuousPkSearch = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.ContinuousPkSearch);
			// Continuous peak search is also reachable through this per-marker SCPI alias.
			ScpiExtender.SetScpiAlias((IParameter)m_ContinuousPkSearch, ":CALCulate[:NFIGure]:MARKer<>:SEARch:CONTinuous[:STATe]", true, true);

			// The limit factory must exist before the shims below connect to its parameters.
			states.Add(new NoiseFigureLimitStateFactory(DataDictionary), true);

			// wire up the event handler shim for complicated limit line logic
			NoiseFigureLimitEventShim evShim = new NoiseFigureLimitEventShim(DataDictionary);
			// The event shim is kept only as a local; after ConnectEvents no field refers to it.
			evShim.ConnectEvents();
			//The limit functionality registered as scpi commands
			m_LimitScpiShim = new NoiseFigureLimitScpiShim(DataDictionary);
			// The SCPI shim registers limit commands on the extender and is also stored in a field
			// and in the dictionary under "LimitFunctionality".
			m_LimitScpiShim.ConnectScpi(ScpiExtender);
			DataDictionary.Add("LimitFunctionality", m_LimitScpiShim);


			states.Add(new NoiseFigureExtLOSetupStateFactory(DataDictionary), true);
			states.Add(new NoiseFigureSysLOSetupStateFactory(DataDictionary), true);
			states.Add(new NoiseFigureMultiExtLOStateFactory(DataDictionary), true);
			// Sweep control is built with m_InstNFDatabase, as is the uncertainty calculator
			// factory chosen below.
			states.Add(new NoiseFigureSweepControlParamStateFactory(DataDictionary, m_InstNFDatabase), true);

			// Sweep time and points, plus loss compensation before and after the DUT: mode, fixed
			// value, temperature and frequency/value tables.
			m_SweepTime				= DataDictionary.SafeGet<ITimeParameter>("Sweep Time");
			m_LossBeforeDUTFixedValue   = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LossBeforeDUTFixedValue);
			m_LossAfterDUTFixedValue   = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LossAfterDUTFixedValue);
			m_LossBeforeDUTTemperature   = DataDictionary.SafeGet<ITemperatureParameter>(NameStrings.LossBeforeDUTTemperature);
			m_LossAfterDUTTemperature   = DataDictionary.SafeGet<ITemperatureParameter>(NameStrings.LossAfterDUTTemperature);
			m_LossBeforeDUTMode	   = DataDictionary.SafeGet<IEnumParameter>("Loss Before DUT Mode");
			m_LossAfterDUTMode = DataDictionary.SafeGet<IEnumParameter>("Loss After DUT Mode");
			m_LossBeforeDUTFrequencies   = DataDictionary.SafeGet<IListParameter>(NameStrings.LossBeforeDUTFrequencies);
			m_LossBeforeDUTValues   = DataDictionary.SafeGet<IListParameter>(NameStrings.LossBeforeDUTValues);
			m_LossAfterDUTFrequencies   = DataDictionary.SafeGet<IListParameter>(NameStrings.LossAfterDUTFrequencies);
			m_LossAfterDUTValues   = DataDictionary.SafeGet<IListParameter>(NameStrings.LossAfterDUTValues);
			m_AutoSweepTime		= DataDictionary.SafeGet<IBooleanParameter>("Sweep Time Auto"); 
			m_SweepPoints		   = DataDictionary.SafeGet<IIntParameter>("Sweep Points");

			// Number of calibration points and the manual calibration/measurement controls with
			// their status.
			m_NumCalPoints = DataDictionary.SafeGet<IIntParameter>(NameStrings.NumCalPoints);

			m_ManualCal = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.NFManualCal);
			m_ManualMeas = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.NFManualMeas);
			m_ManualStatus = DataDictionary.SafeGet<IEnumParameter>(NameStrings.NFManualStatus);

			// View/display factory; the table positions and per-trace update states are fetched
			// after it.
			states.Add(new NoiseFigureViewDisplayParamStateFactory(), true);
			m_TablePosition = DataDictionary.SafeGet<IIntParameter>(NameStrings.TablePosition);
			m_DisplayTablePosition = DataDictionary.SafeGet<IIntParameter>(NameStrings.DisplayTablePosition);
			m_TraceUpdateStateArray = DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateState);

			IStringParameter activeViewName = DataDictionary.SafeGet<IStringParameter>("ActiveViewName");
			// The graph view is the default active view for this measurement.
			activeViewName.DefaultValue = "NoiseFigureGraph";

			// The flag read near the top decides, once during initialization, whether the new or
			// the older uncertainty calculator factory is added.
			states.Add(m_EnableNewUncertCalc.Value ?
				(StateFactoryBase)new NoiseFigureNewUncertCalculatorStateFactory(_dataDictionary, m_InstNFDatabase) :
				(StateFactoryBase)new NoiseFigureUncertaintyCalculatorStateFactory(m_InstNFDatabase),
				true);
			// The bandwidth factory is added before the RBW value and its auto flag are fetched.
			states.Add(new NoiseFigureBWParamStateFactory(DataDictionary), true);
      m_ResolutionBW = DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
      m_AutoRbw = DataDictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");

			// StoreRefTrace is bound to two action objects, so the new and the older command both
			// store the reference trace.
			m_StoreRefTrace.CallbackDelegate = new Action(StoreRefTrace);
			ScpiExtender.SetImmediateActionCommand(m_StoreRefTrace, ":CALCulate[:NFIGure]:STORe:REFerence");
      //Now need to move to new command.  Still support this command though till sure nobody else is using it.
			m_StoreRefTraceBak.CallbackDelegate = new Action(StoreRefTrace);
      ScpiExtender.SetImmediateActionCommand(m_StoreRefTraceBak, "[:SENSe][:NFIGure]:SRTRace");

			// YTF frequency and value lists.
			m_YTFFrequencies = DataDictionary.SafeGet<IListParameter>(NameStrings.NoiseFigureYTFFrequencies);
			m_YTFValues		= DataDictionary.SafeGet<IListParameter>(NameStrings.NoiseFigureYTFValues);

			// USB preamp connection flag.
			m_UsbPAConnected			= DataDictionary.SafeGet<IBooleanParameter>("External Usb Preamp Connected");

			if (NoiseFigureFunctions.IsNfa(DataDictionary))
			{
				// The signal path configuration factory is added only when IsNfa reports true.
				states.Add(new NoiseFigureSignalPathConfigStateFactory(DataDictionary), true);
			}

			// Init the ext NoiseFigure
			m_SNS.InitializeDataObjects(m_ENR);
			m_ENR.InitializeObjects(m_SNS);

			// The external LO controller is set up from the dictionary after every LO factory has
			// been added.
			m_ExtLOController.InitializeDataObjects(DataDictionary);

			#endregion
			// The manager is disposed only after every factory has been added.
			states.Dispose();

		}
	}
}
