/*
 * Sets up the WiMAX OFDMA modulation analysis measurement. It builds two MAC engines of one class:
 * one for spectrum and EVM, and one for RCE-and-power acquisition. It also builds shared IQ and
 * swept acquisition handlers and the ranging operations that run on them, registers burst-map and
 * result serializers, reserves the trace buffers, and ties parameter changes to restart or
 * reprocess handlers. Setup and event methods use the fields that ConstructRelationWithMac and
 * InitializeRefs fill, so those two must run first. On each setup pass, OnSetup clears averaging,
 * applies outputs, ranging and trigger settings to the acquisition engine, runs the setup
 * assistant, and then calls the engine's Setup.
 */
namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Agilent.Common.MemoryManager;
    using BriroDor.Application;
    using BriroDor.BackusDsp;
    using BriroDor.Data;
    using BriroDor.Dsp;
    using BriroDor.Graph;
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements.DemodOfdma;
    using BriroDor.Measurements.MeasurementOperation;
    using BriroDor.Measurements.Misc;
    using BriroDor.MAC;
    using BriroDor.Serialize;
    using BriroDor.Types;
    using BriroDor.Utils;

    using Matlab = Agilent.Physics.Matlab;
    using UnitType = BriroDor.Dsp.UnitType;
    using System.Linq;    
    using BriroDor.MAC;
    using Keysight.SA.Data;

    /// <summary>
    /// Implement Wimax OFDMA Modulation Analysis
    /// </summary>
    public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
    {
        #region MAC

        /// <summary>
        /// Construct OfdmaModAccMacMeas
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            // One factory instance creates all four MAC objects in this method: the two engines
            // and the two shared sync handlers.
            MacFactory macFactory = MacMetaFactory.Create();

            // Spectrum and EVM engine, named under appName plus "/BebopHandling". The explicit
            // cast throws if the factory returns an object of another type.
            this.m_OfdmaModAccMacMeas = (WiMaxOfdmaModAccMac)macFactory.CreateMeasurement(
                "BriroDor.MAC.WiMaxOfdmaModAccMac",
                appName + "/BebopHandling",
                "MeasScience",
                WiMaxOfdmaModAccMac.WiMaxModAccMode.Mode_SpectrumAndEvm);

            // Every MAC object built here is given the same array manager observer as this
            // measurement.
            this.m_OfdmaModAccMacMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            // The acquisition cap uses the same constant that OnAllocateArraySegments uses as the
            // capacity of m_WaveformTrace_Copy.
            this.m_OfdmaModAccMacMeas.MaxAcqPoints = WAVE_RESULTS_CONDUCTOR_MAX_POINTS;
            // Each engine has its own Completed and Aborted handlers, so completion of the
            // spectrum/EVM engine and of the acquisition engine are handled separately.
            this.m_OfdmaModAccMacMeas.Completed += new EventHandler(this.ModAccMacCompleted);
            this.m_OfdmaModAccMacMeas.Aborted += new EventHandler(this.ModAccMacAborted);

            // The same engine class is used in Mode_RceAndPower under "/Acquisition". This is the
            // engine that OnSetup, TriggerUtils and the setup assistant configure.
            this.m_OfdmaAcquitionMacMeas = (WiMaxOfdmaModAccMac)macFactory.CreateMeasurement(
                "BriroDor.MAC.WiMaxOfdmaModAccMac",
                appName + "/Acquisition",
                "MeasScience",
                WiMaxOfdmaModAccMac.WiMaxModAccMode.Mode_RceAndPower);

            m_OfdmaAcquitionMacMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            m_OfdmaAcquitionMacMeas.MaxAcqPoints = WAVE_RESULTS_CONDUCTOR_MAX_POINTS;
            this.m_OfdmaAcquitionMacMeas.Completed += new EventHandler(this.AcqMacCompleted);
            this.m_OfdmaAcquitionMacMeas.Aborted += new EventHandler(this.AcqMacAborted);

            // Test mode is switched off on both engines before either is initialized.
            m_OfdmaModAccMacMeas.Variables["Bebop Test Mode"].Value = false;
            m_OfdmaAcquitionMacMeas.Variables["Bebop Test Mode"].Value = false;

            // The host name from these factories is passed to both sync handlers and to the
            // dedicated IQAcqHandler created below.
            IPhysicsRequestFactories requestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            // The auto-ranging flag is fetched before the sync handlers are created because the
            // else branch below clears it.
            m_isAutoRangingEnabled = this._dataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");

            this.m_commonIqAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", requestFactories.HostName);
            this.m_commonSweptAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler", appName, "MeasScience", requestFactories.HostName);
            // If either handler is missing, no ranging operation is created and auto ranging is
            // turned off instead.
            if (m_commonSweptAcq != null && m_commonIqAcq != null)
            {
                m_commonIqAcq.AddParentArrayManagerObserver(this.ArrayManagerObserver);
                m_commonSweptAcq.AddParentArrayManagerObserver(this.ArrayManagerObserver); 
                // Front-end gain and RF input power ranging operations are built when available,
                // and the attenuator always.
                if (IoUtils.AutoFeGainAvailable())
                {
                    // Front-end gain ranging runs on the swept handler.
                    m_AutoFeGainMop = new AutoFeGain(m_commonSweptAcq, _dataDictionary);
                }
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    // RF input power ranging runs on the IQ handler.
                    m_autoPowerRangingMop = new AutoPowerRanging( m_commonIqAcq, _dataDictionary);
                }
                {
                    // The platform's LOCanSweep entry chooses the handler for the attenuator. With
                    // false it uses the IQ handler; with true it uses the swept handler.
                    bool loCanSweep = (bool)_platformDatabase["LOCanSweep"];
                    if (!loCanSweep)
                    {
                        m_AutoAttenMop = new AutoAttenuator(m_commonIqAcq, this.DataDictionary);
                        AssertUtil.DebugAssert("Unable to create m_AutoAttenMop in WimaxModAnalysisMeas.",
                            this.m_AutoAttenMop != null);
                    }
                    else
                    {
                        m_AutoAttenMop = new AutoAttenuator(m_commonSweptAcq, this.DataDictionary);
                        AssertUtil.DebugAssert("Unable to create m_AutoAttenMop in WimaxModAnalysisMeas.",
                            this.m_AutoAttenMop != null);
                    }
                }
            }
            else
            {
                // With no shared handlers there is nothing for ranging to run on, so the enabled
                // flag is forced to false.
                m_isAutoRangingEnabled.Value = false;
            }

            // The acquisition engine gets its own new IQAcqHandler, separate from m_commonIqAcq,
            // and passes it to Initialize. The spectrum/EVM engine is initialized with null and
            // receives the Bebop server instead.
            var acqMac = new IQAcqHandler(requestFactories.HostName);
            acqMac.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            this.m_OfdmaAcquitionMacMeas.Initialize(acqMac);

            // The server is assigned before Initialize(null) so that the engine already has it
            // during initialization.
            this.m_OfdmaModAccMacMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            this.m_OfdmaModAccMacMeas.Initialize(null);

            // The setup assistant is bound to the acquisition engine. ResetMacParametersOnSetup
            // runs it before that engine's Setup.
            m_setupAssistant = new SetupAssistant(this, m_OfdmaAcquitionMacMeas);

            if (IoUtils.RFInputPowerRangingAvailable)
            {
                // Uses the same availability check as the power-ranging operation above, so the
                // range-assign operation is added only where RF input power ranging exists.
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }
        }

        #endregion

        #region Serialization
        /// <summary>
        /// Adds new OMF and SCP map serializers with Add and does not check for existing entries.
        /// InitializeMapSerializers is the variant that reuses or replaces entries already present.
        /// </summary>
        private void CreateMapSerializer()
        {
            WiMaxOfdmaOmfSerializer omfMapSerializer = new WiMaxOfdmaOmfSerializer(DataDictionary);
            WiMaxOfdmaScpSerializer scpMapSerializer = new WiMaxOfdmaScpSerializer(DataDictionary);

            DataSerializers.Add(DataContainerType.FileOmf, omfMapSerializer);
            DataSerializers.Add(DataContainerType.FileScp, scpMapSerializer);
        }

        /// <summary>
        /// Construct Measurement Result Serializer.
        /// </summary>
        private void ConstructMeasResult()
        {
            // Names passed to the EVM result serializer together with DataDictionary. Several of
            // them, such as "Radio Device", "SetupInfoBw", "SetupCaptureInterval" and
            // "SetupMeasOffset", are the same keys this file reads from the data dictionary.
            string[] resultNames = 
            {
                "Center Frequency",
                    "Radio Device",
                    "TotalAtten",
                    "Electrical Atten Bypass",
                    "Electrical Atten",
                    "Electrical Atten Auto",
                    "Electrical Atten State",
                    "Mechanical Atten",
                    "Mechanical Atten Auto",
                    "IFGain",
                    "IFGainAuto",
                    "Internal Preamp",
                    "Internal Preamp Band",
                    "Internal Preamp Mode",
                    "PreampHighBandGainDb",
                    "PreampLowBandGainDb",

                    "TriggerSource",
                    "Video Trigger Delay",
                    "Video Trigger Delay State",
                    "Video Trigger Level",
                    "Video Trigger Slope",

                    "Line Trigger Delay",
                    "Line Trigger Delay State",
                    "Line Trigger Level",
                    "Line Trigger Slope",

                    "External1 Trigger Delay",
                    "External1 Trigger Delay State",
                    "External1 Trigger Level",
                    "External1 Trigger Slope",

                    "External2 Trigger Delay",
                    "External2 Trigger Delay State",
                    "External2 Trigger Level",
                    "External2 Trigger Slope",

                    "RFBurst Trigger Delay",
                    "RFBurst Trigger Delay State",
                    "RFBurst Trigger Level Abs",
                    "RFBurst Trigger Level Rel",
                    "RFBurst Trigger Level Type",
                    "RFBurst Trigger Slope",

                    "Periodic Timer Offset",
                    "Periodic Timer Period",
                    "Periodic Timer Sync Source",
                    "Periodic Timer Trigger Delay",
                    "Periodic Timer Trigger Delay State",

                    "Automatic Trigger Time",
                    "Automatic Trigger Time State",
                    "Trigger Holdoff",
                    "Trigger Holdoff State",

                    "WimaxOfdmaRadioStd",
                    "WimaxOfdmaPredefY05",
                    "WimaxOfdmaPredefWiBro",

                    "WimaxOfdmaFFTSize",
                    "WimaxOfdmaBwRatioFraction",
                    "WimaxOfdmaGuardIntervalFraction",

                    "WimaxOfdmaFrameDuration",
                    "WimaxOfdmaDownlinkRatio",

                    "SetupInfoBw",
                    
                    "SetupCaptureInterval",
                    
                    "SetupMeasOffset",
                    "SetupBurstMapSelect",
                    "SetupCustomMapName",
                    "SetupAutoDetectCodingType",
                    "SetupBurstAnalysisMethod",
                    "SetupUseDefinedBoostingLevel",
                    
                    "SetupZoneNumber",
                    "SetupZoneOffset",
                    "SetupZoneOffsetAuto",
                    "SetupZoneInterval",
                    "SetupZoneIntervalAuto",

                    "SetupDataBurstSelect",
                    "PanelDataBurstSelectIndex",
                    "PanelDataBurstSelectState",
                    "SetupSingleBurstSubChanOffsetBs",
                    "SetupSingleBurstSubChanOffsetMs",
                    "SetupSingleBurstSubChanIntervalBs",
                    "SetupSingleBurstSubChanIntervalMs",
                    "SetupSingleBurstSymbolOffsetBs",
                    "SetupSingleBurstSymbolOffsetMs",
                    "SetupSingleBurstSymbolIntervalBs",
                    "SetupSingleBurstSymbolIntervalMs",
                    "SetupSingleBurstShapeBs",
                    "SetupSingleBurstShapeMs",
                    "SetupSingleBurstModTypeBs",
                    "SetupSingleBurstModTypeMs",
                    "SetupUniformZoneModTypeBs",
                    "SetupUniformZoneModTypeMs",
                    "SetupSpecFlatnessMeasInterval",
                    
                    "SetupPreambleIndex",
                    "SetupUsePreambleIndex",
                    "SetupIDCell",
                    "SetupSegment",
                    "SetupSubChanGroupBitMask",
                    "SetupPermBase",
                    "SetupPilotInRceResult",
                    "SetupSpectrumInvertion",
                    "SetupSymbolTimingAdjust",
                    "SetupPilotTrackAmplitude",
                    "SetupPilotTrackPhase",
                    "SetupPilotTrackTiming",
                    
                    "SetupEqualizerTraining",

                    "SetupScpiNumberOfBursts",
                    "SetupScpiSelectedBurstNumber",
                    "SetupActualMeasRange",
                    "SetupSamplingInterval",
                    
                    "ParamRegionOffsetInSymbol",
                    "ParamRegionIntervalInSymbol",
                    "ParamRegionOffsetInTime",
                    "ParamRegionIntervalInTime",
            };

            // The serializer receives the data object's SyncRoot, the application's SCPI name and
            // the tag "EVM", in addition to the name list.
            WimaxOfdmaModAnalysisResultSerializer evmSerializer = new WimaxOfdmaModAnalysisResultSerializer(DataObject.SyncRoot,
                resultNames,
                DataDictionary, 
                this.ParentApplication.ApplicationInfo.ScpiName,
                "EVM");

            // Registered under the plain File container type, apart from the OMF and SCP map
            // serializers.
            DataSerializers.Add(DataContainerType.File, evmSerializer);
        }

        #endregion

        /// <summary>
        /// Initialize the measurement
        /// </summary>
        protected override void Initialize()
        {
            // Base initialization runs first, and the display title and map serializers are then
            // set on top of it.
            base.Initialize();

            this._viewAdapter.InitializeDisplayTitle("Modulation Analysis", MeasurementViewAdapter.DisplayTitleScpi.z_WimaxModAnalysisMeasurement);
            // Makes sure OMF and SCP map serializers of the right types exist each time the
            // measurement initializes.
            InitializeMapSerializers();
        }

        /// <summary>
        /// Handles each of the FileOmf and FileScp keys the same way. If the key is absent, a new
        /// serializer is added. If the key holds the expected type, it is kept. If it holds any
        /// other type, it is replaced in place. New serializers use the parent application's data
        /// dictionary.
        /// </summary>
        private void InitializeMapSerializers()
        {
            // Contains is checked first so the indexer is read only for a key that is present.
            // Otherwise serializer stays null and falls to the Add branch.
            IDataSerializer serializer = (_dataSerializers.Contains((DataContainerType)DataContainerType.FileOmf)) ?
                _dataSerializers[DataContainerType.FileOmf] : null;

            WiMaxOfdmaOmfSerializer omfMapSerializer = serializer as WiMaxOfdmaOmfSerializer;
            if (serializer != null)
            {
                if (omfMapSerializer == null) // Serializer is something else that just happens to have the same name.
                {
                    omfMapSerializer = new WiMaxOfdmaOmfSerializer(_parentApp.DataDictionary);
                    _dataSerializers[DataContainerType.FileOmf] = omfMapSerializer;
                }
                // otherwise it's already there
            }
            else // add a new serializer
            {
                omfMapSerializer = new WiMaxOfdmaOmfSerializer(_parentApp.DataDictionary);
                _dataSerializers.Add(DataContainerType.FileOmf, omfMapSerializer);
            }

            // The same reuse-or-replace logic as above, applied to the SCP key.
            serializer = (_dataSerializers.Contains((DataContainerType)DataContainerType.FileScp)) ?
                _dataSerializers[DataContainerType.FileScp] : null;

            WiMaxOfdmaScpSerializer scpMapSerializer = serializer as WiMaxOfdmaScpSerializer;
            if (serializer != null)
            {
                if (scpMapSerializer == null) // Serializer is something else that just happens to have the same name.
                {
                    scpMapSerializer = new WiMaxOfdmaScpSerializer(_parentApp.DataDictionary);
                    _dataSerializers[DataContainerType.FileScp] = scpMapSerializer;
                }
                //otherwise it's already there
            }
            else // add a new serializer
            {
                scpMapSerializer = new WiMaxOfdmaScpSerializer(_parentApp.DataDictionary);
                _dataSerializers.Add(DataContainerType.FileScp, scpMapSerializer);
            }
        }

        // initialize parameters and other references
        private void InitializeRefs()
        {
            // These "as" casts yield null when the key is absent or holds another parameter type.
            // The check below tests only the first two of them.
            this.m_PeakToMeanRatio = base.DataDictionary["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;
            this.m_OptAttenMinClip = base.DataDictionary["Optimize Mechanical Atten Range"] as IEnumParameter;
            this.m_PreAdjustAtten = base.DataDictionary["Pre-Adjust Atten"] as
                IEnumParameter;
            this.m_RFInputRange = base.DataDictionary["RF Input Range"] as IBooleanParameter;

            // Auto ranging depends on the peak-to-mean ratio and the mechanical-attenuation range
            // parameters. If either is missing, it is disabled instead of failing later.
            if (m_PeakToMeanRatio == null || m_OptAttenMinClip == null)
            {
                m_isAutoRangingEnabled.Value = false;
            }

            // Reference oscillator, external frequency, RF input and coupling parameters are kept
            // so InitializeDataObjectHandlers can subscribe AbortAndRestartMeas to them.
            this.m_refOscSrc = base.DataDictionary["Reference Oscillator"] as IEnumParameter;
            this.m_refFreq = base.DataDictionary["Ext. FreqRef"] as IFrequencyParameter;
            this.m_rfSignalInput = base.DataDictionary["RF Signal Input"] as IEnumParameter;
            this.m_inputCoupling = base.DataDictionary["Input Coupling"] as IEnumParameter;

            GetReferenceOfExtGains();
        }

        /// <summary>
        /// Allocate array segments
        /// </summary>
        protected override void OnAllocateArraySegments(object sender, EventArgs args)
        {
            // Base segments are allocated first, and then this measurement's own buffers.
            base.OnAllocateArraySegments(sender, args);
           

            // Most buffers follow one pattern: reserve the full capacity, then Resize(0), so each
            // starts empty with room to grow up to that capacity.
            AllocSegment<float>(m_WaveformTrace_Copy, WAVE_RESULTS_CONDUCTOR_MAX_POINTS);
            m_WaveformTrace_Copy.Resize(0);

            // The spectrum copy reserves 131072 floats.
            AllocSegment<float>(m_SpectrumTrace_Copy, 131072);
            m_SpectrumTrace_Copy.Resize(0);

            // Unlike the other buffers, the two flatness offset buffers keep their full length of
            // 168 and 15 elements after allocation.
            AllocSegment<float>(m_SpectralFlatnessOffsetResults, 168);
            m_SpectralFlatnessOffsetResults.Resize(168);

            AllocSegment<float>(m_SpectralFlatnessOffsetResultsDigest, 15);
            m_SpectralFlatnessOffsetResultsDigest.Resize(15);

            // spectrum mask arrays
            AllocSegment<float>(m_AbsSpecLowerMaskDoubleArray, 2048);
            this.m_AbsSpecLowerMaskDoubleArray.Resize(0);
            
            AllocSegment<float>(m_AbsSpecUpperMaskDoubleArray, 2048);
            this.m_AbsSpecUpperMaskDoubleArray.Resize(0);

            AllocSegment<float>(m_DiffSpecLowerMaskDoubleArray, 2048);
            this.m_DiffSpecLowerMaskDoubleArray.Resize(0);

            AllocSegment<float>(m_DiffSpecUpperMaskDoubleArray, 2048);
            this.m_DiffSpecUpperMaskDoubleArray.Resize(0);

            // The two mask arrays each reserve 2 * 512 = 1024 floats.
            AllocSegment<float>(m_negMaskArray, 2 * 512);
            this.m_negMaskArray.Resize(0);

            AllocSegment<float>(m_posMaskArray, 2 * 512);
            this.m_posMaskArray.Resize(0);

            AllocSegment<float>(m_SymbolRceArray, MaxSubCarrierSymbolNumber);
            this.m_SymbolRceArray.Resize(0);

            AllocSegment<float>(m_SymbolEvmArray, MaxSubCarrierSymbolNumber);
            this.m_SymbolEvmArray.Resize(0);

            // IQ chip, IQ reference, demod bit and IQ display buffers each reserve 2048 * 400 =
            // 819,200 floats.
            AllocSegment<float>(m_IqChipsArray, 2048 * 400);
            this.m_IqChipsArray.Resize(0);

            AllocSegment<float>(m_iqRefArray, 2048 * 400);
            this.m_iqRefArray.Resize(0);

            AllocSegment<float>(m_AbsSpecFlatnessArray, 2048);
            this.m_AbsSpecFlatnessArray.Resize(0);

            // Reserves 2047 floats, one fewer than the 2048 for m_AbsSpecFlatnessArray.
            AllocSegment<float>(m_DiffSpecFlatnessArray, 2047);
            this.m_DiffSpecFlatnessArray.Resize(0);

            // Per-burst EVM reserves 32 entries. The burst power copies below reserve
            // MaxBurstNumber entries.
            AllocSegment<float>(m_EvmPerBurstArray, 32);
            this.m_EvmPerBurstArray.Resize(0);

            AllocSegment<float>(m_StatePosArray, MaxSubCarrierSymbolNumber);
            this.m_StatePosArray.Resize(0);

            AllocSegment<float>(m_SymbolPowerInDBMArray, MaxSubCarrierSymbolNumber);
            this.m_SymbolPowerInDBMArray.Resize(0);

            AllocSegment<float>(m_SymbolPowerArray, MaxSubCarrierSymbolNumber);
            this.m_SymbolPowerArray.Resize(0);

            AllocSegment<float>(m_BurstPower_Copy, MaxBurstNumber);
            this.m_BurstPower_Copy.Resize(0);

            AllocSegment<float>(m_BurstPilotPower_Copy, MaxBurstNumber);
            this.m_BurstPilotPower_Copy.Resize(0);

            AllocSegment<float>(m_RmsEvmVsSubcarrArray, MaxSubCarrierSymbolNumber);
            this.m_RmsEvmVsSubcarrArray.Resize(0);

            AllocSegment<float>(m_RmsEvmVsSymboArray, MaxSubCarrierSymbolNumber);
            this.m_RmsEvmVsSymboArray.Resize(0);

            AllocSegment<float>(m_RmsPowerVsSubcarrArray, MaxSubCarrierSymbolNumber);
            this.m_RmsPowerVsSubcarrArray.Resize(0);

            AllocSegment<float>(m_RmsPowerVsSymbolArray, MaxSubCarrierSymbolNumber);
            this.m_RmsPowerVsSymbolArray.Resize(0);

            AllocSegment<float>(m_DemodBitV, 2048 * 400);
            this.m_DemodBitV.Resize(0);

            AllocSegment<float>(m_IqDispTrace, 2048 * 400);
            this.m_IqDispTrace.Resize(0);

            AllocSegment<float>(m_ITrace, MaxSubCarrierSymbolNumber);
            this.m_ITrace.Resize(0);

            AllocSegment<float>(m_QTrace, MaxSubCarrierSymbolNumber);
            this.m_QTrace.Resize(0);

            // Preamble frequency error is sized by MaxSubCarrierNumber and CPE by MaxSymbolNumber,
            // while the per-symbol traces above use MaxSubCarrierSymbolNumber.
            AllocSegment<float>(m_PmblFreqErrorD, MaxSubCarrierNumber);
            this.m_PmblFreqErrorD.Resize(0);

            AllocSegment<float>(m_CpeD, MaxSymbolNumber);
            this.m_CpeD.Resize(0);

            // The raw waveform buffer reserves 8,000,000 floats, and no Resize call follows it.
            AllocSegment<float>(m_waveformData, 8000000);
        }

        /// <summary>
        /// Connects parameter and diagnostic events to one of three reactions: full
        /// abort-and-restart, the base restart handler, or reprocessing of existing results. It
        /// reads fields set by InitializeRefs and ConstructRelationWithMac.
        /// </summary>
        private void InitializeDataObjectHandlers()
        {
            // A diagnostic acquisition data update aborts the current run and restarts it.
            this.m_diagAcqParamsEvents.UpdateDiagAcqData += AbortAndRestartMeas;

            // Video and software decimation changes go through the base restart handler.
            var videoDecimation = base.DataDictionary.SafeGet<IIntParameter>("VideoDecimation");
            RegisterWithRestartHandler(videoDecimation);

            var softwareDecimation = base.DataDictionary.SafeGet<IIntParameter>("SoftwareDecimation");
            RegisterWithRestartHandler(softwareDecimation);

            IEnumParameter wimaxOfdmaBwRatioEnum = base.DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaBwRatioEnum");
            IListParameter wimaxOfdmaBwRatioFraction = base.DataDictionary.SafeGet<IListParameter>("WimaxOfdmaBwRatioFraction");
            IIntParameter wimaxOfdmaFFTSize = base.DataDictionary.SafeGet<IIntParameter>("WimaxOfdmaFFTSize");
            IFrequencyParameter panelInfoBw = base.DataDictionary.SafeGet<IFrequencyParameter>("SetupInfoBw");
            IEnumParameter wimaxOfdmaPredefY05 = base.DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaPredefY05");
            IEnumParameter wimaxOfdmaPredefWiBro = base.DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaPredefWiBro");
            IEnumParameter<RadioDevice> m_radioDevExpect = (IEnumParameter<RadioDevice>)this.DataDictionary["Radio Device"];
            IEnumParameter wimaxOfdmaRadioStd = base.DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaRadioStd");
            IEnumParameter wimaxOfdmaGuardIntervalEnum = base.DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaGuardIntervalEnum");
            IListParameter wimaxOfdmaGuardIntervalFraction = base.DataDictionary.SafeGet<IListParameter>("WimaxOfdmaGuardIntervalFraction");
            IIntParameter captureIntervalParam = base.DataDictionary.SafeGet<IIntParameter>("SetupCaptureInterval");

            // The averaging mode, number and state, the RF input range and the reference
            // oscillator source are registered with the same restart handler.
            RegisterWithRestartHandler(_averageMode);
            RegisterWithRestartHandler(_averageNumber);
            RegisterWithRestartHandler(_averageState);
            RegisterWithRestartHandler(m_RFInputRange);
            RegisterWithRestartHandler(m_refOscSrc);

            // Touching the mechanical-attenuation range parameter calls
            // OptAttenMinClip_DataTouched, which is not one of the restart handlers used here.
            this.m_OptAttenMinClip.DataTouched += OptAttenMinClip_DataTouched;

            // Measurement offset, fast resampler and preamble sync ratio changes go to
            // RestartProcessResults. Attenuation, input-path and frequency reference changes below
            // go to AbortAndRestartMeas instead.
            EventHandler handler = RestartProcessResults;  
            IIntParameter setupMeasOffsetParam = base.DataDictionary.SafeGet<IIntParameter>("SetupMeasOffset");
            IIntParameter setupSelectedWimaxZoneNumberParam = base.DataDictionary.SafeGet<IIntParameter>("SetupZoneNumber");
            IEnumParameter setupWimaxBurstAnalysisMethodParam = base.DataDictionary.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
            IEnumParameter setupBurstMapSelectParam           = base.DataDictionary.SafeGet<IEnumParameter>("SetupBurstMapSelect");
            IIntParameter setupZoneOffsetParam = base.DataDictionary.SafeGet<IIntParameter>("SetupZoneOffset");
            IIntParameter setupZoneIntervalParam = base.DataDictionary.SafeGet<IIntParameter>("SetupZoneInterval");
            IBooleanParameter useFastResamplerParam = base.DataDictionary.SafeGet<IBooleanParameter>("UseFastResampler");
            IDoubleParameter preambleSyncRatioParam = base.DataDictionary.SafeGet<IDoubleParameter>("PreambleSyncRatio");


            setupMeasOffsetParam.ValueChanged += handler;
            useFastResamplerParam.ValueChanged += handler;
            preambleSyncRatioParam.ValueChanged += handler;

            // The subscription to attenuation changes is made before InitializeEvents(this) is
            // called on the same factory.
            AttenParamFactory.RestartAttenParameterValueChanged += AbortAndRestartMeas;
            AttenParamFactory.InitializeEvents(this);
            m_rfSignalInput.ValueChanged += AbortAndRestartMeas;
            m_inputCoupling.ValueChanged += AbortAndRestartMeas;

            this.m_refOscSrc.ValueChanged += AbortAndRestartMeas;
            this.InitializeExtGainEvents();
            this.m_refFreq.ValueChanged += AbortAndRestartMeas;
            
            // Center frequency and SetupInfoBw are passed to the base frequency-change
            // subscription.
            base.SubscribeToFrequencyChangeEvents(this.m_CenterFreq, panelInfoBw);

            this.InitDependencyResolver();
            // The measurement is marked dirty after all handlers are wired.
            _dirtyMarker.Value = true;
        }

        /// <summary>
        /// Automatically called when the Setup Assistant Runs.
        /// The Setup Assistant runs once the user clicks the Single button,
        /// when the measurement panel is initially made visible, when the
        /// user has changed the input file, if any of the input or output to the
        /// measurement has changed, or if the user changes some other measurement
        /// parameter that will affect the operation of the MAC routines.
        /// Use the OnSetup routine to process any parameters used in the MAC per
        /// acquisition. Set any values in the MAC within this routine.
        /// </summary>
        protected override void OnSetup()
        {
            // Averages are cleared at the start of every setup pass, so results from the previous
            // configuration are not mixed in.
            ClearAverage();

            // Output values are written into the acquisition engine before ranging and trigger
            // setup.
            InputOutputUtility.SetOutputValues(_dataDictionary, m_OfdmaAcquitionMacMeas);

            if ((ManualAutoOff)this.m_FeGainMode.Value == ManualAutoOff.Auto)
            {
                AutoAtten();
            }
            else if ((ManualAutoOff)this.m_FeGainMode.Value == ManualAutoOff.Off)
            {
                m_peakPowerHolder.Value = -999.0;
            }
            else
            {
                if (IoUtils.RFInputPowerRangingAvailable)
                    AutoPowerRanging();

                if (IoUtils.AutoFeGainAvailable())
                    AutoFeGain();
            }
            // Trigger parameters are set after the ranging step so they get the peak power value
            // that ranging has just left in m_peakPowerHolder.
            TriggerUtils.SetMacParameters(m_OfdmaAcquitionMacMeas, this.DataDictionary, m_peakPowerHolder.Value);

            ResetMacParametersOnSetup();
        }

        /// <summary>
        /// The order is fixed: acquisition parameters first, then the setup assistant, then the
        /// acquisition engine's Setup, then the after-predict settings.
        /// </summary>
        private void ResetMacParametersOnSetup()
        {
            SetupAcqMacParameters();

            // The assistant's operations, including the RF input range assign operation, run
            // before the engine's Setup.
            this.m_setupAssistant.Run();

            this.m_OfdmaAcquitionMacMeas.Setup();

            SetupAfterPredictSettings();
        }

        /// <summary>
        /// After the base preset, the "Electrical Atten State" parameter is set back to enabled.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            IBooleanParameter inputRange = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            inputRange.Enabled = true;
        }
    }
}
