/*
 * Handles the EDGE EVM measurement's side of its engine object (m_macMeas): wiring it up, feeding
 * it settings, and turning each completed run into published results. ConstructRelationWithMac
 * runs first; it creates m_macMeas and the IQ and swept acquisition engines, builds the ranging
 * helpers, subscribes OnMacCompleted and initializes the engine. SetupParametersToMac copies
 * dictionary, license and platform settings into m_macMeas before a run. After a run,
 * OnProcessResults works under m_lockValue, driven by the flags m_isAborted, m_isSyncFailured,
 * m_isAcquisitionExecuted and m_isRestartedCycle. It copies and averages results, packs them into
 * traces, runs the limit check and raises notifications. ExitProcessResults then closes the cycle.
 */
using System;
using System.Collections;

using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Measurements.EvdoEnums;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// Encapsulates the behavior of the LXA Edge EVM measurement.
    /// </summary>
    public partial class EdgeEvmMeasurement : MeasurementBase
    {
        #region Event Handlers

        #region OnProcessResults

        /// <summary>
        /// Derived implementation for setting new data to the dictionary.
        /// </summary>
        protected override void OnProcessResults()
        {
            // The abort check, sync check, result copying, packing and flag reset all run under
            // m_lockValue, so they happen as one unit against any other code that holds the same
            // lock.
            lock (m_lockValue)
            {
                //abort
                if (m_isAborted == true)
                {
                    // Once OnAbort has set m_isAborted, this returns before any result is copied
                    // or notification raised. m_isRestartedCycle is also left unchanged, so a
                    // pending restart flag is still set the next time processing completes.
                    return;
                }

                // Update and obtain the Mac and process result
                UpdateMacAndResultValid();

                // The flag is read only after UpdateMacAndResultValid, so it sees whatever that
                // call leaves for this cycle. On success the steps run in a set order: copy
                // scalars, update hold traces, read the modulation scheme, adjust engine
                // parameters, average, pack, and finally judge limits on the packed values.
                if (m_isSyncFailured == false)
                {
                    //copy scalar results
                    CopyMeasResultsFromMac();

                    //update max hold trace
                    UpdateMaxMinHoldTrace();

                    //get mod scheme (for internal source)
                    UpdateModScheme();

                    //update mac parameters   
                    UpdateMacParametersByResult();

                    //do average
                    if (m_isAcquisitionExecuted)
                    {
                        //Reset average when the acquisition is done
                        m_isAcquisitionExecuted = false;
                        // Average runs only when the flag shows a new acquisition was made.
                        // Clearing the flag first means that a later pass over the same data, with
                        // no new acquisition, skips averaging.
                        Average();
                    }

                    //pack Scalar results
                    PackScalarResults1();
                    PackScalarResults8();
                    PackScalarResults24();

                    //do limit checks after trace data are processed and calculated
                    m_passFail.Value = LimitCheck();
                }
                else
                {
                    //update result trace with invalid data
                    GenerateInvalidScalarAndVectorResults();
                }

                // For informational visibility, share 'pass/fail' with dictionary
                // "Calculate Climits Fail" is the parameter that gets driven by invocation of CALCulate:CLIMits:FAIL
                // (m_passFail has no visibility from device engine so need to transfer to Calculate Climits Fail)
                Keysight.SA.Data.IBooleanParameter calCIFailed = m_data["Calculate Climits Fail"] as Keysight.SA.Data.IBooleanParameter;
                // The "as" cast yields null if the entry is absent or is not a boolean parameter,
                // and then the pass/fail copy is skipped without error.
                if (calCIFailed != null)
                {
                    calCIFailed.Value = m_passFail.Value;
                }

                //transfer notification 
                if (TraceUpdataDepInfoOnChangedEvent != null) 
                {
                    // Raised after both the success and the sync-failure branch, with null event
                    // arguments, so handlers must not rely on the second argument.
                    TraceUpdataDepInfoOnChangedEvent(this, null);
                }

                //trandfer notification for new measurement cycle
                if (m_isRestartedCycle && RestartedDepInfoOnChangedEvent != null)
                {
                    // Raised only on the first processed cycle after a restart, because
                    // m_isRestartedCycle is cleared at the end of this method.
                    RestartedDepInfoOnChangedEvent(this, null);
                }

                //set status 
                SetStatusForUpdate();

                //reset flags  
                m_isRestartedCycle = false;
            }
        }

        #endregion OnProcessResults

        #region ExitProcessResults

        /// <summary>
        /// Derived implementation for exiting measurement processing.
        /// </summary>
        protected override void ExitProcessResults()
        {
            // After a failed sync, Average was not called, so the counter is set straight to the
            // target. For example, with AverageNumber at 10 the counter reads 10 even though this
            // cycle added nothing to the average.
            if (m_isSyncFailured == true)
            {
                // This runs outside m_lockValue, unlike OnProcessResults.
                AverageCounter.Value = AverageNumber.Value;
            }

            // Reset the "dirty" state now that we have finished our cycle of processing.
            _dirtyMarker.Value = false;
        }

        #endregion ExitProcessResults


        #region OnAbort
        /// <summary>
        /// Called when MeasStateMachine calls Abort() during NewCycle or ProcessResults. An opportunity to clean any machinery.
        /// </summary>
        /// <param name="lastState">The state before abort is invoked</param>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // The flag is set before the engine is aborted, so OnProcessResults returns early if
            // it runs afterwards. This method does not take m_lockValue.
            m_isAborted = true;
            m_macMeas.Abort();
        }

        #endregion OnAbort

        /// <summary>
        /// Invoked in OnProcessResults().
        /// Set the value that are changed by MAC result
        /// </summary>
        private void UpdateMacParametersByResult()
        {
            // Trigger level is adjusted from the raw IQ data only when the trigger is RF burst
            // relative; other trigger types leave the engine parameters unchanged here.
            if (TriggerUtils.IsRfBurstRel(DataDictionary))
            {
                //set disabled interval
                int disabledInterval = (int)(m_macMeas.IqRawDataVr.Length * 0.5);

                //trigger level   
                TriggerUtils.AdjustRfBurstRel(m_macMeas, DataDictionary, m_macMeas.IqRawDataVr, disabledInterval, true);
            }
        }

        /// <summary>
        /// Event handler for when one of the limit parameters (traces or scalars) has changed value.
        /// </summary>
        private void OnLimit_ValueChanged(object sender, EventArgs e)
        {
            //signal configuration change
            SignalMeasControlEv(MeasControlEv.EventRequestLimitsSetsChanged);
        }

        /// <summary>
        /// Event handler to respond to Max Hold states.
        /// </summary>
        private void OnMaxMinHoldState_ValueChanged(object sender, EventArgs e)
        {
            // Call SetStatusForUpdate to force a new measurement cycle which will reset the MaxHold Trace
            SetStatusForUpdate();
        }

        /// <summary>
        /// When the attenuation minimum-clip option is touched, auto attenuation enforcement is
        /// requested and the measurement is aborted and restarted. The flag is set before the
        /// restart so the restarted cycle sees it.
        /// </summary>
        private void optAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            m_EnforceAutoAtten.Value = true; //< EVT limit enforcement do once;
            // The restart is called with true.
            AbortAndRestart(true);
        }
        #endregion Event Handlers

        /// <summary>
        /// Connect from MAC to measurement.
        /// </summary>
        /// <param name="appName">measurement application name</param>
        public void ConstructRelationWithMac(string appName)
        {
            // Creation order matters here: the EVM engine and both acquisition engines are created
            // first, then the helpers that depend on them. Properties are set before Initialize,
            // and the setup assistant is built last around the initialized engine.
            MacFactory macMetaFactory = MacMetaFactory.Create();
            BriroDor.InstInterfaces.IPhysicsRequestFactories physRequestFactories = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IPhysicsRequestFactories>();

            //Get the mac IQ sync server.
            m_macMeas = (BriroDor.MAC.EdgeEvm)macMetaFactory.CreateMeasurement("BriroDor.MAC.EdgeEvm", appName, "MeasScience");
            // The array manager observer is attached right after creation, before any other setup.
            m_macMeas.AddParentArrayManagerObserver(ArrayManagerObserver);

            //Get the mac IQ acq handle.
            m_commonIqAcq = (IMacSyncEngine)macMetaFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", new object [] { physRequestFactories.HostName });
            // Both acquisition handlers are created with the physics server host name taken from
            // the request factories.
            m_commonSweptAcq = (IMacSyncEngine)macMetaFactory.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler", appName, "MeasScience", new object[] { physRequestFactories.HostName });
            
            // Helpers are built only when both acquisition engines were created. If either is
            // null, none is created here and auto ranging is marked disabled.
            if (m_commonSweptAcq != null && m_commonIqAcq != null)
            {
                m_commonIqAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
                m_commonSweptAcq.AddParentArrayManagerObserver(ArrayManagerObserver);

                // Front-end gain and RF input power ranging helpers are created when available,
                // and the auto attenuation helper always.
                if (IoUtils.AutoFeGainAvailable())
                {
                    // The front-end gain helper runs on the swept acquisition engine.
                    m_AutoFeGainMop = new AutoFeGain(m_commonSweptAcq as IMacSyncEngine, this.DataDictionary);
                    AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop in EdgeEvmMeas.", m_AutoFeGainMop != null);
                }
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    // The power-ranging helper runs on the IQ acquisition engine.
                    m_AutoPowerRangingMop = new AutoPowerRanging(m_commonIqAcq as IMacSyncEngine, this.DataDictionary);
                    m_isAutoRangingEnabled.Value = true;
                    AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop in EdgeEvmMeas.", m_AutoPowerRangingMop != null);
                }
                {
                    // The cast needs the "LOCanSweep" entry to be present and to hold a bool;
                    // otherwise it throws.
                    bool supportLOSweep = (bool)_platformDatabase["LOCanSweep"];
                    if (false == supportLOSweep)
                    {
                        // When the LO cannot sweep, the attenuator works through the IQ engine;
                        // otherwise it uses the swept engine.
                        m_autoAttenMop = new AutoAttenuator(m_commonIqAcq as IMacSyncEngine, this.DataDictionary);
                    }
                    else
                    {
                        m_autoAttenMop = new AutoAttenuator(m_commonSweptAcq as IMacSyncEngine, this.DataDictionary);
                    }
                    AssertUtil.DebugAssert("Unable to create m_autoAttenMop in EdgeEvmMeas.", m_autoAttenMop != null);
                    // Auto ranging is marked enabled whenever both engines exist, whether or not
                    // the optional gain and power-ranging helpers were created.
                    m_isAutoRangingEnabled.Value = true;

                }
            }
            else
            {
                m_isAutoRangingEnabled.Value = false;
            }

            // OnMacCompleted is subscribed before Initialize, so no completion raised after
            // initialization is missed.
            m_macMeas.Completed += OnMacCompleted;
            m_macMeas.PhysicsServerLocation = physRequestFactories.HostName;
            m_macMeas.PlatformDatabase = m_platformDB;
            m_macMeas.BebopServer = InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IBebopServer>();
            // Initialize is called only after the server location, platform database and server
            // handle are set on the engine.
            m_macMeas.Initialize(null);

            
            // The setup assistant wraps this measurement and the already initialized engine.
            m_setupAssistantMac = new SetupAssistant(this, m_macMeas);

            if (IoUtils.RFInputPowerRangingAvailable)
            {
                // The RF input power range operation is added under the same availability test
                // that decides whether m_AutoPowerRangingMop is created.
                m_setupAssistantMac.AddOperation(new RFInputPowerRangeAssignOperation());
            }
        }

        /// <summary>
        /// Setup the measurement parameters to Mac.
        /// </summary>
        public void SetupParametersToMac()
        {
            //check license
            bool licensedEdgeEVO = false;
            // Both licenses default to false, and stay false when m_platformDB is null or lacks
            // the entry.
            bool licenseOSC = false;
            if (m_platformDB != null)
            {
                // ContainsKey prevents a missing-key lookup, but the stored value must still be a
                // bool for the cast to succeed.
                if (m_platformDB.ContainsKey("EdgeEvoLicense") && (bool)m_platformDB["EdgeEvoLicense"])
                {
                    licensedEdgeEVO = true;
                }
                if (m_platformDB.ContainsKey("EdgeEvoOscLicense") && (bool)m_platformDB["EdgeEvoOscLicense"])
                {
                    licenseOSC = true;
                }
            }

            //setup the frequency hopping parameter.            
            m_macMeas.FrequencyHoppingOn = m_freqHoppingOn.Value;

            //setup the center frequency
            AssignOperationUtility.SetupCenterFrequency(m_macMeas, m_centerFrequency);

            //IF auto and manual
            m_macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(DataDictionary, false);

            //Level Managment & Atten
            TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, m_peakPowerHolder.Value);
            // Preselector use and low-band bypass are worked out from the dictionary by helpers,
            // not copied from single parameters.
            m_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
            m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);

            // SafeGet reads these settings straight from the dictionary by name rather than
            // through cached fields.
            m_macMeas.ElecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;
            m_macMeas.MechAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value;
            m_macMeas.ElecAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten").Value;
            // External gain is sent as a negative attenuation. For example, 10 dB of external gain
            // becomes an ExternalAtten of -10.
            m_macMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(DataDictionary, true);
            m_macMeas.FeGain = m_FeGain.Value;
            // The stored mode value is cast to ManualAutoOff, so both enums must use the same
            // numbering.
            m_macMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;

            // IF Gain setting.
            if (m_ifGainState.Value == true)
            {
                // With IF gain on, the engine gets the platform's maximum IF gain in dB; with it
                // off, the engine gets 0.
                Hashtable hash = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                m_macMeas.IFGain = hash.SafeGet<double>("MaxIfGainInDb");
            }
            else
            {
                m_macMeas.IFGain = 0;
            }

            //preamp
            if (m_internalPreampOnOff.Value == true)
            {
                // With the preamp on, the low band selects Normal mode and any other band selects
                // Optimal. With the preamp off, the mode is Off.
                if (m_internalPreampBand.Value.Equals(PreampBand.LowBand))
                {
                    m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Normal;
                }
                else
                {
                    m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Optimal;
                }
            }
            else
            {
                m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Off;
            }

            // Presel Adjust.            
            m_macMeas.PreSelectorOffset = m_preselAdjust.Value;

            //BBIQ Gain
            IEnumParameter bbiqIRange = m_data.SafeGet<IEnumParameter>("BBIQ I Range");
            IEnumParameter bbiqQRange = m_data.SafeGet<IEnumParameter>("BBIQ Q Range");
            m_macMeas.BbiqIRange = (BbiqGainRange)bbiqIRange.Value;
            m_macMeas.BbiqQRange = (BbiqGainRange)bbiqQRange.Value;

            //GSM
            //Options -> OptBandwith
            m_macMeas.MultiCarrierTolerantFilterOnFlag = GsmCommonUtilities.DetermineMultiCarrierTolerantFilterOnFlag((GsmCarrierBandpassFilter)m_carrierBandpassFilter.Value);

            //Options -> OptDroop
            m_macMeas.CompensateDroop = m_droopComp.Value;

            //AnalsysisOption ->Freq Error Field
            m_macMeas.FreqEstMethodInTscSyncBlock = GsmCommonUtilities.DetermineFreqEstMethodInTscSyncBlock((FreqErrorTolRange)m_freqErrTolRange.Value);

            //Span and Timing
            //Timing group(Sync Mode)
            int slotSyncMode = 0;
            int manualSymbolDelay = 0;
            int manualSlotIndex = 0;
            // The callee must assign all three out values, so the zero initial values never reach
            // the engine.
            GsmCommonUtilities.DetermineSlotSyncMode((GsmBurstSyncType)m_burstSync.Value, m_timeSlotStateOn.Value, m_timeSlot.Value, out slotSyncMode, out manualSymbolDelay, out manualSlotIndex);
            m_macMeas.SlotSyncMode = slotSyncMode;
            m_macMeas.ManualSymbolDelay = manualSymbolDelay;
            m_macMeas.ManualSlotIndex = manualSlotIndex;

            //Timing group(Burst Threshold)
            m_macMeas.BurstThresholdInDB = (double)m_burstSearchThreshold.Value;

            //Burst group        
            m_macMeas.TscSyncMode = GsmCommonUtilities.DetermineTscSyncMode((GsmBurstSyncType)m_burstSync.Value,
                                                                            (GsmBurstType)m_burstType.Value,
                                                                            m_tscStateAutoDet.Value);
            // The manual TSC index is sent whatever the auto-detect state; choosing between auto
            // and manual is left to TscSyncMode set just above.
            m_macMeas.ManualTscIndex = m_tsc.Value;

            //DO we nees polar modulation align correction
            m_macMeas.CompensatePolarTimeSkew = GsmCommonUtilities.DetermineCompensatePolarTimeSkew((GsmBurstSyncType)m_burstSync.Value, m_polarModAlign.Value);

            //DO we need reading tail bit value for 32QAM mode from measurement
            m_macMeas.TailBitsNB16QAM_1 = GsmCommonUtilities.ArrangeTailBitsStrings(m_normal16qamTailBits1.Value.ToString(), 12);
            // Each tail-bit value is turned into a string and arranged to a length set by burst
            // format. Normal 16QAM uses 12 and normal 32QAM uses 15. HSR QPSK uses 8, HSR 16QAM
            // uses 16 and HSR 32QAM uses 20. Both values of a pair use the same length.
            m_macMeas.TailBitsNB16QAM_2 = GsmCommonUtilities.ArrangeTailBitsStrings(m_normal16qamTailBits2.Value.ToString(), 12);
            m_macMeas.TailBitsNB32QAM_1 = GsmCommonUtilities.ArrangeTailBitsStrings(m_normal32qamTailBits1.Value.ToString(), 15);
            m_macMeas.TailBitsNB32QAM_2 = GsmCommonUtilities.ArrangeTailBitsStrings(m_normal32qamTailBits2.Value.ToString(), 15);
            m_macMeas.TailBitsHBQPSK_1 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsrQpskTailBits1.Value.ToString(), 8);
            m_macMeas.TailBitsHBQPSK_2 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsrQpskTailBits2.Value.ToString(), 8);
            m_macMeas.TailBitsHB16QAM_1 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr16qamTailBits1.Value.ToString(), 16);
            m_macMeas.TailBitsHB16QAM_2 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr16qamTailBits2.Value.ToString(), 16);
            m_macMeas.TailBitsHB32QAM_1 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr32qamTailBits1.Value.ToString(), 20);
            m_macMeas.TailBitsHB32QAM_2 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr32qamTailBits2.Value.ToString(), 20);
            // High symbol rate mode needs both the HighSymbolRate burst type and the EDGE
            // evolution license; without the license it stays off even if that burst type is
            // chosen.
            m_macMeas.HighSymbolRateModeFlag = (((GsmBurstType)m_burstType.Value == GsmBurstType.HighSymbolRate) && licensedEdgeEVO);

            //manual group(Modulation - demod option)
            bool demodEdgenb8psk = false;
            bool demodEdgenb16qam = false;
            bool demodEdgenb32qam = false;
            bool demodEdgehbqpsk = false;
            bool demodEdgehb16qam = false;
            bool demodEdgehb32qam = false;
            bool demodOscdl = false;
            bool demodGsmNormal = false;
            bool demodGsmNormalVamos1 = false;
            bool demodGsmAccess = false;
            bool demodGsmSync = false;
            // Eleven demodulation slot flags are derived together from the manual method, burst
            // type, normal and HSR modulation schemes with their auto states, the AQPSK include
            // setting and both licenses. Each one is then copied to its engine property.
            GsmCommonUtilities.DetermineDemodFlags((GsmManualMethod)m_manualMethod.Value, (GsmBurstType)m_burstType.Value, (GsmModSchemeType)m_modScheme.Value, m_modSchemeAuto.Value,
                                                   (GsmHsrModSchemeType)m_modSchemeHsr.Value, m_modSchemeHsrAuto.Value, (GsmIncludeExclude)m_aqpskAutoDet.Value, licensedEdgeEVO, licenseOSC,
                                                   out demodEdgenb8psk, out demodEdgenb16qam, out demodEdgenb32qam, out demodEdgehbqpsk,
                                                   out demodEdgehb16qam, out demodEdgehb32qam, out demodOscdl, out demodGsmNormal, out demodGsmNormalVamos1,
                                                   out demodGsmAccess, out demodGsmSync);
            m_macMeas.DemodEdgeNb8PskSlot = demodEdgenb8psk;
            m_macMeas.DemodEdgeNb16QamSlot = demodEdgenb16qam;
            m_macMeas.DemodEdgeNb32QamSlot = demodEdgenb32qam;
            m_macMeas.DemodEdgeHbQpskSlot = demodEdgehbqpsk;
            m_macMeas.DemodEdgeHb16QamSlot = demodEdgehb16qam;
            m_macMeas.DemodEdgeHb32QamSlot = demodEdgehb32qam;
            m_macMeas.DemodOscDLSlotFlag = demodOscdl;
            m_macMeas.DemodGsmNormalSlot = demodGsmNormal;
            m_macMeas.DemodGsmNormalVamos1Slot = demodGsmNormalVamos1;
            m_macMeas.DemodGsmAccessSlot = demodGsmAccess;
            m_macMeas.DemodGsmSyncSlot = demodGsmSync;

            //manual group(Modulation - Tan Alpha)
            m_macMeas.TanAqpskAlpha = m_tanAqpskAlpha.Value;

            //manual group(Modulation - Selective Sync - Modulation(TSC Sync))
            bool bSSyncForTscSyncFlag = true;
            // These starting values are overwritten, because every one is passed as an out
            // argument below.
            bool sSyncTsc_selectNbGmskSlotFlag = false;
            bool sSyncTsc_selectNb8PskSlotFlag = false;
            bool sSyncTsc_selectNb16QamSlotFlag = false;
            bool sSyncTsc_selectNb32QamSlotFlag = false;
            bool sSyncTsc_selectHbQpskSlotFlag = false;
            bool sSyncTsc_selectHb16QamSlotFlag = false;
            bool sSyncTsc_selectHb32QamSlotFlag = false;
            bool sSyncTsc_selectNbOscDLSlotFlag = false;
            bool sSyncTsc_selectSyncGmskSlotFlag = false;
            bool sSyncTsc_selectAccessGmskSlotFlag = false;
            // The TSC-sync flags use burst sync type but not the AQPSK setting, while the non-TSC
            // call below uses both. The first out value switches selective sync on or off, and the
            // other ten pick slot types.
            GsmCommonUtilities.DetermineTscSyncFlags((GsmManualMethod)m_manualMethod.Value, (GsmBurstSyncType)m_burstSync.Value, (GsmBurstType)m_burstType.Value,
                                                     (GsmModSchemeType)m_modScheme.Value, m_modSchemeAuto.Value,
                                                     (GsmHsrModSchemeType)m_modSchemeHsr.Value, m_modSchemeHsrAuto.Value,
                                                     licensedEdgeEVO, licenseOSC,
                                                     out bSSyncForTscSyncFlag,
                                                     out sSyncTsc_selectNbGmskSlotFlag, out sSyncTsc_selectNb8PskSlotFlag,
                                                     out sSyncTsc_selectNb16QamSlotFlag, out sSyncTsc_selectNb32QamSlotFlag,
                                                     out sSyncTsc_selectHbQpskSlotFlag, out sSyncTsc_selectHb16QamSlotFlag,
                                                     out sSyncTsc_selectHb32QamSlotFlag, out sSyncTsc_selectNbOscDLSlotFlag,
                                                     out sSyncTsc_selectSyncGmskSlotFlag, out sSyncTsc_selectAccessGmskSlotFlag);
            m_macMeas.SelectiveSyncForTscSyncFlag = bSSyncForTscSyncFlag;
            m_macMeas.SSyncTsc_selectNbGmskSlotFlag = sSyncTsc_selectNbGmskSlotFlag;
            m_macMeas.SSyncTsc_selectNb8PskSlotFlag = sSyncTsc_selectNb8PskSlotFlag;
            m_macMeas.SSyncTsc_selectNb16QamSlotFlag = sSyncTsc_selectNb16QamSlotFlag;
            m_macMeas.SSyncTsc_selectNb32QamSlotFlag = sSyncTsc_selectNb32QamSlotFlag;
            m_macMeas.SSyncTsc_selectHbQpskSlotFlag = sSyncTsc_selectHbQpskSlotFlag;
            m_macMeas.SSyncTsc_selectHb16QamSlotFlag = sSyncTsc_selectHb16QamSlotFlag;
            m_macMeas.SSyncTsc_selectHb32QamSlotFlag = sSyncTsc_selectHb32QamSlotFlag;
            m_macMeas.SSyncTsc_selectNbOscDLSlotFlag = sSyncTsc_selectNbOscDLSlotFlag;
            m_macMeas.SSyncTsc_selectSyncGmskSlotFlag = sSyncTsc_selectSyncGmskSlotFlag;
            m_macMeas.SSyncTsc_selectAccessGmskSlotFlag = sSyncTsc_selectAccessGmskSlotFlag;

            //manual group(Modulation - Selective Sync - Modulation(Non TSC Sync))
            bool bSSyncForNonTscSyncFlag = true;
            bool sSyncNonTsc_selectNsrGmskFlag = false;
            bool sSyncNonTsc_selectNsr8PskFlag = false;
            bool sSyncNonTsc_selectNsr16QamFlag = false;
            bool sSyncNonTsc_selectNsr32QamFlag = false;
            bool sSyncNonTsc_selectNsrOscDlFlag = false;
            bool sSyncNonTsc_selectHsrQpskFlag = false;
            bool sSyncNonTsc_selectHsr16QamFlag = false;
            bool sSyncNonTsc_selectHsr32QamFlag = false;
            // The non-TSC-sync selection yields one switch flag and eight slot-type flags, each
            // copied to the engine below.
            GsmCommonUtilities.DetermineNonTscSyncFlags((GsmManualMethod)m_manualMethod.Value, (GsmBurstSyncType)m_burstSync.Value, (GsmBurstType)m_burstType.Value,
                                                        (GsmModSchemeType)m_modScheme.Value, m_modSchemeAuto.Value,
                                                        (GsmHsrModSchemeType)m_modSchemeHsr.Value, m_modSchemeHsrAuto.Value,
                                                        (GsmIncludeExclude)m_aqpskAutoDet.Value, licensedEdgeEVO, licenseOSC,
                                                        out bSSyncForNonTscSyncFlag,
                                                        out sSyncNonTsc_selectNsrGmskFlag, out sSyncNonTsc_selectNsr8PskFlag,
                                                        out sSyncNonTsc_selectNsr16QamFlag, out sSyncNonTsc_selectNsr32QamFlag,
                                                        out sSyncNonTsc_selectNsrOscDlFlag, out sSyncNonTsc_selectHsrQpskFlag,
                                                        out sSyncNonTsc_selectHsr16QamFlag, out sSyncNonTsc_selectHsr32QamFlag);
            m_macMeas.SelectiveSyncForNonTscSyncFlag = bSSyncForNonTscSyncFlag;
            m_macMeas.SSyncNonTsc_selectNsrGmskFlag = sSyncNonTsc_selectNsrGmskFlag;
            m_macMeas.SSyncNonTsc_selectNsr8PskFlag = sSyncNonTsc_selectNsr8PskFlag;
            m_macMeas.SSyncNonTsc_selectNsr16QamFlag = sSyncNonTsc_selectNsr16QamFlag;
            m_macMeas.SSyncNonTsc_selectNsr32QamFlag = sSyncNonTsc_selectNsr32QamFlag;
            m_macMeas.SSyncNonTsc_selectNsrOscDlFlag = sSyncNonTsc_selectNsrOscDlFlag;
            m_macMeas.SSyncNonTsc_selectHsrQpskFlag = sSyncNonTsc_selectHsrQpskFlag;
            m_macMeas.SSyncNonTsc_selectHsr16QamFlag = sSyncNonTsc_selectHsr16QamFlag;
            m_macMeas.SSyncNonTsc_selectHsr32QamFlag = sSyncNonTsc_selectHsr32QamFlag;

            //manual group(Ideal - Pulse Shape Filter)
            GsmNsrPulseShapeFilter gsmNsrPulsShapeFilter = (GsmNsrPulseShapeFilter)m_nsrPulseShapeFilter.Value;
            // Gaussian maps to 0, and UserDefined maps to 1 with its coefficients copied. Any
            // other enum value leaves NsrPulseShapeFilter and the coefficient array as a previous
            // setup left them.
            switch (gsmNsrPulsShapeFilter)
            {
                case GsmNsrPulseShapeFilter.Gaussian:
                    m_macMeas.NsrPulseShapeFilter = 0;
                    break;
                case GsmNsrPulseShapeFilter.UserDefined:
                    m_macMeas.NsrPulseShapeFilter = 1;
                    int numOfCoeff = m_udefCoeffsNsrList.Value.Length;
                    // The engine's array is reused when its length matches the list and replaced
                    // otherwise. For example, a 5-entry list with a 7-entry array gives a new
                    // float[5].
                    if (m_macMeas.UserDefinedFilterCoefNsrV == null ||
                        m_macMeas.UserDefinedFilterCoefNsrV.Length != numOfCoeff)
                    {
                        // create an array with appropriate size if required
                        m_macMeas.UserDefinedFilterCoefNsrV = new float[m_udefCoeffsNsrList.Value.Length];
                    }
                    float[] maccoeffArr = m_macMeas.UserDefinedFilterCoefNsrV;
                    Keysight.Ccl.Api.UI.ListValue coeffList = m_udefCoeffsNsrList.Value;
                    for (int i = 0; i < numOfCoeff; i++)
                    {
                        // Each list entry is unboxed as double and then narrowed to float, so the
                        // list must hold doubles and precision beyond float is lost.
                        double dvalue = (double)coeffList[i];
                        float fvalue = (float)dvalue;
                        maccoeffArr[i] = fvalue;
                    }
                    break;
            }

            //manual group(Ideal - Pulse Shape Filter - HSR Pulse Shape Filter)
            m_macMeas.HsrPulseShapeFilter = GsmCommonUtilities.DetermineHsrPulseShapeFilter((GsmHsrPulseShapeFilter)m_hsrPulseShapeFilter.Value);

            //manual group(Decode - Code Word Length)
            int codeWordLength = 3;
            // The defaults of 3 and 0 are overwritten by the out arguments of the call below.
            int burstFormatForNonTsc = 0;
            GsmCommonUtilities.DetermineCodeWordLength((GsmBurstSyncType)m_burstSync.Value, (GsmBurstType)m_burstType.Value, (GsmModSchemeType)m_modScheme.Value,
                                                       (GsmHsrModSchemeType)m_modSchemeHsr.Value, licensedEdgeEVO, licenseOSC, out codeWordLength, out burstFormatForNonTsc);
            m_macMeas.CodeWordLength = codeWordLength;
            m_macMeas.BurstFormatForNonTsc = burstFormatForNonTsc;
            // Automatic modulation format for non-TSC sync depends on burst sync type, burst type
            // and the two auto-scheme flags.
            m_macMeas.AutoModFmt_NonTscSync = GsmCommonUtilities.DetermineAutoModFmt_NonTscSync((GsmBurstSyncType)m_burstSync.Value, (GsmBurstType)m_burstType.Value,
                                                                                                m_modSchemeAuto.Value, m_modSchemeHsrAuto.Value);

            //Lo mode  
            var loMode = (Agilent.Physics.LOMode)DataDictionary.SafeGet<IEnumParameter>("LoMode").Value;
            // The dictionary's LoMode value is cast to the physics LO mode enum and then converted
            // to the engine's own enum with ToMacEnum.
            m_macMeas.LOMode = loMode.ToMacEnum();
        }       

        #region PackScalarResults

        /// <summary>
        /// Pack scalar results.
        /// </summary>
        private void PackScalarResults1()
        {
            //Scalar Res Trace 1
            m_traceScalarResults1[0] = m_sresEvm95th.Value;
            // Positions 0 to 14 are fixed, so any reader that indexes this trace depends on this
            // order; moving an entry changes which value appears at a given index.
            m_traceScalarResults1[1] = m_sresEvmRms.Value;
            m_traceScalarResults1[2] = m_sresEvmRmsMax.Value;
            m_traceScalarResults1[3] = m_sresEvmPeak.Value;
            m_traceScalarResults1[4] = m_sresEvmPeakMax.Value;
            m_traceScalarResults1[5] = m_sresEvmPeakSym.Value;
            m_traceScalarResults1[6] = m_sresMagErr.Value;
            m_traceScalarResults1[7] = m_sresMagErrMax.Value;
            m_traceScalarResults1[8] = m_sresPhaseErrRms.Value;
            m_traceScalarResults1[9] = m_sresPhaseErrRmsMax.Value;
            m_traceScalarResults1[10] = m_sresFreqErr.Value;
            m_traceScalarResults1[11] = m_sresFreqErrMax.Value;
            m_traceScalarResults1[12] = m_sresIqOffset.Value;
            m_traceScalarResults1[13] = m_sresAmpDroop.Value;
            m_traceScalarResults1[14] = m_sresT0Offset.Value;
            // m_traceScalarResults1 must have at least 15 elements. A new list value built from it
            // is assigned to trace 1 on each call rather than the existing value being changed in
            // place.
            m_traceArray[1].Value = new SAListValue<double>(m_traceScalarResults1);
        }
        #endregion PackScalarResults
    }
}
