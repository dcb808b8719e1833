/*
 * Builds the spurious emission measurement's parameter objects during startup and binds its marker
 * actions. CreateDataObject adds state factories to the StateFactoryManager one after another and
 * then caches parameters from DataDictionary, so each cached field depends on the factory added
 * ahead of it having created that key. m_measMode chooses which factories are added and what the
 * center frequency step defaults to. CreateCommonObjects reads shared inputs, sets up the
 * diagnostic acquisition group, the read/fetch helper and the result serializer, and throws when
 * the parent application is null. ConfigureObjects wires the marker actions to
 * m_markerDataHandler, so it needs CreateDataObject to have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Messaging;
using BriroDor.Serialize;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.SpuriousEmission
{
	public partial class SpuriousEmissionMeasurement : MeasurementBase, IResultRecords
	{
		#region Public methods
		#region Startup and reset
		/// <summary>
		/// Create a data object for a state factory measurement child class.
		/// </summary>
		/// <param name="manager"></param>
		protected virtual void CreateDataObject(StateFactoryManager manager)
		{
			// Keys in this table are passed to the shared frequency factory as dependencies to
			// suppress. In BASIC mode the table stays empty.
			Hashtable suppressSoftwareDependencies = new Hashtable();
			// Every mode except BASIC suppresses the Center Frequency UI and Frequency Offset
			// dependencies.
			if (m_measMode != MeasMode.BASIC)
			{
				suppressSoftwareDependencies.Add("Center Frequency UI", true);
				suppressSoftwareDependencies.Add("Frequency Offset", true);
			}
			// The final argument is true only in SAMS mode. MeasConfig.SupportBBIQ is passed
			// through unchanged.
			manager.Add(new SpuriousEmissionSharedFreqStateFactory(DataDictionary, ParentApplication, suppressSoftwareDependencies, MeasConfig.SupportBBIQ, m_measMode == MeasMode.SAMS), true);

			// The as-cast gives null when the key is missing or holds another type, and then every
			// step default below is skipped.
			IFrequencyParameter fParam = DataDictionary.SafeGet("Center Frequency Step") as IFrequencyParameter;
			if (fParam != null)
			{
				// Only the WCDMA and DigitalVideo branches read this table. They need "FreqMax" to
				// hold a boxed double, because unboxing a missing entry (null) or another type
				// throws.
				Hashtable appDataDictionary = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
				// GMSK, EDGE, TDSCDMA and any mode not listed keep the step default their factory
				// gave them.
				switch (m_measMode)
				{
					case MeasMode.GMSK:
					case MeasMode.EDGE:
					case MeasMode.TDSCDMA:
					default:
						break;

					case MeasMode.WCDMA:
						{
							// Calc CF step default as (CenterFreqMax - 9 kHz)/10
							// Only if maximum freq is less than 12.75 GHz (which gives step of 1.275 GHz)
							double freqMax = (double)appDataDictionary["FreqMax"];
							// Below 12.75 GHz the step is a tenth of the range above 9 kHz. For
							// example, FreqMax 8.4e9 gives (8.4e9 - 9e3)/10 = 839,999,100 Hz.
							if (freqMax < 12.75e9)
							{
								// Value is set along with DefaultValue so the current step matches
								// the new preset straight away.
								fParam.DefaultValue = (freqMax - 9e3) / 10;
								fParam.Value = fParam.DefaultValue;
							}
							else
							{
								// This cap is the formula taken at 12.75 GHz: (12.75e9 - 9e3)/10 =
								// 1,274,999,100 Hz. The step is therefore continuous across the
								// threshold.
								fParam.DefaultValue = 12.749991e8;
								fParam.Value = fParam.DefaultValue;
							}
						}
						break;

					case MeasMode.WiMAXOFDMA:
						// WiMAXOFDMA uses a fixed 138 MHz step whatever FreqMax is.
						fParam.DefaultValue = 1.38e8;
						fParam.Value = fParam.DefaultValue;
						break;

					case MeasMode.DigitalVideo:
						{
							// Calc CF step default as (CenterFreqMax - 9 kHz)/10
							// Only if maximum freq is less than 4.5 GHz (which gives step of 0.45 GHz)
							double freqMax = (double)appDataDictionary["FreqMax"];
							// The threshold is 4.5 GHz. For example, FreqMax 3.6e9 gives (3.6e9 -
							// 9e3)/10 = 359,999,100 Hz.
							if (freqMax < 45e8)
							{
								fParam.DefaultValue = (freqMax - 9e3) / 10;
								fParam.Value = fParam.DefaultValue;
							}
							else
							{
								// Equals (4.5e9 - 9e3)/10 = 449,999,100 Hz, so the capped value
								// joins the formula at the threshold.
								fParam.DefaultValue = 4.499991e8;
								fParam.Value = fParam.DefaultValue;
							}
						}
						break;

					case MeasMode.SAMS:
						// SAMS shares the fixed 138 MHz step.
						fParam.DefaultValue = 1.38e8;
						fParam.Value = fParam.DefaultValue;
						break;

						// GalorePhase1 - step size should be 138 MHz for CDMA1xEVDO and CDMA2K
					case MeasMode.CDMA2K:
						fParam.DefaultValue = 1.38e8;
						fParam.Value = fParam.DefaultValue;
						break;

					// CDMA1XEVDO also uses the fixed 138 MHz step.
					case MeasMode.CDMA1XEVDO:
						fParam.DefaultValue = 1.38e8;
						fParam.Value = fParam.DefaultValue;
						break;
				}
			}

			// Create the Y-Scale data framework objects.
			manager.Add(new SpuriousEmissionAmptdYScaleParamStateFactory(DataDictionary, m_measMode), true);

			// Checks the MeasurementMode property rather than m_measMode. The shared amplitude
			// factory is added only in BASIC mode, with "YScalePerDiv" as its last argument.
			if (MeasurementMode == MeasMode.BASIC)
			{
				// Create the logarithmic Amplitude param state factory
				manager.Add(new SharedAmplitudeStateFactory(DataDictionary, null, null, null, null, "YScalePerDiv"), true);
			}


			#region Preamp

			// These as-casts store null when a key is missing or has another type. Any code that
			// reads these fields has to allow for that.
			m_internalPreampState = DataDictionary["Internal Preamp"] as IBooleanParameter;
			m_internalPreampBand = DataDictionary["Internal Preamp Band"] as IEnumParameter;
			m_refLevelOffset = DataDictionary["ReferenceLevelOffsetUI"] as IRelativeAmplitudeParameter;

			manager.Add(new PreselectorParamStateFactory(DataDictionary), true);

			// The preselector events object is created after the preselector factory has been
			// added, and it is kept in a field.
			_preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

			#endregion

			#region Microwave Path & Input

			// WLAN builds the microwave path factory with three explicit flags. Every other mode
			// uses the constructor that takes only the dictionary.
			if (m_measMode == MeasMode.WLAN)
				manager.Add(new MicrowavePathStateFactory(_dataDictionary, false, true, true), true);
			else
				manager.Add(new MicrowavePathStateFactory(_dataDictionary), true);

			#endregion

			#region Local Oscillator
			// The local parameter factory and its events exist only in SAMS mode. In other modes
			// _escMeasLocalParamEvents is not assigned here.
			if (m_measMode == MeasMode.SAMS)
			{
				manager.Add(new EscMeasLocalParamFactory(this, _dataDictionary), true);
				_escMeasLocalParamEvents = new EscMeasLocalParamEvents(this, DataDictionary, EventsManager);
			}
			#endregion

			#region  Atten & GainState

			manager.Add(new AttenParamFactory(DataDictionary), true);
			// This needs AttenParamFactory to have been added just above so "UseMechAttenAuto"
			// exists. Both the preset and the current value are forced to false.
			DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
			DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

			// In BASIC mode, AttenParamFactory.SetDefaultValuesForSAMS runs on the dictionary
			// after the attenuation factory has created its parameters.
			if (m_measMode == MeasMode.BASIC)
				AttenParamFactory.SetDefaultValuesForSAMS(DataDictionary);

			m_peakToMeanRatio = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
			m_adjustAttenMinClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
			m_preAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
			m_mechAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
			m_elecAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
			m_secondInputAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("SecondInputAtten");
			m_mechAttenAuto = DataDictionary.SafeGet<IBooleanParameter>("Mechanical Atten Auto");
			m_elecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");


			// The field is named for auto range, but it caches the "RF Input Range" boolean.
			m_rfInputAutoRange = DataDictionary.SafeGet<IBooleanParameter>("RF Input Range");

			manager.Add(new FeGainStateFactory(DataDictionary), true);

			// Front-end gain dependency and abort-and-restart info are registered only when
			// IoUtils.FeGainAvailable returns true. The factory itself is added either way.
			if (IoUtils.FeGainAvailable())
			{
				FeGainStateFactory.AddFeGainDepInfo(_dataDictionary, DependencyResolver);
				FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(_dataDictionary, DependencyResolver, this);
			}

			#endregion

			#region Measurement Setup

			manager.Add(new SpuriousEmissionMeasSetupParamStateFactory(), true);

			// Create the range table data objects to store input parameter values.
			manager.Add(new SpuriousEmissionRangeParamStateFactory(DataDictionary, m_measMode), true);

			// The range parameters below exist only after SpuriousEmissionRangeParamStateFactory
			// has been added above, so these lookups must stay after that call.
			m_rangeStateList = DataDictionary[SpuriousEmissionNameStrings.RangeStateList] as IListParameter;
			m_rangeStateArray = DataDictionary[SpuriousEmissionNameStrings.RangeStateArray] as IBooleanParameterArray;
			m_rangeStartFrequencyArray = DataDictionary[SpuriousEmissionNameStrings.RangeStartFrequencyArray] as IFrequencyParameterArray;
			m_rangeStopFrequencyArray = DataDictionary[SpuriousEmissionNameStrings.RangeStopFrequencyArray] as IFrequencyParameterArray;
			_rangeCenterFrequencyArray = DataDictionary[SpuriousEmissionNameStrings.RangeCenterFrequencyArray] as IFrequencyParameterArray;
			_RangeSpanArray = DataDictionary[SpuriousEmissionNameStrings.RangeSpanArray] as IFrequencyParameterArray;

			m_rangeResBwArray = DataDictionary[SpuriousEmissionNameStrings.RangeResBwArray] as IFrequencyParameterArray;
			m_rangeResBwModeArray = DataDictionary[SpuriousEmissionNameStrings.RangeResBwModeArray] as IBooleanParameterArray;
			// The name constant RnageVideoBwArray is used exactly as it is spelled in
			// SpuriousEmissionNameStrings.
			m_rangeVideoBwArray = DataDictionary[SpuriousEmissionNameStrings.RnageVideoBwArray] as IFrequencyParameterArray;
			m_rangeVideoBwModeArray = DataDictionary[SpuriousEmissionNameStrings.RangeVideoBwModeArray] as IBooleanParameterArray;

			m_rangeFilterTypeList = DataDictionary[SpuriousEmissionNameStrings.RangeFilterTypeList] as IListParameter;
			m_rangeFilterTypeArray = DataDictionary[SpuriousEmissionNameStrings.RangeFilterTypeArray] as IEnumParameterArray;

			m_rangeStartLimitArray = DataDictionary[SpuriousEmissionNameStrings.RangeStartLimitArray] as IAmplitudeParameterArray;
			m_rangeStopLimitArray = DataDictionary[SpuriousEmissionNameStrings.RangeStopLimitArray] as IAmplitudeParameterArray;
			m_rangeLimitModeArray = DataDictionary[SpuriousEmissionNameStrings.RangeLimitModeArray] as IBooleanParameterArray;

			m_rangePeakExcursionArray = DataDictionary[SpuriousEmissionNameStrings.RangePeakExcursionArray] as IRelativeAmplitudeParameterArray;
			m_rangePeakThresholdArray = DataDictionary[SpuriousEmissionNameStrings.RangePeakThresholdArray] as IAmplitudeParameterArray;

			m_rangeAttenuationArray = DataDictionary[SpuriousEmissionNameStrings.RangeAttenuationArray] as IRelativeAmplitudeParameterArray;
			m_rangeRfPowerRangeArray = DataDictionary[SpuriousEmissionNameStrings.RangeRfPowerRangeArray] as IAmplitudeParameterArray;

			// One step-size parameter is shared by every range's attenuation providers, so they
			// all follow the current mechanical attenuator step.
			var mechAttenRel = DataDictionary["Mechanical Atten Step Size"] as IRelativeAmplitudeParameter;
			// The loop indexes both arrays for each of c_NumberOfRanges entries. It needs both
			// casts above to have succeeded and each array to hold at least that many elements.
			for (int index = 0; index < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; index++)
			{
				m_rangeAttenuationArray[index].StepProvider = new MechAttenStepProvider(mechAttenRel);
				m_rangeAttenuationArray[index].RpgProvider = new MechAttenRpgProvider(mechAttenRel);
				m_rangeAttenuationArray[index].EntryQuantizer = new MechAttenQuantizationProvider(mechAttenRel);

				// RF power range uses a step provider of 2.0 and an Rpg provider of 1.0. Unlike
				// attenuation, it gets no entry quantizer.
				m_rangeRfPowerRangeArray[index].StepProvider = new LinearSequenceProvider(2.0);
				m_rangeRfPowerRangeArray[index].RpgProvider = new LinearSequenceProvider(1.0);
			}

			m_rangeAttenuationModeArray = DataDictionary[SpuriousEmissionNameStrings.RangeAttenuationModeArray] as IBooleanParameterArray;
			m_rangeRfPowerRangeModeArray = DataDictionary[SpuriousEmissionNameStrings.RangeRfPowerRangeModeArray] as IBooleanParameterArray;

			m_rangeDetector1List = DataDictionary[SpuriousEmissionNameStrings.RangeDetector1List] as IListParameter;
			m_rangeDetector1Array = DataDictionary[SpuriousEmissionNameStrings.RangeDetector1Array] as IEnumParameterArray;

			m_rangeDetector2List = DataDictionary[SpuriousEmissionNameStrings.RangeDetector2List] as IListParameter;
			m_rangeDetector2Array = DataDictionary[SpuriousEmissionNameStrings.RangeDetector2Array] as IEnumParameterArray;

			m_rangeSweepTimeModeArray = DataDictionary[SpuriousEmissionNameStrings.RangeSweepTimeModeArray] as IBooleanParameterArray;
			m_rangePointsArray = DataDictionary[SpuriousEmissionNameStrings.RangePointsArray] as IIntParameterArray;

			#endregion

			#region Measurement control

			// Create the measurement control data objects that allow user to specify sweep time and number of points.
			manager.Add(new SpuriousEmissionSweepControlParamStateFactory(), true);

			// The auto sweep time rules are read only after the sweep control factory has been
			// added above.
			IEnumParameter autoSweepTimeRules = DataDictionary[SpuriousEmissionNameStrings.AutoSweepTimeRules] as IEnumParameter;
			m_autoSweepTimeRules = autoSweepTimeRules;

			#endregion

			#region Marker

			// Only SAMS mode sets the handler's flag. The same handler object goes to the marker
			// factory and is later used by ConfigureObjects for its actions.
			m_markerDataHandler = new SpuriousEmissionMarkerDataHandler(this, DataDictionary, m_measMode == MeasMode.SAMS);
			manager.Add(new SpuriousEmissionMarkerStateFactory(this.ScpiName, m_markerDataHandler, DataDictionary), true);

			m_isAnyMarkerOn = DataDictionary[SpuriousEmissionNameStrings.IsAnyMarkerOn] as IBooleanParameter;
			m_isMarkerFctnOnArray = DataDictionary[SpuriousEmissionNameStrings.IsMarkerFctnOnArray] as IBooleanParameterArray;
			m_ContinuousPeakSearch = DataDictionary[SpuriousEmissionNameStrings.ContinuousPeakSearch] as IBooleanParameterArray;

			#endregion


			#region Trigger

			// This is a virtual hook, so a subclass can override AddTriggerParameFactory to change
			// how the trigger parameters are created.
			AddTriggerParameFactory(manager);

			#endregion

			#region Miscellaneous

			manager.Add(new SpuriousEmissionMiscParamStateFactory(DataDictionary, m_measMode), true);

			#endregion

			#region undocumented code temp

			// These lookups depend on earlier factories having created the InExecute and Span
			// keys. A missing key leaves null.
			m_inExecute = DataDictionary[SpuriousEmissionNameStrings.InExecute] as IBooleanParameter;
			m_span = DataDictionary[SpuriousEmissionNameStrings.Span] as IFrequencyParameter;


			// Both zero span trace lists are built directly rather than through a factory. They
			// are not added to DataDictionary here.
			m_zeroSpanTrace = new SAListParameter<float>
			{
				CustomerVisible = true,
				DisabledErrorMessage = "",
				Key = SpuriousEmissionNameStrings.ZeroSpanTrace,
				SaveRecallType = 0
			};
			m_zeroSpanSyncTrace = new SAListParameter<float>
			{
				CustomerVisible = true,
				DisabledErrorMessage = "",
				Key = SpuriousEmissionNameStrings.ZeroSpanSyncTrace,
				SaveRecallType = 0
			};

			// create the gate (timnode) data objects
			IIntParameter gateViewSweepPointsIIntParam = DataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.GateViewSweepPoints);
			// The gate factory receives the gate view sweep points parameter read just above,
			// followed by positional flags. Its events object is created after it.
			manager.Add(new GateParamFactory(DataDictionary, ScpiName, false, gateViewSweepPointsIIntParam, true, true, false, true), true);
			m_gateParamEvents = new GateParamEvents(DataDictionary, EventsManager);
			#endregion
		}

		/// <summary>
		/// Adds a TriggerParamStateFactory to the manager.
		/// </summary>
		protected virtual void AddTriggerParameFactory(StateFactoryManager manager)
		{
			// The trigger factory is added before TriggerParamEvents is constructed, in the same
			// order used for the preselector and gate.
			manager.Add(new TriggerParamFactory(DataDictionary, this.ScpiName, MeasConfig.SupportBBIQ), true);
			_triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
		}

		/// <summary>
		/// Create those common objects that are used by both the measurement itself as well as
		/// a core. We have to have a create/destroy and construct pair of methods due to ordering
		/// issues with dependencies that occur. We have to destroy them in the opposite order
		/// that they are created.
		/// </summary>
		protected virtual void CreateCommonObjects()
		{
			// These parameters come from the dictionary via as-casts, so any key that is missing
			// leaves its field null.
			m_refOscSrc = DataDictionary["Reference Oscillator"] as IEnumParameter;
			m_refFreq = DataDictionary["Ext. FreqRef"] as IFrequencyParameter;
			m_rfSignalInput = DataDictionary["RF Signal Input"] as IEnumParameter;
			m_inputCoupling = DataDictionary["Input Coupling"] as IEnumParameter;
			// One active trace type slot is allocated, left at the enum's default value.
			_activeTraceTypes = new TraceType[1];
			GetReferenceOfExtGains();

			// The diagnostic acquisition group is connected to the SCPI extender before its
			// settings are applied.
			m_DiagDataAcqParamGroup = new ParamGroupDiagAcq(ScpiName);
			m_DiagDataAcqParamGroup.ConnectScpi(ScpiExtender);

			m_DiagDataAcqParamGroup.PhysicsSourceLocationType = PhysicsEnums.LocationType.UseResourceCatalog;
			m_DiagDataAcqParamGroup.PhysicsSourceLocation = "PSA1";
			m_DiagDataAcqParamGroup.SimulationType = PhysicsEnums.SimulationType.Analysis;
			m_DiagDataAcqParamGroup.SignalInput = global::BriroDor.Types.SignalInput.RF;

			// Each setting is written both through the property and through its matching parameter
			// object, so both hold "PSA1", Analysis, RF and the resource catalog location type.
			m_DiagDataAcqParamGroup.PhysicsSourceLocationTypeEnum.Value = PhysicsEnums.LocationType.UseResourceCatalog;
			m_DiagDataAcqParamGroup.LanSourceLocation.Value = "PSA1";
			m_DiagDataAcqParamGroup.SimulationTypeEnum.Value = PhysicsEnums.SimulationType.Analysis;
			m_DiagDataAcqParamGroup.SignalInputEnum.Value = global::BriroDor.Types.SignalInput.RF;

			// Radio standard defaults are created only when the implementor name matches the GPSA
			// application string. Otherwise m_RadioStandardSettings is not assigned here.
			if (ParentApplication.ApplicationInfo.ApplicationImplementor == "BriroDor.GPSA.GPSAApplication")
			{
				m_RadioStandardSettings = new SpuriousEmissionRadioStandardDefaultSettings(this);
			}

			// UpdateMeasReadFetchData is handed over as the list query delegate, so it supplies
			// the data for the "SPURious" read/fetch queries.
			_measReadFetch = new MeasReadFetch("SPURious", 42, false, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));

			// The result serializer is built before the parent container check, so it is
			// registered even if the exception below is thrown.
			ConstructMeasResults();

			IDataContainer container = _parentApp;
			// If _parentApp is null, an exception is thrown and neither m_appDataDictionary nor
			// m_platformDatabase is set.
			if (container != null)
			{
				m_appDataDictionary = container.DataDictionary;
				m_platformDatabase = m_appDataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			}
			else
				throw new Exception("Could not cast m_parentApp into IDataContainer");
		}

		/// <summary>
		/// Create the measurement results that are used for the data serializer.
		/// </summary>
		protected virtual void ConstructMeasResults()
		{
			// In BASIC mode the start, stop and center frequency array keys are swapped for their
			// UI variants before the serializer takes its key array.
			if (MeasurementMode == MeasMode.BASIC)
			{
				m_MeasResultKeysList.Remove(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
				m_MeasResultKeysList.Remove(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
				m_MeasResultKeysList.Remove(SpuriousEmissionNameStrings.RangeCenterFrequencyArray);

				m_MeasResultKeysList.Add(SpuriousEmissionNameStrings.RangeStartFrequencyUIArray);
				m_MeasResultKeysList.Add(SpuriousEmissionNameStrings.RangeStopFrequencyUIArray);
				m_MeasResultKeysList.Add(SpuriousEmissionNameStrings.RangeCenterFrequencyUIArray);
			}
			// ToArray copies the keys at this point, so later changes to m_MeasResultKeysList do
			// not reach this serializer.
			SpuriousEmissionMeasResultSerializer resultSerializer =
				new SpuriousEmissionMeasResultSerializer(this.DisplaySyncRoot,
					m_MeasResultKeysList.ToArray(),
					(Keysight.SA.Data.DataDictionary)DataDictionary,
					ParentApplication.ApplicationInfo.ScpiName,
					"SPUR",
					this);

			// The serializer is stored under DataContainerType.SpurResults.
			DataSerializers.Add(DataContainerType.SpurResults, resultSerializer);
		}
		/// <summary>
		/// Get reference to the external gains dbl parameter from the data dictionary.
		/// </summary>
		private void GetReferenceOfExtGains()
		{
			// Each external gain parameter is cached by key with an as-cast, so a missing key or
			// wrong type leaves the field null.
			m_extGainPreamp = DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
			m_extGainMS = DataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;
			m_extGainBTS = DataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
			m_extGainValueSelection = DataDictionary["ExternalGainValueSelection"] as IEnumParameter;
		}
		#endregion

		/// <summary>
		/// Initialize and configure all of the data members that were previously declared
		/// </summary>
		protected virtual void ConfigureObjects()
		{
			// We need to do this before binding the marker objects to the measurement.
			m_markerAllOff.CallbackDelegate = new Action(m_markerDataHandler.MarkerAllOff);
			// Each marker action gets its callback, then an immediate SCPI command, then a
			// dictionary key. All-off uses MARKer<> while the rest use MARKer<12>.
			ScpiExtender.SetImmediateActionCommand(m_markerAllOff, ":CALCulate:SPURious:MARKer<>:AOFF");
			DataDictionary.Add("AllOffAction", m_markerAllOff);

			// The peak-search actions take SpuriousEmissionMarkerDataHandler.PeakSearchDelegate
			// instead of a plain Action. Each one points at the matching handler method.
			m_markerMax.CallbackDelegate = new SpuriousEmissionMarkerDataHandler.PeakSearchDelegate(m_markerDataHandler.MarkerMax);
			ScpiExtender.SetImmediateActionCommand(m_markerMax, ":CALCulate:SPURious:MARKer<12>:MAXimum");
			DataDictionary.Add("PeakSearchAction", m_markerMax);

			m_markerNextLower.CallbackDelegate = new SpuriousEmissionMarkerDataHandler.PeakSearchDelegate(m_markerDataHandler.MarkerNextLower);
			ScpiExtender.SetImmediateActionCommand(m_markerNextLower, ":CALCulate:SPURious:MARKer<12>:MAXimum:NEXT");
			DataDictionary.Add("NextPeakAction", m_markerNextLower);

			// The left and right next-peak actions bind to the LEFT and RIGHt suffixes of the
			// MAXimum command.
			m_markerNextLeft.CallbackDelegate = new SpuriousEmissionMarkerDataHandler.PeakSearchDelegate(m_markerDataHandler.MarkerNextLeft);
			ScpiExtender.SetImmediateActionCommand(m_markerNextLeft, ":CALCulate:SPURious:MARKer<12>:MAXimum:LEFT");
			DataDictionary.Add("NextPeakLeftAction", m_markerNextLeft);

			m_markerNextRight.CallbackDelegate = new SpuriousEmissionMarkerDataHandler.PeakSearchDelegate(m_markerDataHandler.MarkerNextRight);
			ScpiExtender.SetImmediateActionCommand(m_markerNextRight, ":CALCulate:SPURious:MARKer<12>:MAXimum:RIGHt");
			DataDictionary.Add("NextPeakRightAction", m_markerNextRight);

			m_markerMin.CallbackDelegate = new SpuriousEmissionMarkerDataHandler.PeakSearchDelegate(m_markerDataHandler.MarkerMin);
			ScpiExtender.SetImmediateActionCommand(m_markerMin, ":CALCulate:SPURious:MARKer<12>:MINimum");
			DataDictionary.Add("MinSearchAction", m_markerMin);

			// Peak-to-peak is the last action registered, under the dictionary key
			// "PeakToPeakAction".
			m_markerPkToPk.CallbackDelegate = new SpuriousEmissionMarkerDataHandler.PeakSearchDelegate(m_markerDataHandler.MarkerPkToPk);
			ScpiExtender.SetImmediateActionCommand(m_markerPkToPk, ":CALCulate:SPURious:MARKer<12>:PTPeak");
			DataDictionary.Add("PeakToPeakAction", m_markerPkToPk);
		}
		#endregion

	}
}
