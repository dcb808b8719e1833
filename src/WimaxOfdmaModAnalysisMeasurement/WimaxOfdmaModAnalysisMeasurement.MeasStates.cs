/*
 * Runs the per-state work of the WiMAX OFDMA modulation-analysis measurement: auto attenuation,
 * front-end gain and power ranging, abort, acquisition, averaging setup before a run, and turning
 * engine output into results. Ranging methods run an operation object and copy its peak power and
 * settings into shared parameters, with m_peakPowerHolder taking either the measured peak or a
 * fixed value when ranging is skipped. OnAcquisition executes the acquisition measurement, and
 * OnProcessResults then sets up the mod-accuracy measurement under the data lock, checks its
 * burst, collision and engine flags, executes it and calls DoProcessResults. DoProcessResults
 * fills data dictionary parameters and result vectors in a fixed order, because averaging must
 * follow the scalars. Reusable buffers such as m_BurstInfo and m_DataBurstVIntArray are
 * reallocated only when the incoming length differs.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using ExpRepeat = Keysight.SA.Data.ExpRepeatParameter.ExpRepeat;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.StateMachine;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.MeasurementOperation;
using System.Windows.Forms;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared.Utils;
using Agilent.Common.MemoryManager;
using BriroDor.Utils;
using BriroDor.Types;
using Agilent.Common;
using Keysight.Ccl.Api.UnitConversions;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using System.Windows.Forms.DataVisualization.Charting;


namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
    {
        #region AutoAttenuation

        /// <summary>
        /// Asks AttenParamFactory whether auto attenuation is needed, from the platform, electronic
        /// attenuator availability and state, the enforce flag, the pre-adjust method, the preamp
        /// and auto-ranging; if so it runs the operation and stores the measured peak, otherwise it
        /// stores 999.0 as the peak.
        /// </summary>
        private void AutoAtten()
        {
            IBooleanParameter isPreampOn = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");

            bool isAutoAttCommand = AttenParamFactory.AutoAttenRequired(m_Platform,
                                                                        m_ElecAttenAvailable.Value,
                                                                        m_ElecAttenOnOff.Value,
                                                                        m_EnforceAutoAtten.Value,
                                                                        (PreAdjustAttenMethod)m_PreAdjustAtten.Value,
                                                                        isPreampOn.Value,
                                                                        m_isAutoRangingEnabled.Value);

            if (isAutoAttCommand)
            {
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(m_ElecAttenAvailable.Value,
                                                                                            m_ElecAttenOnOff.Value,
                                                                                            m_EnforceAutoAtten.Value,
                                                                                            (PreAdjustAttenMethod)m_PreAdjustAtten.Value);

                DoAutoAttenation(attCombType);

                // Clearing the enforce flag makes a forced run one-shot: the next call passes
                // false for it to both factory checks.
                m_EnforceAutoAtten.Value = false;
                // m_AttenAndMaxPower was just replaced inside DoAutoAttenation, so this peak comes
                // from the current run.
                m_peakPowerHolder.Value = m_AttenAndMaxPower.PeakPower;
            }
            else
            {
                m_peakPowerHolder.Value = 999.0;
            }

            // Set on both branches, so a call marks the request whether or not attenuation ran.
            m_Requested = true;
        }

        /// <summary>
        /// Configures the auto-attenuation operation from center frequency, mechanical attenuation,
        /// peak-to-mean ratio, external gain and setup bandwidth, runs it, and keeps the result in
        /// m_AttenAndMaxPower, which the caller reads for the peak power.
        /// </summary>
        private void DoAutoAttenation(AttenCombinationType attCombType)
        {
            m_AutoAttenMop.GeneralSetup(MeasMode.WiMAXOFDMA,
                                        FreqAdjUtilities.GetRFValue(m_CenterFreq),
                                        m_MechAtten.Value,
                                        m_PeakToMeanRatio.Value,
                                        false,
                                        GetExtGainValue(),
                                        DataDictionary.SafeGet<IDoubleParameter>("SetupInfoBw").Value);

            // Operate the operation.
            m_AttenAndMaxPower = m_AutoAttenMop.Operate();

            // Save the auto range results to the parameters.
            lock (DataObject.SyncRoot)
            {
                // The calculated attenuations are written back unless the method is Software and
                // no run is enforced; for example Software with enforce false leaves them
                // unchanged, though m_AttenAndMaxPower still holds the new result.
                if (!((PreAdjustAttenMethod)m_PreAdjustAtten.Value).Equals(PreAdjustAttenMethod.Software) ||
                     m_EnforceAutoAtten.Value)
                {
                    m_AutoCalcElecAtten.Value = m_AttenAndMaxPower.EAttenValue;
                    m_AutoCalcMechAtten.Value = m_AttenAndMaxPower.MAttenValue;
                }
            }
        }

        /// <summary>
        /// Runs front-end gain ranging without a required-check, setting up under the data lock and
        /// operating outside it, then copies FE gain, preamp state and peak power into parameters.
        /// </summary>
        protected void AutoFeGain()
        {
            // Without the operation object the method returns after the debug assertion, leaving
            // FE gain, preamp and the peak holder at their previous values.
            if (m_AutoFeGainMop == null)
            {
                AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", (m_AutoFeGainMop != null));
                return;
            }

            // set the parameters.
            lock (DataObject.SyncRoot)
            {
                m_AutoFeGainMop.GeneralSetup(MeasMode.WiMAXOFDMA,
                                             FreqAdjUtilities.GetRFValue(m_CenterFreq),
                                             false,
                                             GetExtGainValue(),
                                             DataDictionary.SafeGet<IDoubleParameter>("SetupInfoBw").Value);
            }
            // Operate the operation.
            m_AutoRangeResults = m_AutoFeGainMop.Operate();

            // Save the auto range results to the parameters.
            m_FeGain.Value = m_AutoRangeResults.FeGain;
            m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;

            m_peakPowerHolder.Value = m_AutoRangeResults.PeakPower;
        }

        /// <summary>
        /// Same pattern as AutoAtten for power ranging: the factory decides from the platform
        /// table, the enforce flag, the pre-adjust method and auto-ranging, and -999.00 is stored
        /// as the peak when ranging is skipped.
        /// </summary>
        private void AutoPowerRanging()
        {
            Hashtable platform = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            IBooleanParameter enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            IEnumParameter preAdjAttenChoice = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            bool autoPowerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(platform,
                                                                                        enforceAutoAtten.Value,
                                                                                        (PreAdjustAttenMethod)preAdjAttenChoice.Value,
                                                                                        m_isAutoRangingEnabled.Value);

            if (autoPowerRangingRequired)
            {
                DoPowerRanging();

                // Clearing the shared enforce parameter here also affects AutoAtten, which reads
                // the same flag through m_EnforceAutoAtten.
                enforceAutoAtten.Value = false;
                m_peakPowerHolder.Value = m_autoPowerRangingResults.PeakPower;
            }
            else
            {
                m_peakPowerHolder.Value = -999.00;
            }
        }
        /// <summary>
        /// Sets up power ranging with a fixed acquisition time and the user's RangeInDbm as the
        /// starting peak, runs it, and publishes the measured peak as the auto-calculated RF input
        /// range; the result stays in m_autoPowerRangingResults for the caller.
        /// </summary>
        private void DoPowerRanging()
        {
            lock (DataObject.SyncRoot)
            {
                m_autoPowerRangingMop.GeneralSetup(MeasMode.WiMAXOFDMA,
                                                   FreqAdjUtilities.GetRFValue(m_CenterFreq),
                                                   false,
                                                   DataDictionary.SafeGet<IDoubleParameter>("SetupInfoBw").Value);
                m_autoPowerRangingMop.AcquisitionTime = 25.0e-3;
                m_autoPowerRangingMop.PeakPower = DataDictionary.SafeGetValue<double>("RangeInDbm");
            }
            // Operate the operation.
            m_autoPowerRangingResults = m_autoPowerRangingMop.Operate();

            IDoubleParameter autoCalcIpRange = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            autoCalcIpRange.Value = m_autoPowerRangingResults.PeakPower;

        }
        #endregion

        #region Abort
        /// <summary>
        /// Both MAC measurements are aborted before the base class abort runs.
        /// </summary>
        public override void Abort()
        {
            m_OfdmaModAccMacMeas.Abort();
            m_OfdmaAcquitionMacMeas.Abort();
            base.Abort();
        }

        /// <summary>
        /// State-machine abort hook; it stops the same two measurements but does not call the base
        /// Abort.
        /// </summary>
        protected override void OnAbort(BriroDor.StateMachine.MeasStateMachine.MeasState lastState)
        {
            m_OfdmaModAccMacMeas.Abort();
            m_OfdmaAcquitionMacMeas.Abort();
        }
        #endregion //Abort

        #region Acquisition

        /// <summary>
        /// Only acquires; OnProcessResults later reads this measurement's status bits.
        /// </summary>
        protected override void OnAcquisition()
        {
            m_OfdmaAcquitionMacMeas.Execute();
        }

        #endregion //Acquisition

        #region Ready

        protected override void OnReady()
        {
            // Averaging is handed to the state machine only when it is on and no auto-detect pass
            // is pending; for example averaging on with auto-detect active gives false.
            _measSM.AverageState = _averageState.Value && !(bool)m_AutoDetectActive;

            // In manual-repeat mode a zero counter means a fresh sequence, so the accumulated
            // average is cleared.
            if (_averageState.Value && _averageMode.Value == ExpRepeat.ManualRepeat && _averageCounter.Value == 0)
                ClearAverage();
        }

        #endregion Ready


        #region ProcessResults

        /// <summary>
        /// Sets up and executes mod-accuracy analysis, posts map errors, then processes results and
        /// the limit test while the engine reports it worked, and finally clears the auto-detect
        /// flag.
        /// </summary>
        protected override void OnProcessResults()
        {

            // Captured before the flag is cleared at the end, so later checks use the state at
            // entry.
            bool isBase = (bool)m_AutoDetectActive;

            // Status bits are forwarded only when the acquisition produced them.
            if (m_OfdmaAcquitionMacMeas.StatusBits != null)
                _statusBitsManager.SetStatusBits(m_OfdmaAcquitionMacMeas.StatusBits);

            bool collision = false;
            bool isBurstExisted = true;
            lock (m_AutoDetectActive)
            {
                // Advanced mode means the radio device is UX; it is read under the data lock
                // together with the parameter setup.
                bool isAdvancedMode = true;

                lock (DataObject.SyncRoot)
                {
                    var radioDevice = (IEnumParameter<RadioDevice>)DataDictionary["Radio Device"];
                    isAdvancedMode = radioDevice.Value.Equals(RadioDevice.UX);

                    // Get user selected values.
                    SetupModAccParameters(isAdvancedMode);

                    m_OfdmaModAccMacMeas.Setup();
                }
                // These engine flags are read only after Setup has run with the current
                // parameters.
                collision = (bool)m_OfdmaModAccMacMeas.Variables["Zone Collided"].Value;
                isBurstExisted = (bool)m_OfdmaModAccMacMeas.Variables["ActiveBurstExist"].Value;
                // With no active bursts Execute is skipped and an error is posted, but control
                // still reaches the results block, where the engine flag decides what happens.
                if (!isBurstExisted)
                {
                    m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.IDS_WIMAX_ASMAP_COLLISION_OR_EMPTY, "No active bursts in the target zone.");
                }
                else
                {
                    // Execute runs only while the engine reports it works; a collision only posts
                    // a message and does not stop the run.
                    if (Convert.ToBoolean(m_OfdmaModAccMacMeas.Variables["BebopWorkCorrectly"].Value))
                    {
                        if (collision)
                        {
                            m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.IDS_WIMAX_ASMAP_COLLISION_OR_EMPTY, "Some Collision exists in the map.");
                        }
                        m_OfdmaModAccMacMeas.Execute();

                        // Map substitution and DL/UL map decoding need both advanced mode and an
                        // auto-detect pass active at entry.
                        if (isAdvancedMode && isBase)
                        {
                            SubstitueAutoDetectedMap();
                            CalcResultsDlMapDecodingInfo(isAdvancedMode);
                            CalcResultsUlMapDecodingInfo(isAdvancedMode);
                        }
                    }
                }

                lock (SyncRoot)
                {
                    ITimeParameter bbiqSampleIq = DataDictionary.SafeGet<ITimeParameter>("SetupSamplingInterval");
                    // The decimated sample time is copied to the sampling interval on every pass,
                    // before the engine check.
                    bbiqSampleIq.Value = Convert.ToDouble(m_OfdmaModAccMacMeas.Variables["SampleTimeSwDecimated"].Value);

                    bool bebopWorkCorrectly = Convert.ToBoolean(m_OfdmaModAccMacMeas.Variables["BebopWorkCorrectly"].Value);

                    // A false engine flag throws, which skips processing and leaves
                    // m_AutoDetectActive set.
                    if (bebopWorkCorrectly)
                    {
                        DoProcessResults(isAdvancedMode);
                        // The limit test runs only if that parameter exists as a boolean, and the
                        // fail flag is its inverse: a pass stores true and sets the fail flag
                        // false.
                        if (DataDictionary["LimitTest"] is IBooleanParameter limitTest)
                        {
                            limitTest.Value = LimitTest(isAdvancedMode);
                            (DataDictionary["Calculate Climits Fail"] as IBooleanParameter).Value = !limitTest.Value;
                        }


                    }
                    else if (!Convert.ToBoolean(m_OfdmaModAccMacMeas.Variables["BebopWorkCorrectly"].Value))
                    {
                        throw new Exception("Some error in the Measurement Engine.");
                    }
                }
                
                // Later passes see isBase false unless the flag is set again.
                m_AutoDetectActive = false;
            }


        }

        /// <summary>
        /// Receives the caller's advanced-mode flag; scalars are computed first, then averaged, and
        /// only then are traces, zone and burst data built.
        /// </summary>
        private void DoProcessResults(bool isBase)
        {
            CalcResultsScalars(isBase);
            Average(isBase); // scalars need to be averaged before the average is updated in averaged traces and constellation, this has to come after calc results scalars.
            CalcResultsZoneInfo();

            // One burst vector is read once for both symbol calculations; the counts and start
            // index from the error calculation size the power calculation.
            ArraySegmentEx<float> wmanOfdmaDataBurstV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["wmanOfdmaDataBurstV"].Value;
            int numOfSym;
            int numSubCarr;
            int startSubCarrInd;
            CalcResultsSymbolErrVect(out numOfSym, out numSubCarr, out startSubCarrInd, wmanOfdmaDataBurstV);

            CalcResultsSymbolPowerVect(numOfSym, numSubCarr, startSubCarrInd, wmanOfdmaDataBurstV);

            CalcResultsIqMeasVec();

            CalcResultsIqRefTrace();

            // The subcarrier count found by the flatness step is reused for the trace control
            // parameters.
            int numSubCarriers = CalcResultsSpectralFlatness(isBase);

            CalcResultsZoneBurstInfo(isBase);
            CalcResultsWaveform();
            CalcResultsSpectrum();
            CalcResultsTraceControlParameters(numSubCarriers);
            CreateMeasReadFetch1Results();
            // Set last, so an exception in any earlier step leaves it unset for this pass.
            IsResultsUpdated = true;
        }

        /// <summary>
        /// Publishes the burst vector as integers, the zone subcarrier count and range, and the
        /// region offset and interval in symbols and in time.
        /// </summary>
        private void CalcResultsTraceControlParameters(int numSubCarr)
        {
            ArraySegmentEx<float> WmanOfdmaDataBurstV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["wmanOfdmaDataBurstV"].Value;


            // A null or empty burst vector leaves ResBebopDataBurstV at its previous value.
            if (WmanOfdmaDataBurstV != null && WmanOfdmaDataBurstV.Length > 0)
            {


                // The int buffer is reused while the length stays the same, so 120 values followed
                // by 120 values do not reallocate.
                if ((m_DataBurstVIntArray == null) || (m_DataBurstVIntArray.Length != WmanOfdmaDataBurstV.Length))
                    m_DataBurstVIntArray = new int[WmanOfdmaDataBurstV.Length];


                for (int i = 0; i < WmanOfdmaDataBurstV.Length; i++)
                {
                    // The cast truncates toward zero, so 3.7f becomes 3.
                    m_DataBurstVIntArray[i] = (int)WmanOfdmaDataBurstV[i];
                }

                IListParameter ResBebopDataBurstV = DataDictionary.SafeGet<IListParameter>("ResBebopDataBurstV");
                ListValue newValueBebopDataBurstV = new ListValue(m_DataBurstVIntArray);
                ResBebopDataBurstV.Value = newValueBebopDataBurstV;


            }

            int wmanOfdmaSubcarrierInterval = (int)m_OfdmaModAccMacMeas.Variables["wmanOfdmaSubcarrierInterval"].Value;
            int wmanOfdmaSubcarIndx = (int)m_OfdmaModAccMacMeas.Variables["wmanOfdmaSubcarIndx"].Value;
            int wmanOfdmaSubcarIndxMax = (int)m_OfdmaModAccMacMeas.Variables["ZoneSubcarMax"].Value;

            ((IIntParameter)DataDictionary.SafeGet<IIntParameter>("ResBebopZoneNumSubcarriers")).Value = numSubCarr;
            ((IIntParameter)DataDictionary.SafeGet<IIntParameter>("ResBebopZoneSubcarMin")).Value = wmanOfdmaSubcarIndx;
            ((IIntParameter)DataDictionary.SafeGet<IIntParameter>("ResBebopZoneSubcarMax")).Value = wmanOfdmaSubcarIndxMax;

            // The region offset and interval values are copied straight from engine variables, in
            // symbols and in time.
            IIntParameter ParamRegionOffsetInSymbol = DataDictionary.SafeGet<IIntParameter>("ParamRegionOffsetInSymbol");
            IIntParameter ParamRegionIntervalInSymbol = DataDictionary.SafeGet<IIntParameter>("ParamRegionIntervalInSymbol");
            ITimeParameter ParamRegionOffsetInTime = DataDictionary.SafeGet<ITimeParameter>("ParamRegionOffsetInTime");
            ITimeParameter ParamRegionIntervalInTime = DataDictionary.SafeGet<ITimeParameter>("ParamRegionIntervalInTime");
            ParamRegionOffsetInSymbol.Value = (int)m_OfdmaModAccMacMeas.Variables["Region Offset In Symbol"].Value;
            ParamRegionIntervalInSymbol.Value = (int)m_OfdmaModAccMacMeas.Variables["Region Interval In Symbol"].Value;
            ParamRegionOffsetInTime.Value = (double)m_OfdmaModAccMacMeas.Variables["Region Offset In Time"].Value;
            ParamRegionIntervalInTime.Value = (double)m_OfdmaModAccMacMeas.Variables["Region Interval In Time"].Value;

        }

        /// <summary>
        /// Publishes symbol interval and offset, active burst indices, per-burst EVM and power
        /// lists and data modulation formats, then fills the 11-slot m_BurstInfo for the selected
        /// burst and stores it as result vector 17.
        /// </summary>
        private void CalcResultsZoneBurstInfo(bool isBase)
        {
            IIntParameter symbolInterval = DataDictionary.SafeGet<IIntParameter>("SymbolInterval");
            symbolInterval.Value = (int)m_OfdmaModAccMacMeas.Variables["fofdmMeasInt"].Value;

            IIntParameter symbolOffset = DataDictionary.SafeGet<IIntParameter>("SymbolOffset");
            symbolOffset.Value = (int)m_OfdmaModAccMacMeas.Variables["fofdmMeasOffset"].Value;

            int[] activeBurstIndex = (int[])m_OfdmaModAccMacMeas.Variables["ActiveBurstIndex"].Value;
            IListParameter activeBurstIndexParam = DataDictionary.SafeGet<IListParameter>("ResActiveBurstIndex");
            activeBurstIndexParam.Value = new ListValue(activeBurstIndex);


            ArraySegmentEx<float> BebopEvmBurstV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDataEvmPerBurstV"].Value;
            ((IListParameter)DataDictionary.SafeGet<IListParameter>("ResBebopEvmBurstV")).Value = (ListValue)ListValueUtil.GetSAListValue(BebopEvmBurstV);
            ArraySegmentEx<float> wmanOfdmaEvmPerDataBurstV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["wmanOfdmaEvmPerDataBurstV"].Value;

            ArraySegmentEx<float> m_WmanOfdmaMnchBurstPowerV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaPwrBurstDataV"].Value;

            ArraySegmentEx<float> m_WimaxModAccPilotPowerV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaPwrBurstPilotV"].Value;
            // The copy buffers are resized to match the current burst and pilot power vector
            // lengths.
            if (m_BurstPower_Copy.Length != m_WmanOfdmaMnchBurstPowerV.Length)
                m_BurstPower_Copy.Resize(m_WmanOfdmaMnchBurstPowerV.Length);
            if (m_BurstPilotPower_Copy.Length != m_WimaxModAccPilotPowerV.Length)
                m_BurstPilotPower_Copy.Resize(m_WimaxModAccPilotPowerV.Length);

            DataDictionary.SafeGet<SAListParameter<float>>("ResBebopBurstPowerV").Value = ListValueUtil.GetSAListValue(m_WmanOfdmaMnchBurstPowerV);
            DataDictionary.SafeGet<SAListParameter<float>>("ResBebopBurstPilotPowerV").Value = ListValueUtil.GetSAListValue(m_WimaxModAccPilotPowerV);

            var dataBurstModFmtPara = DataDictionary.SafeGet<IListParameter>("DataBurstModFmt");
            // Formats are updated only when the engine supplies them; Convert.ToInt32 rounds to
            // the nearest integer, with ties to even, so 2.5f becomes 2.
            if (m_OfdmaModAccMacMeas.Variables["wmanOfdmaDataBurstModFmtV"].Value != null)
            {
                var dataBurstModFmt = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["wmanOfdmaDataBurstModFmtV"].Value;
                int[] newResultsValue = new int[dataBurstModFmt.Length];
                for (int i = 0; i < dataBurstModFmt.Length; i++)
                {
                    newResultsValue[i] = Convert.ToInt32(dataBurstModFmt[i]);
                }

                dataBurstModFmtPara.Value = new ListValue(newResultsValue);
            }

            // The array is reused across calls and replaced only if it is not 11 long.
            if (m_BurstInfo == null || m_BurstInfo.Length != 11)
                m_BurstInfo = new float[11];

            var burstMapSelect = DataDictionary.SafeGet<IEnumParameter>("SetupBurstMapSelect");
            var burstAtlMethod = DataDictionary.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");

            bool isDL = isBase;
            int zoneSel = 0;
            int burstSel = 0;
            // In burst-map mode the user's 1-based zone and burst numbers become 0-based; zone 2
            // with burst 3 gives indices 1 and 2.
            if (((BurstAnalysisMethod)burstAtlMethod.Value).Equals(BurstAnalysisMethod.BurstMap))
            {
                var zoneNumber = DataDictionary.SafeGet<IIntParameter>("SetupZoneNumber");
                zoneSel = zoneNumber.Value - 1;
                var burstNumber = DataDictionary.SafeGet<IIntParameter>("SetupScpiSelectedBurstNumber");
                burstSel = burstNumber.Value - 1;
            }
            WiMaxOfdmaZone zone = null;
            if (((BurstAnalysisMethod)burstAtlMethod.Value).Equals(BurstAnalysisMethod.BurstMap))
            {
                // Burst-map mode reads the first map's downlink or uplink zone list, chosen by the
                // flag passed in.
                zone = isDL ? (WiMaxOfdmaZone)m_OfdmaMap[0].DLZ[zoneSel] : m_OfdmaMap[0].ULZ[zoneSel];
            }
            else
            {
                // Single-burst analysis has one burst per zone, so the index is forced to 0.
                zone = isDL ? (WiMaxOfdmaZone)m_SingleBurstDLZone : m_SingleBurstULZone;

                burstSel = 0;
            }

            var burst = zone[burstSel];

            if (isDL)
            {

                // Slot 0 holds the burst type as an integer, from the downlink or uplink enum.
                m_BurstInfo[0] = (int)burst.DownlinkBurstType;
            }
            else
            {
                m_BurstInfo[0] = (int)burst.UplinkBurstType;
            }


            // Slot 1 holds a code per modulation and coding rate; unmatched formats leave slot 1
            // at its value from the previous call.
            switch (burst.DataModFormatWithCR)
            {
                case WiMaxVsaOFDMADataToneModFmtWithCR.QpskR12:
                    m_BurstInfo[1] = 0.0f;
                    break;
                case WiMaxVsaOFDMADataToneModFmtWithCR.QpskR34:
                    m_BurstInfo[1] = 1.0f;
                    break;
                case WiMaxVsaOFDMADataToneModFmtWithCR.Qam16R12:
                    m_BurstInfo[1] = 9.0f;
                    break;
                case WiMaxVsaOFDMADataToneModFmtWithCR.Qam16R34:
                    m_BurstInfo[1] = 10.0f;
                    break;
                case WiMaxVsaOFDMADataToneModFmtWithCR.Qam64R23:
                    m_BurstInfo[1] = 11.0f;
                    break;
                case WiMaxVsaOFDMADataToneModFmtWithCR.Qam64R34:
                    m_BurstInfo[1] = 19.0f;
                    break;
                case WiMaxVsaOFDMADataToneModFmtWithCR.Qam64R56:
                    m_BurstInfo[1] = 20.0f;
                    break;
                case WiMaxVsaOFDMADataToneModFmtWithCR.Qam64R78:
                    m_BurstInfo[1] = 21.0f;
                    break;
                case WiMaxVsaOFDMADataToneModFmtWithCR.Qam256R12:
                    m_BurstInfo[1] = 22.0f;
                    break;
                case WiMaxVsaOFDMADataToneModFmtWithCR.Qam256R23:
                    m_BurstInfo[1] = 29.0f;
                    break;
                default:
                    break;
            }

            // Slots 2 to 6 hold boost level, subchannel offset and interval, and symbol offset and
            // interval.
            m_BurstInfo[2] = (float)burst.BoostLevel;
            m_BurstInfo[3] = burst.SubchOffset;
            m_BurstInfo[4] = burst.SubchInterval;
            m_BurstInfo[5] = burst.SymOffset;
            m_BurstInfo[6] = burst.SymInterval;


            // These stay -999.0 when no active burst matches, a per-burst vector is too short, or
            // either EVM value is not positive.
            double burstPowerV = -999.0;
            double cPower = -999.0;
            double evmV = -999.0;
            int currentBurstIndex = 0;
            // The selected burst's position in the active-index list indexes the per-burst
            // vectors; with active bursts [0, 2, 5] and burst 2 selected, i is 1.
            for (int i = 0; i < activeBurstIndexParam.Value.Length; i++)
            {
                if (burstSel == (int)activeBurstIndexParam.Value[i])
                {
                    currentBurstIndex = i;

                    // to protect exceptions.
                    if (m_WmanOfdmaMnchBurstPowerV.Length <= currentBurstIndex
                        || BebopEvmBurstV.Length <= currentBurstIndex || wmanOfdmaEvmPerDataBurstV.Length <= currentBurstIndex)
                        break;

                    // Both EVM values must be positive before any of the three values is taken.
                    if (BebopEvmBurstV[currentBurstIndex] > 0 && wmanOfdmaEvmPerDataBurstV[currentBurstIndex] > 0)
                    {
                        burstPowerV = Convert.ToDouble(m_WmanOfdmaMnchBurstPowerV[currentBurstIndex]);
                        evmV = Convert.ToDouble(BebopEvmBurstV[currentBurstIndex]);
                        cPower = Convert.ToDouble(wmanOfdmaEvmPerDataBurstV[currentBurstIndex]);
                    }


                    break;
                }
            }


            double reImp = IoUtils.BbiqRefImpedanceValue;
            // Power becomes dB plus 60 and is then converted to dBm at the BBIQ reference
            // impedance; 0.001 gives -30 + 60 = 30 before conversion.
            double test = 10 * Math.Log10(burstPowerV) + 60;
            m_BurstInfo[7] = Convert.ToSingle(ConvertAmplitudeAndPower.DbmvToDbm(test, reImp)); //cpower +60 when 0.001v(60dBv)

            // Slots 8 and 9 use 20·log10 minus 40; for example 0.05 gives -26.02 - 40 = -66.02.
            m_BurstInfo[8] = Convert.ToSingle(20 * Math.Log10(evmV) - 40);              //db(0.01v) evm rms
            m_BurstInfo[9] = Convert.ToSingle(20 * Math.Log10(cPower) - 40);

            // Pilot power goes into slot 10 only when the flag is false, and only when the pilot
            // vector holds the matched index; otherwise slot 10 keeps its previous value.
            if (!isBase)
            {
                double test2 = 0.5;
                if (m_WimaxModAccPilotPowerV.Length > currentBurstIndex)
                {
                    test2 = Convert.ToDouble(m_WimaxModAccPilotPowerV[currentBurstIndex]);
                    double test3 = 10 * Math.Log10(test2) + 60.0;
                    m_BurstInfo[10] = Convert.ToSingle(ConvertAmplitudeAndPower.DbmvToDbm(test3, reImp));
                }
            }
            else
            {
                // With the flag true, slot 10 is fixed at -999.
                m_BurstInfo[10] = -999;
            }

            // A new list wrapping m_BurstInfo replaces result vector 17 on each call.
            m_ResultsVectors[17].Value = new SAListValue<float>(m_BurstInfo);
        }

        /// <summary>
        /// Keeps the reference IQ buffer the same length as the engine's measured vector and
        /// publishes it as result vector 23; its contents are not written here.
        /// </summary>
        private void CalcResultsIqRefTrace()
        {
            if (m_iqRefArray.Length != m_OfdmaModAccMacMeas.MeasV.Length)
            {
                m_iqRefArray.Resize(m_OfdmaModAccMacMeas.MeasV.Length);
            }
            m_ResultsVectors[23].Value = ListValueUtil.GetSAListValue(m_iqRefArray);
        }

        /// <summary>
        /// When the engine has a measured IQ vector, polar results are derived from it before it is
        /// published as the IQ trace; state positions are published only when non-empty.
        /// </summary>
        private void CalcResultsIqMeasVec()
        {
            if (m_OfdmaModAccMacMeas.Variables["fofdmMeasV"].Value != null)
            {
                var result =
                    (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["fofdmMeasV"].Value;
                CalcIQPolarResults(result);
                m_IqTraceVector.Value = ListValueUtil.GetSAListValue(result);
            }

            var statePosV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["fofdmStatePosV"].Value;
            if (statePosV != null && statePosV.Length > 0)
            {
                SAListParameter<float> statePosVListParameter = DataDictionary.SafeGet<SAListParameter<float>>("ResBebopStatePosV");
                statePosVListParameter.Value = ListValueUtil.GetSAListValue(statePosV);
            }
        }
        #endregion //ProcessResults
    }

}
