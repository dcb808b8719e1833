/*
 * Builds and wires the parameter set for the T2 EVM measurement, all held in DataDictionary.
 * CreateDataObjects registers factory-built parameter groups through a StateFactoryManager. It
 * also creates or reuses the center frequency, step and dither parameters, and caches references
 * to parameters the factories put in the dictionary. InitializeRefs caches further optional
 * parameters and turns automatic attenuation off when required ones are absent.
 * InitializeDataObjectHandlers subscribes to objects created by CreateDataObjects, so it must run
 * after it. The two event handlers at the end turn average and trigger-source changes into restart
 * requests or trigger flags on m_macMeas.
 */
using System;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.Data;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utility;
using Agilent.SAPhysics;
using Keysight.Ccl.Api.UI;
using Keysight.SA.InstConfInterfaces;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    public partial class T2EVMMeasurement: MeasurementBase, IIQCaptureMeasurement
    {
        /// <summary>
        /// Each factoryManager.Add puts a group of parameters into DataDictionary, and the SafeGet
        /// calls below look those keys up. Each caching step therefore has to stay after the Add of
        /// the factory that provides its keys.
        /// </summary>
        private void CreateDataObjects()
        {
            // Common State Group
            StateFactoryManager factoryManager = new StateFactoryManager(DataDictionary, ScpiExtender);
            factoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);
            // Instrument settings
            factoryManager.Add(new DiagAcqParamFactory(DataDictionary, this.ScpiName, null), true);
            // The diagnostic acquisition handler is created right after its factory. It is fixed
            // to the internal signal path and the 50 ohm RF input.
            m_diagAcqParamsEvents = new DiagAcqParamEventHandlers(DataDictionary, this.ScpiName);
            m_diagAcqParamsEvents.PhysicsSourceLocationType = PhysicsEnums.LocationType.LOCATION_TYPE_INT_SIGNAL_PATH;
            m_diagAcqParamsEvents.SignalInput = global::BriroDor.Types.SignalInput.SIGNAL_INPUT_RF_50_OHM;

            // RFBURST is passed to the trigger factory. triggerSource_ValueChanged later treats
            // RFBURST separately by setting m_syncFrameFlag.
            factoryManager.Add(new TriggerParamFactory(DataDictionary, this.ScpiName,this.MeasConfig.SupportBBIQ, TriggerSource.RFBURST), true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
            // Frame and Video triggers are marked unsupported for this measurement, so only the
            // remaining sources apply.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Frame, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Video, false);
            //bind trigger dependency
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, false, true, true);
            //Trigger value set
            TriggerUtils.SetAllTrigSrcValues(DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource"), TriggerSource.FreeRun);
            TriggerUtils.SetAllTrigSrcValues(DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource"), TriggerSource.External2);
            // Runs after the trigger factory and dependency binding, since the trigger parameters
            // have to exist first.
            BindTriggerLevelsToScalePerDiv();

            // Create instrument data object
            factoryManager.Add(new IQCommonParamFactory(DataDictionary), true);

            // An existing "Center Frequency" entry is reused. Otherwise a new
            // InputFreqSetParameter is built from the SCPI prefix and suffix and the platform
            // database key "T2-EVM:CF".
            if (DataDictionary.Contains("Center Frequency"))
            {
                m_CenterFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            }
            else
            {
                //create basic acquisiton soften parameter
                m_CenterFreq = InputFreqSetParameter.CreateInputFreqSetParameter(
                    "[:SENSe]:FREQuency", ":CENTer", this.m_platformDB, "T2-EVM:CF");
            }
            // Accuracy, format and key are applied to whichever object was picked above, and the
            // object is then stored under "Center Frequency".
            m_CenterFreq.Accuracy = (Accuracy)AccuracyFactory.Complex(11, 0);
            m_CenterFreq.FormatString = "{0:A11}Hz";
            m_CenterFreq.Key = "Center Frequency";
            DataDictionary.Add("Center Frequency", m_CenterFreq);

            m_CenterFreq.DisplayName = SoftpanelResources.CenterFreq;

            // The cast yields non-null only when m_CenterFreq is an InputFreqSetParameter. In that
            // case the RF and baseband IQ inputs each get their own frequency sub-parameter with
            // its own default and limits.
            InputFreqSetParameter FreqSetting = m_CenterFreq as InputFreqSetParameter;

            if (FreqSetting != null)
            {
                //// ElectricalCenter frequency
                IFrequencyParameter frequencyui = FreqSetting.GetFreqParm(SignalInput.SIGNAL_INPUT_RF_50_OHM);
                // 474e6 Hz is 474 MHz. Value is reset to this default on every call, so a reused
                // parameter also starts at 474 MHz.
                frequencyui.DefaultValue = 474e6;
                frequencyui.Value = frequencyui.DefaultValue;
                // RF limits come from the platform database entries "FreqMax" and "FreqMin". The
                // BBIQ limits below come from separate "Bbiq" entries.
                frequencyui.MaxValue = (double)m_platformDB["FreqMax"];
                frequencyui.MinValue = (double)m_platformDB["FreqMin"];
                ////BBIQCenter frequency
                IFrequencyParameter BBIQFrequencyUi = FreqSetting.GetFreqParm(SignalInput.SIGNAL_INPUT_INTERNAL_BBOUT);
                BBIQFrequencyUi.DefaultValue = (double)m_platformDB["BbiqCFDefault"];
                BBIQFrequencyUi.Value = BBIQFrequencyUi.DefaultValue;
                BBIQFrequencyUi.MinValue = (double)m_platformDB["BbiqFreqMin"];
                BBIQFrequencyUi.MaxValue = (double)m_platformDB["BbiqFreqMax"];
            }
            else
            {
                //create basic acquisiton soften parameter
                m_CenterFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
                m_CenterFreq.Accuracy = (Accuracy)AccuracyFactory.Complex(11, 0);
                m_CenterFreq.Key = "Center Frequency";
                m_CenterFreq.FormatString = "{0:A11}Hz";
                m_CenterFreq.FormattedValue = "10.000000000 GHz";
                m_CenterFreq.MaxValue = (double)m_platformDB["FreqMax"];
                m_CenterFreq.MinValue = (double)m_platformDB["FreqMin"];
                m_CenterFreq.DefaultValue = (double)m_platformDB["CFDefault"];
                m_CenterFreq.Value = m_CenterFreq.DefaultValue;
                m_CenterFreq.SaveRecallType = ParameterSaveRecallType.SAVE_TO_STATE;
                m_CenterFreq.DisplayName = SoftpanelResources.CenterFreq;
            }

            // An InputFreqSetParameter registers its own SCPI commands through the extender. A
            // plain parameter is bound directly to the full center-frequency command.
            if (FreqSetting != null)
            {
                FreqSetting.CreateScpi(ScpiExtender);
            }
            else
            {
                ScpiExtender.SetScpiCommand(m_CenterFreq, "[:SENSe]:FREQuency:CENTer");
            }

            // Center Frequency Step Size
            if (DataDictionary.Contains("Center Frequency Step"))
            {
                // The step parameter is reused if present, otherwise created and stored. Either
                // way the settings below overwrite its range and value.
                m_centerFreqStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            }
            else
            {
                m_centerFreqStep = new FrequencyParameter();
                m_centerFreqStep.Key = "Center Frequency Step";
                DataDictionary.Add("Center Frequency Step", m_centerFreqStep);
            }
            m_centerFreqStep.Accuracy = (Accuracy)AccuracyFactory.Complex(11, 0);
            m_centerFreqStep.FormatString = "{0:A11}Hz";
            m_centerFreqStep.DisplayName = SoftpanelResources.CFStep;
            // Default step 8e6 Hz is 8 MHz, and the range runs from 100 Hz to 5e10 Hz, which is 50
            // GHz. Value is reset to the 8 MHz default on each call.
            m_centerFreqStep.DefaultValue = (double)8e6;
            m_centerFreqStep.MaxValue = (double)5e10;
            m_centerFreqStep.MinValue = (double)100;
            m_centerFreqStep.Value = m_centerFreqStep.DefaultValue;
            m_centerFreqStep.SaveRecallType = ParameterSaveRecallType.SAVE_TO_STATE;

            // Center Frequency Step Mode
            if (DataDictionary.Contains("Center Frequency Step State"))
            {
                m_centerFreqStepState = DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            }
            else
            {
                m_centerFreqStepState = new BooleanParameter();
                m_centerFreqStepState.Key = "Center Frequency Step State";
                DataDictionary.Add("Center Frequency Step State", m_centerFreqStepState);
            }
            // The step-state flag has an empty display name and defaults to true. Unlike the step
            // value, it is saved with SAVE_RECALL_STATE_LOCAL.
            m_centerFreqStepState.DisplayName = "";
            m_centerFreqStepState.DefaultValue = true;
            m_centerFreqStepState.Value = m_centerFreqStepState.DefaultValue;
            m_centerFreqStepState.SaveRecallType = ParameterSaveRecallType.SAVE_RECALL_STATE_LOCAL;

            // The ADC dither flag is always a new object added under "AdcDitherState". It defaults
            // to on.
            m_adcDitherState = new BooleanParameter();
            m_adcDitherState.Key = "AdcDitherState";
            DataDictionary.Add("AdcDitherState", m_adcDitherState);
            m_adcDitherState.DefaultValue = true;
            m_adcDitherState.Value = m_adcDitherState.DefaultValue;

            // Attenuation
            factoryManager.Add(new AttenParamFactory(DataDictionary), true);

            //mechanical attenuation
            IBooleanParameter autoAtten = DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto");
            // Automatic mechanical attenuation is turned off both as the default and as the
            // current value.
            autoAtten.DefaultValue = false;
            autoAtten.Value = false;
            // The mechanical and electrical attenuation values, their auto-calculated values,
            // bypass, availability and total are cached from what AttenParamFactory added.
            m_MechAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_AutoCalcMechAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
            
            m_ElecAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            m_AutoCalcElecAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            // Electrical Attenuator Bypass
            m_ElecAttenOnOff = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_ElecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            m_ElecAttenAvailable = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");

            m_TotalAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");

            m_EnforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            // The preselector group must be added before "Preselector Adjust" is fetched and the
            // preselector event helper is built.
            factoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true);

            m_PreselAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

            factoryManager.Add(new MeasSetupStateFactory(this, DataDictionary), true);
            // These MER-vs-time fields come from the measurement setup group. The elapsed total
            // time is held as four parts: days, hours, minutes and seconds.
            m_MERMonitorState = DataDictionary.SafeGet<IBooleanParameter>("MERvsTimeState");
            m_MERTotalNum = DataDictionary.SafeGet<IIntParameter>("MERTotalNum");
            m_MERTotalPointsSetup = DataDictionary.SafeGet<IIntParameter>("MERvsTimePointNumSetup");
            m_MEROverflowFlag = DataDictionary.SafeGet<IBooleanParameter>("MEROverflowFlag");
            m_MERFailedPoints = DataDictionary.SafeGet<IIntParameter>("MERFailedPoints");
            m_MERTotalPoints = DataDictionary.SafeGet<IIntParameter>("MERTotalPoints");
            m_MERTotalTime_D = DataDictionary.SafeGet<IDoubleParameter>("MERTotalTime_D");
            m_MERTotalTime_H = DataDictionary.SafeGet<IDoubleParameter>("MERTotalTime_H");
            m_MERTotalTime_M = DataDictionary.SafeGet<IDoubleParameter>("MERTotalTime_M");
            m_MERTotalTime_S = DataDictionary.SafeGet<IDoubleParameter>("MERTotalTime_S");

            m_NormalizeState = DataDictionary.SafeGet<IBooleanParameter>("NormalizeState");
            m_RefTraceExistFlag = DataDictionary.SafeGet<IBooleanParameter>("RefTraceExistFlag");

            // m_profile is subscribed in InitializeDataObjectHandlers, so "T2Profile" must exist
            // once this method finishes.
            m_profile = DataDictionary.SafeGet<IEnumParameter>("T2Profile");

            //Create PeakTable group
            factoryManager.Add(new PeakTableStateFactory(DataDictionary, this.ScpiName), true);

            // Create X-axis
            factoryManager.Add(new XScaleParamsStateFactory(DataDictionary), true);

            // Create Y-axis
            factoryManager.Add(new YScaleParamsStateFactory(DataDictionary), true);

            // Create display
            factoryManager.Add(new DisplayParamsStateFactory(DataDictionary), true);
            // View type, view count and the group-delay aperture are cached after the display
            // group is added.
            m_ViewType = DataDictionary.SafeGet<IEnumParameter>("DispViewType");
            m_ViewTypeNum = DataDictionary.SafeGet<IIntParameter>("DispViewTypeNum");
            m_apertureForGD = DataDictionary.SafeGet<IDoubleParameter>("Aperture");

            // Results group
            factoryManager.Add(new ResultsStateFactory(), true);

            // Arrays behind the MEAS/READ/FETCh results and the invalid-result values, from the
            // results group added just above.
            m_ResultsVectors = DataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
            m_InvalidResults = DataDictionary.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Invalid Results");

            // Per-capture trace vectors: raw IQ, measured and reference IQ, FEC and L1 data, and
            // the per-carrier MER, EVM, amplitude, phase and group delay.
            m_IqRawDataVector = DataDictionary.SafeGet<SAListParameter<float> >("IqRawData");
            m_MeasuredVector = DataDictionary.SafeGet<SAListParameter<float> >("IqMeas");
            m_ReferenceVector = DataDictionary.SafeGet<SAListParameter<float> >("IqRef");
            m_SpecialRefVector = DataDictionary.SafeGet<SAListParameter<float> >("IqSpecialRef");
            m_DataTypeVector = DataDictionary.SafeGet<SAListParameter<float> >("DataType");
            m_MeasFECDataVector = DataDictionary.SafeGet<SAListParameter<float> >("MeasFECData");
            m_RefFECDataVector = DataDictionary.SafeGet<SAListParameter<float> >("RefFECData");
            m_FECDataLenVector = DataDictionary.SafeGet<SAListParameter<float> >("FECDataLen");
            m_MeasL1DataVector = DataDictionary.SafeGet<SAListParameter<float> >("MeasL1Data");
            m_RefL1DataVector = DataDictionary.SafeGet<SAListParameter<float> >("RefL1Data");
            m_MERVector = DataDictionary.SafeGet<SAListParameter<float>>("MERvsCarrier");
            m_EVMVector = DataDictionary.SafeGet<SAListParameter<float>>("EVMvsCarrier");
            m_AmpvsCarVector = DataDictionary.SafeGet<SAListParameter<float> >("AmpvsCarrier");
            m_PhasevsCarVector = DataDictionary.SafeGet<SAListParameter<float> >("PhasevsCarrier");
            m_GDvsCarVector = DataDictionary.SafeGet<SAListParameter<float> >("GDvsCarrier");
            m_AmpvsTimeVector = DataDictionary.SafeGet<SAListParameter<float> >("AmpvsTime");

            // A second set of amplitude, phase, group-delay and amplitude-vs-time vectors, kept
            // apart from the first set.
            m_AmpvsCar2Vector = DataDictionary.SafeGet<SAListParameter<float> >("AmpvsCarrier2");
            m_PhasevsCar2Vector = DataDictionary.SafeGet<SAListParameter<float> >("PhasevsCarrier2");
            m_GDvsCar2Vector = DataDictionary.SafeGet<SAListParameter<float> >("GDvsCarrier2");
            m_AmpvsTime2Vector = DataDictionary.SafeGet<SAListParameter<float> >("AmpvsTime2");
            
            // MER vs time holds float values, while its X axis holds double time values.
            m_MERvsTimeVector = DataDictionary.SafeGet<SAListParameter<float>>("MERvsTime");
            m_MERXTimeVector = DataDictionary.SafeGet<SAListParameter<double>>("MERXTime");

            m_DataEVMVector = DataDictionary.SafeGet<SAListParameter<float> >("DataEVMV");
            m_DataMERVector = DataDictionary.SafeGet<SAListParameter<float> >("DataMERV");
            m_DataMagEVector = DataDictionary.SafeGet<SAListParameter<float> >("DataMagEV");
            m_DataPEVector = DataDictionary.SafeGet<SAListParameter<float> >("DataPEV");
            m_DataPeakEVMVector = DataDictionary.SafeGet<SAListParameter<float> >("DataPeakEVMV");
            m_DataPeakMERVector = DataDictionary.SafeGet<SAListParameter<float> >("DataPeakMERV");
            m_DataPeakMagEVector = DataDictionary.SafeGet<SAListParameter<float> >("DataPeakMagEV");
            m_DataPeakPEVector = DataDictionary.SafeGet<SAListParameter<float> >("DataPeakPEV");

            // Accumulated MER, peak MER and count vectors, kept separate from the single-result
            // vectors above.
            m_DataMERVector_Accumulated = DataDictionary.SafeGet<SAListParameter<float> >("DataMERV_Accumulated");
            m_DataPeakMERVector_Accumulated = DataDictionary.SafeGet<SAListParameter<float> >("DataPeakMERV_Accumulated");
            m_MERCountVector_Accumulated = DataDictionary.SafeGet<SAListParameter<float>>("MERCountV_Accumulated");

            m_L1PreOriginalBitsRemote = DataDictionary.SafeGet<SAListParameter<float>>("L1PreOriginalBits");
            m_L1PostOriginalBitsRemote = DataDictionary.SafeGet<SAListParameter<float>>("L1PostOriginalBits");

            // Stored and current channel-frequency-response traces, one pair for each trace set.
            m_PreviousCFRVector = DataDictionary.SafeGet<SAListParameter<float> >("RefCFRTraceStore");
            m_CurrentCFRVector = DataDictionary.SafeGet<SAListParameter<float> >("CurrentCFRTraceStore");
            m_PreviousCFR2Vector = DataDictionary.SafeGet<SAListParameter<float> >("RefCFRTrace2Store");
            m_CurrentCFR2Vector = DataDictionary.SafeGet<SAListParameter<float> >("CurrentCFRTrace2Store");
            m_IfGainAutoMan = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_IfGainOnOff = DataDictionary.SafeGet<IBooleanParameter>("IFGain");
            // Registering the IF gain on/off parameter with the restart handler ties its changes
            // to a measurement restart.
            RegisterWithRestartHandler(m_IfGainOnOff);

            //Create marker state group
            m_markerDataHandler = new MarkerDataHandler(MarkerDataHandler.MARKER_NUM, DataDictionary);
            factoryManager.Add(new MarkerParamsStateFactory(this.ScpiName, this, MarkerDataHandler.MARKER_NUM, m_markerDataHandler),true);
            m_markerDataHandler.Initialize();

            // Create BBIQ range state group
            factoryManager.Add(new BBIQRangeParamFactory(DataDictionary, false, "EVMT2"), true);	

            factoryManager.Add(new MicrowavePathStateFactory(DataDictionary), true);  
                      
        }

        /// <summary>
        /// Caches references to parameters that may be absent; SafeGet results are checked for null
        /// here. Automatic attenuation is turned off if the peak-to-mean ratio or the mechanical
        /// range optimisation parameter is missing. "Pre-Adjust Atten" is not part of that check.
        /// </summary>
        private void InitializeRefs()
        {
            //if there is no peakTomean optAttType , then autoset is disabled (m_IsAutoAtten = false)
            m_PeakToMeanRatio = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            m_OptAttenMinClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            m_PreAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            if (m_PeakToMeanRatio == null || m_OptAttenMinClip == null)
            {
                this.m_IsAutoAtten = false;
            }

            m_dataSource = DataDictionary.SafeGet<IEnumParameter>("DataSource");
            m_isCaptureBufferValid = DataDictionary.SafeGet<IBooleanParameter>("IsCaptureBufferValid");
            m_extGainPreamp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            m_extGainValueSelection = DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection");
        }
        
        private void InitializeDataObjectHandlers()
        {
            // Each timer_MER tick calls OnTick.
            timer_MER.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTick);

            // These subscriptions use m_diagAcqParamsEvents and m_profile, which are set in
            // CreateDataObjects, so that method must run first.
            m_diagAcqParamsEvents.UpdateDiagAcqData += new EventHandler(DiagDataAcqParamGroup_UpdateDiagAcqData);
            // Changes to average mode, count or state abort the running measurement and restart
            // it.
            _averageMode.ValueChanged += new EventHandler(AbortAndRestartMeas);
            _averageNumber.ValueChanged += new EventHandler(AbortAndRestartMeas);
            _averageState.ValueChanged += new EventHandler(AbortAndRestartMeas);
            RegisterWithRestartHandler(m_dataSource);
            m_profile.ValueChanged += new EventHandler(OnProfileValueChanged);
            EventHandler restartProcessResults = new EventHandler(RestartProcessResults);

            // Attenuation parameter changes reported by AttenParamFactory also abort and restart.
            // InitializeEvents is then given this measurement.
            AttenParamFactory.RestartAttenParameterValueChanged += new EventHandler(AbortAndRestartMeas);
            AttenParamFactory.InitializeEvents(this);

            // Subscribes to changes of the center frequency and the "SetupInfoBw" parameter.
            SubscribeToFrequencyChangeEvents(m_CenterFreq, DataDictionary.SafeGet<IFrequencyParameter>("SetupInfoBw"));

            // The trigger source parameter comes from the trigger factory. Its changes update the
            // trigger flags on m_macMeas.
            IEnumParameter<TriggerSource> triggerSrc = DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            triggerSrc.ValueChanged += new EventHandler(triggerSource_ValueChanged);
        }

        /// <summary>
        /// With averaging on, a change needs a full AbortAndRestart(false). With averaging off,
        /// only an APPLY_MEAS_SETUP control event is signalled.
        /// </summary>
        public void RestartProcessResults(object sender, EventArgs e)
        {
            if (this._averageState.Value)
            {
                AbortAndRestart(false);
            }
            else
            {
                SignalMeasControlEv(MeasControlEv.APPLY_MEAS_SETUP);
            }
        }

        /// <summary>
        /// Any source change resets TrigDelayComp to 0. For example, switching to External2 leaves
        /// TrigDelayComp 0, GotTrigDelay true and UseExtTrig true. Switching to RFBURST sets
        /// m_syncFrameFlag, leaves GotTrigDelay as it was and clears UseExtTrig.
        /// </summary>
        public void triggerSource_ValueChanged(object sender, EventArgs e)
        {
            m_macMeas.TrigDelayComp = 0;
            if (DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource").Value.Equals(TriggerSource.RFBURST))
            {
                // Only RFBURST sets the frame sync flag. Every other source marks the trigger
                // delay as already obtained.
                m_syncFrameFlag = true;
            }
            else
            {
                m_macMeas.GotTrigDelay = true;
            }
            // The source is read again from the dictionary. Both External and External2 count as
            // an external trigger, and every other source clears the flag.
            if (DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource").Value.Equals(TriggerSource.External2)
                    || DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource").Value.Equals(TriggerSource.External))
            {
                m_macMeas.UseExtTrig = true;
            }
            else
            {
                m_macMeas.UseExtTrig = false;
            }
        }
    }
}
