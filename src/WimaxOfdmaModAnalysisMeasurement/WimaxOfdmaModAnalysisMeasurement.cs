/*
 * Builds and wires the parameter objects, SCPI hooks and result-trace accessors for a WiMAX OFDMA
 * modulation-analysis measurement. CreateDataObjects registers a series of state factories with a
 * local StateFactoryManager over the shared DataDictionary, then caches parameters and result
 * vectors taken from that dictionary into fields. ConnectWithScpiAndSaveRecall and AddScpi adjust
 * what the SCPI tree exposes. GetCalcDataParameters combines GetXMagnifierOfTrace and
 * IsComplexTrace with per-index rules to decide, for each trace index and command type, whether a
 * CALC:DATA style request is allowed and how its X axis is scaled.
 */
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	using System;
	using BriroDor.Application;
	using BriroDor.Graph;
	using BriroDor.Hooks;
    using BriroDor.MAC;
	using BriroDor.MAC.PhysicsEnums;
	using BriroDor.Serialize;
	using BriroDor.Vsa.HardwareExtensions.Interfaces;
	using BriroDor.Vsa.Interfaces;
	using BriroDor.Types;
	using BriroDor.Data;
	using Keysight.Ccl.Api.UI;
	using Keysight.Ccl.Api.UI.Scpi;
	using Keysight.SA.Data;
	using Keysight.SA.InstInterfaces;
    using BriroDor.Physics;    

	public partial class WimaxOfdmaModAnalysisMeasurement : BriroDor.Application.MeasurementBase, IOfdmaMapChanger
    {
        #region Data Object Creation
        /// <summary>
        /// Order matters here: each factory is added to the manager before fields are cached from
        /// keys in the same DataDictionary, and the marker handler is initialized only after its
        /// factory has been added.
        /// </summary>
        private void CreateDataObjects()
        {
            // The manager is local, so the factories added below are kept only through whatever
            // the manager does with them during each Add call.
            StateFactoryManager factoryManager = new StateFactoryManager(DataDictionary, ScpiExtender);

			DiagAcqParamFactory daf = new DiagAcqParamFactory(DataDictionary, ScpiName, null);
            factoryManager.Add(daf, true);

            // Acquisition diagnostics are pinned to the SaAtMt location type and the RF input,
            // whatever the BBIQ support flag used for the trigger factory.
            m_diagAcqParamsEvents = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);
            m_diagAcqParamsEvents.PhysicsSourceLocationType = PhysicsEnums.LocationType.SaAtMt;
			m_diagAcqParamsEvents.SignalInput = global::BriroDor.Types.SignalInput.Rf; 

            DiagParamsStateFactory diagParamFactory = new DiagParamsStateFactory(DataDictionary);
            factoryManager.Add(diagParamFactory, true);

            //Add immediate action command to trigger the New Auto Map Selection
            ImmediateAction aAct = new ImmediateAction();
            // Binds the SCPI command below to FireAutoDetection as an immediate action, so sending
            // it runs the callback instead of setting a stored value.
            ImmediateActionCallBack callbackMethod = new ImmediateActionCallBack( FireAutoDetection );
            aAct.CallbackDelegate = callbackMethod;
            ScpiExtender.SetImmediateActionCommand( aAct, ":CALCulate:EVM:MAP:DETect" );

            // Trigger
            TriggerParamFactory factory = new TriggerParamFactory(
                DataDictionary,
                ScpiName,
                MeasConfig.SupportBBIQ);
            factoryManager.Add(factory, true);
                    
			// Trigger events are created before the levels are bound, so both work on the trigger
			// parameters the factory above placed in the dictionary.
			_triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
            BindTriggerLevelsToConstants();

            // BbIqRange
            factoryManager.Add(new BBIQRangeParamFactory(DataDictionary, false, ScpiName), true);            

            // Averaging parameters are looked up by name and held in fields so later code can use
            // them without repeated dictionary lookups.
            _averageMode = DataDictionary.SafeGet<IExpRepeatParameter>("Average Mode");
            _averageState = DataDictionary.SafeGet<IBooleanParameter>("Average State");
            _averageNumber = DataDictionary.SafeGet<IIntParameter>("Average Number");
            _averageCounter = DataDictionary.SafeGet<IIntParameter>("Average Counter");

            // Misc. Params (used for marshaling)
            MeasSetupParamsStateFactory mspFactory = new MeasSetupParamsStateFactory(DataDictionary);
			factoryManager.Add(mspFactory, true);

            // Radio Control
            RadioDeviceStateFactory radioFactory = new RadioDeviceStateFactory(DataDictionary);
            factoryManager.Add(radioFactory, true);

            // IqCommonParamFactory
            IQCommonParamFactory iqFactory = new IQCommonParamFactory(DataDictionary);
            factoryManager.Add(iqFactory, true);
                     
            #region Frequency Settings
            
            // An existing "Center Frequency" entry is reused so that every user of the dictionary
            // shares one object. Otherwise a new one is created and registered under that key. Its
            // save/recall name is the dictionary's Name plus ":CF", for example "Meas" gives
            // "Meas:CF".
            if (DataDictionary.Contains("Center Frequency"))
            {
                m_CenterFreq = DataDictionary.SafeGet<InputFreqSetParameter>("Center Frequency");
            }
            else
            {
                // Create center frequency exclusive parameter
                m_CenterFreq = InputFreqSetParameter.CreateInputFreqSetParameter(
                    "[:SENSe]:FREQuency", ":CENTer", m_Platform, "" + ((ISaveRecallable)DataDictionary).Name + ":CF");
                m_CenterFreq.Key = "Center Frequency";
                DataDictionary.Add("Center Frequency", m_CenterFreq);
            }
            // Display accuracy and the format string both use 11 significant places, so shown
            // values and formatted text agree.
            m_CenterFreq.Accuracy = AccuracyFactory.Complex(11);
            m_CenterFreq.FormatString = "{0:A11}Hz";
            m_CenterFreq.DisplayName = Application.ResourceCatalog.SoftpanelResources.CenterFreq;
            // The same SaveRecallType value is given to the set-point counters in
            // ConnectWithScpiAndSaveRecall.
            m_CenterFreq.SaveRecallType = 22;

            m_CenterFreq.RpgProvider = new FreqRpgProvider(DataDictionary, (ParentApplication as ApplicationBase));
            m_CenterFreq.StepProvider = new FreqStepProvider(DataDictionary, ParentApplication as ApplicationBase);
            // RF and BBIQ each keep their own limits and default taken from the platform table.
            // Setting Value to the default means every call resets the center frequency for both
            // inputs.
            IFrequencyParameter tmpParm = m_CenterFreq.GetFreqParm(SignalInput.Rf);
            tmpParm.MaxValue = Convert.ToDouble(m_Platform["FreqMax"]);
            tmpParm.MinValue = Convert.ToDouble(m_Platform["FreqMin"]);
            tmpParm.DefaultValue = Convert.ToDouble(m_Platform["CFDefault"]);
            tmpParm.Value = tmpParm.DefaultValue;

            tmpParm = m_CenterFreq.GetFreqParm(SignalInput.Bbiq);
            tmpParm.MaxValue = Convert.ToDouble(m_Platform["BbiqFreqMax"]);
            tmpParm.MinValue = Convert.ToDouble(m_Platform["BbiqFreqMin"]);
            tmpParm.DefaultValue = Convert.ToDouble(m_Platform["BbiqCFDefault"]);
            tmpParm.Value = tmpParm.DefaultValue;

            // SCPI is created only after the limits and defaults are in place, so the command is
            // registered against the final ranges.
            m_CenterFreq.CreateScpi(ScpiExtender);
                  
            #endregion

            // AttenParameterFactory
            AttenParamFactory afactory = new AttenParamFactory(DataDictionary);
            factoryManager.Add(afactory, true);

            FeGainStateFactory gainFactory = new FeGainStateFactory(DataDictionary);
            factoryManager.Add(gainFactory, true);

            // Application-specific override of attenuator params, editable from the dialog
            ((IBooleanParameter)DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto")).DefaultValue
                = false;
            ((IBooleanParameter)DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto")).Value
                = false;  

            // Cache data objects related to front end gain and attenuation
            m_MechAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            // Cached handles to attenuation, gain and peak-power parameters. Each key must already
            // exist, having been created by the factories added above.
            m_AutoCalcMechAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
            m_ElecAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            m_AutoCalcElecAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_ElecAttenOnOff = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_ElecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            m_ElecAttenAvailable = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            m_TotalAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            m_EnforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_FeGain = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            m_FeGainMode = DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            m_MPAdapterPreamp = DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");
            m_peakPowerHolder = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

            // PreselectorParamFactory
            PreselectorParamStateFactory preselFactory = new PreselectorParamStateFactory(DataDictionary);
            factoryManager.Add(preselFactory, true);
            // The "as" cast leaves m_PreselAdjust null if the entry is not an IFrequencyParameter,
            // so users of the field must allow for null.
            m_PreselAdjust = DataDictionary["Preselector Adjust"] as IFrequencyParameter;
            // Register for preselector changes
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

            // MicrowavePathStateFactory
            MicrowavePathStateFactory mpFactory = new MicrowavePathStateFactory(DataDictionary);
            factoryManager.Add(mpFactory, true);

            // DisplayParams
            DisplayParamsStateFactory dpFactory = new DisplayParamsStateFactory();
            factoryManager.Add(dpFactory, true);

            // XScaleParamsStateFactory (for map view)
            XScaleParamsStateFactory xsFactory = new XScaleParamsStateFactory(DataDictionary);
            factoryManager.Add(xsFactory, true);

            // YScaleParamsStateFactory (for mapview)
            YScaleParamsStateFactory ysFactory = new YScaleParamsStateFactory(DataDictionary);
            factoryManager.Add(ysFactory, true);

            ResultsStateFactory resultsFactory = new ResultsStateFactory();
            factoryManager.Add(resultsFactory, true);

			MapViewParametersStateFactory mapViewparamsFactory = new MapViewParametersStateFactory();
			factoryManager.Add(mapViewparamsFactory, true);

            // using Demod waveform  changes 
            m_ResultsVectors
                = DDUtil.SafeGet<SAListParameterArray<float>>(DataDictionary, "MeasReadFetch");
            m_IqTraceVector 
                = m_ResultsVectors[8];
            m_IPolarVector = DataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasI");
            m_QPolarVector = DataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasQ");
            m_SymbolErrorVec 
                = DataDictionary.SafeGet<SAListParameter<float>>("ResSymbolErrorVec");
            m_SymbolPowerVec 
                = DataDictionary.SafeGet<SAListParameter<float>>("ResSymbolPowerVec");

            m_SymbolErrorInDBVec = m_ResultsVectors[2];
            m_RmsSymbolErrorInDBVec = m_ResultsVectors[3];
            m_RmsSymbolErrorSymbolInDBVec = m_ResultsVectors[4];
            m_SymbolPowerInDBMVec = m_ResultsVectors[5];
            m_RmsSymbolPowerInDBMVec = m_ResultsVectors[6];
            m_RmsSymbolPowerSymbolInDBMVec = m_ResultsVectors[7];
            m_AbsSpecFlatnessVec = m_ResultsVectors[9];
            m_DiffSpecFlatnessVec = m_ResultsVectors[12];
            m_SpectrumTrace = m_ResultsVectors[19];
			// Slots 19, 20 and 17 are given explicit Keys so they can be identified by name
			// instead of by their position in the array.
			m_SpectrumTrace.Key = "ResSpectrumTrace";
            m_WaveformTrace = m_ResultsVectors[20];
			m_WaveformTrace.Key = "ResWaveformTrace";
            m_ResultsVectors[17].Key = "ResBurstInfo";

            // The handler is built first because the marker factory takes it as an argument.
            // Initialize runs only after the factory has been added.
            m_markerDataHandler = new WimaxOfdmaModAnalysisMarkerDataHandler(WimaxOfdmaModAnalysisMarkerDataHandler.MARKER_NUM, DataDictionary);
            ModAnalysisMarkerParamsStateFactory markerFactory = new ModAnalysisMarkerParamsStateFactory(this, WimaxOfdmaModAnalysisMarkerDataHandler.MARKER_NUM, m_markerDataHandler
                ); 
            factoryManager.Add(markerFactory, true);
            m_markerDataHandler.Initialize();
        }

        private void BindTriggerLevelsToConstants()
        {
            TriggerParamFactory.BindStepAndRpgProvidersToConstants(_dataDictionary, "BBIQ Mag Trigger Level", true);

            TriggerParamFactory.BindStepAndRpgProvidersToConstants(_dataDictionary, "BBIQ I Trigger Level", false);

            TriggerParamFactory.BindStepAndRpgProvidersToConstants(_dataDictionary, "BBIQ Q Trigger Level", false);

            TriggerParamFactory.BindStepAndRpgProvidersToConstants(_dataDictionary, "BBIQ I Input Trigger Level", false);

            TriggerParamFactory.BindStepAndRpgProvidersToConstants(_dataDictionary, "BBIQ Q Input Trigger Level", false);

            TriggerParamFactory.BindStepAndRpgProvidersToConstants(_dataDictionary, "BBIQ Aux Mag Trigger Level",true);
        }
        
        #endregion
        
        #region SCPI and Save/Recall

        /// <summary>
        /// Passing null for both the command and the query detaches these inherited counters from
        /// SCPI. They still get a save/recall type and readable keys.
        /// </summary>
        private void ConnectWithScpiAndSaveRecall()
        {
            // Tweak the inherited parameters for average counter and set points, since those
            // function as the hidden reset counters.
            _numSetPoints.SaveRecallType = 22;
            ScpiExtender.SetScpiCommand(_numSetPoints, null);
            ScpiExtender.SetScpiQuery(_numSetPoints, null);
            _numSetPoints.Key = "Number of Set Points";
            
            _setPointCounter.SaveRecallType = 22;
            ScpiExtender.SetScpiCommand(_setPointCounter, null);
            ScpiExtender.SetScpiQuery(_setPointCounter, null);
            _setPointCounter.Key = "Set Point Counter";            
        }
        
        #endregion
		
		#region Storing Bebop
		
        /// <summary>
        /// The base tree is built first, then the diagnostic Bebop store commands are added under
        /// this measurement's ScpiName. They are wired to three string-parameter handlers, and the
        /// last handler slot is left null.
        /// </summary>
        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);
            
			StoreBebopInfo.AddDiagStoreBebopCommands(
                theTree, 
                ScpiName, 
                new StoreBebopInfo.ImmediateCommandWithStringParam(this.StoreBebopParams), 
                new StoreBebopInfo.ImmediateCommandWithStringParam(this.StoreBebopOutputs), 
                new StoreBebopInfo.ImmediateCommandWithStringParam(this.StoreBebopInputsAscii), 
                null);
		}
		
        #endregion
        
        #region Measurement Helpers
        
        /// <summary>
        /// Creates the MEAS/READ/FETCH handler with NUM_OF_MEAS_TRACES results. Each query is
        /// answered through the UpdateMeasReadFetchData callback.
        /// </summary>
        private void CreateMeasReadFetch()
        {
            _measReadFetch = new MeasReadFetch(
                ScpiName, 
				//creates measurement result 
                NUM_OF_MEAS_TRACES, 
                true, 
                new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));
        }
        
        /// <summary>
        /// Both out values are computed for every index, even one later reported as unavailable, so
        /// callers always get defined values.
        /// </summary>
        protected override bool GetCalcDataParameters(
            CalcDataCommandType commandType, 
            int index,
            out double xMagnifier,
            out bool isComplex)
        {
            xMagnifier = GetXMagnifierOfTrace(index);
            isComplex = IsComplexTrace(index);
            
            //////////////////////////////
            // Any Trace available through fetch and read
            bool avail = index >= 0 && index < NUM_OF_MEAS_TRACES;
            // Read-only traces
            bool readOnly = (index == (int)OfdmaModAnalysisTrace.m_PreFftMask
                || index == (int)OfdmaModAnalysisTrace.m_SpecFlatnessDifferenceTrace
                || index == (int)OfdmaModAnalysisTrace.m_SpecFlatnessTrace
                || index == (int)OfdmaModAnalysisTrace.m_OfdmaModMarkerTable
                || index == (int)OfdmaModAnalysisTrace.m_MapViewYAxis);
            
            // Write-only traces 
            bool writeOnly = (readOnly || index == (int)OfdmaModAnalysisTrace.m_Iqdata);
            
            //////////////////////////////
            // Apply logic
            avail &= !(commandType == CalcDataCommandType.Read && readOnly);
            // Example: the Iqdata index is refused for Write because it is in the second set, but
            // a Read is allowed because it is not in the first set. The five listed traces are
            // refused for both Read and Write.
            avail &= !(commandType == CalcDataCommandType.Write && writeOnly);

            return avail;
        }

        /// <summary>
        /// Returns the factor that turns sample indices into X-axis units for the trace. I/Q data
        /// uses the acquisition sample time and the waveform trace uses "SetupSamplingInterval".
        /// All other traces stay at 1.
        /// </summary>
        protected virtual double GetXMagnifierOfTrace(int index)
        {
            double magnifier = 1.0;
            if (index == (int)OfdmaModAnalysisTrace.m_Iqdata)
            {
                // Example: a SampleTime of 1e-7 gives a magnifier of 1e7, which is the sample
                // rate.
                magnifier = 1 / m_OfdmaAcquitionMacMeas.SampleTime;
            }
            else if (index == (int)OfdmaModAnalysisTrace.m_WaveformTrace)
            {
                // Compute X-axis scaling for resulting waveform
                double samplingInterval = DDUtil.ExtractDoubleVal(
                    DataDictionary, 
                    "SetupSamplingInterval");
                // Double division, so an interval of 0 gives positive infinity instead of throwing
                // an exception.
                magnifier = 1 / samplingInterval;
            }
            else
            {
                magnifier = 1.0;
            }
            return magnifier;
        }

        /// <summary>
        /// Only the I/Q data and spectrum traces are reported as complex. Every other index,
        /// including ones out of range, is treated as real.
        /// </summary>
        protected virtual bool IsComplexTrace(int index)
        {
            bool isComplex;
            switch (index)
            {	
			case (int)OfdmaModAnalysisTrace.m_Iqdata:
            case (int)OfdmaModAnalysisTrace.m_SpectrumTrace:
                isComplex = true;
                break;
            default:
                isComplex = false;
                break;
            }
            return isComplex;
        }
        #endregion
    }
}
