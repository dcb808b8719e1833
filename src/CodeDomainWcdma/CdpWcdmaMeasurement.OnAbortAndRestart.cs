/*
 * Manages this measurement's lifecycle around aborts and resources. It resets every trace and
 * scalar result to invalid markers. Its abort-and-restart overrides chain to the base class and
 * then refresh the status. It also handles preset, recall and the restart dependency names.
 * PrepareResources allocates empty copy buffers, binds the trigger level steps, saves the range
 * auto shadow and enables the MAC measurement. ReleaseResources undoes this in reverse order,
 * restoring the shadow it saved and calling the base class last.
 */
using System;
using BriroDor.MAC;
using BriroDor.MAC.WcdmaCodeSearch;
using BriroDor.Application;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.MacUtilities;
using BriroDor.Utils;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Main class for the WCDMA Code Domain Power (CDP) measurement, Code Domain
    /// 
    /// This partial file contains the abort and restart methods. 
    /// </summary>
    public partial class CdpWcdmaMeasurement
    {
        /// <summary>
        /// Set the invalid measurement results.
        /// </summary>
        private void SetInvalidMeasurementResults()
        {
            // One list object is built for each element type from the invalid arrays. It is then
            // assigned to every trace of that type below.
            SAListValue<double> invalidDoubleList = new SAListValue<double>(m_invalidArrayDouble);
            SAListValue<float> invalidFloatList = new SAListValue<float>(m_invalidArrayFloat);

            // The loop covers indices 2 through 10 inclusive, nine entries. Entries 0 and 1 of
            // m_traceArray are not reset by this method.
            for (int traceIndex = 2; traceIndex <= 10; traceIndex++)
            {
                m_traceArray[traceIndex].Value = invalidDoubleList;
            }
            // Traces 11 and 12 hold float data, so they take the float list rather than the double
            // one.
            m_trace11.Value = invalidFloatList;
            m_trace12.Value = invalidFloatList;
            // These two trace entries are addressed through named index constants rather than
            // through the numeric loop above.
            m_traceArray[CDM_VRES_CODE_ERRORS].Value = invalidDoubleList;
            m_traceArray[CDM_VRES_MOD_SCHEME].Value = invalidDoubleList;
            m_traceSymbolWidth.Value = invalidDoubleList;
            m_traceSlotHArqCqi.Value = invalidDoubleList;

            // Each scalar gets the invalid marker matching its type: INVALID_SCALAR_RESULT_VALUE
            // for doubles, the _INT marker for counts, levels and indices, and the _STRING marker
            // for text results.
            m_sresSymbolEvmRms.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresSymbolEvmPeak.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresSymbolMagError.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresSymbolPhaseError.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresTotalPowerByChip.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresAvgChannelPower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresTDpch.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresTotalPowerByCdp.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresTotalActivePower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresPilotPower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresMaxActivePower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresAvgActivePower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresMaxInactivePower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresAvgInactivePower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresNumOfActiveChannel.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresPSchPower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresSSchPower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresDpcchPower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresDpcchBetaNominal.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresDpcchBetaMeasured.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresDpdchBetaNominal.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresDpdchBeta1Measured.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresDpdchBeta2Measured.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresDpdchBeta3Measured.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresDpdchBeta4Measured.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresDpdchBeta5Measured.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresDpdchBeta6Measured.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresIChanAvgActivePower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresIChanMaxInactivePower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresQChanAvgActivePower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresQChanMaxInactivePower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresHsDpcchBetaNominal.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresHsDpcchBetaMeasured.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresModScheme.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresFirstSlotNumber.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresChannelCde.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresDpcchSlotFormat.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresPrachPreambleSignature.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresEDpcchBetaNominal.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresEDpcchBetaMeasured.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresEDpdch1IBetaMeasured.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresEDpdch1QBetaMeasured.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresEDpdch2IBetaMeasured.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresEDpdch2QBetaMeasured.Value = INVALID_SCALAR_RESULT_VALUE;
            // This is the one numeric result set to double.NaN here rather than to the shared
            // invalid constant.
            m_sresDetectedPScrambleCode.Value = double.NaN;
            m_sresHsDpcchCodeLevel.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresHsDpcchCodeIndex.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresHsDpcchCodeIqPhase.Value = INVALID_SCALAR_RESULT_VALUE_STRING;
            m_sresMeasOffsetSlotIndex.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresUplinkDpcchSlotFormatStr.Value = INVALID_SCALAR_RESULT_VALUE_STRING;
            m_sresIChanAvgInactivePower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresQChanAvgInactivePower.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresDpdch1CodeLevel.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresDpdch1CodeIndex.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresDpdch2CodeLevel.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresDpdch2CodeIndex.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresDpdch3CodeLevel.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresDpdch3CodeIndex.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresDpdch4CodeLevel.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresDpdch4CodeIndex.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresDpdch5CodeLevel.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresDpdch5CodeIndex.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresDpdch6CodeLevel.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresDpdch6CodeIndex.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresEDpdch1ICodeLevel.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresEDpdch1ICodeIndex.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresEDpdch1QCodeLevel.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresEDpdch1QCodeIndex.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresEDpdch2ICodeLevel.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresEDpdch2ICodeIndex.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresEDpdch2QCodeLevel.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresEDpdch2QCodeIndex.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresFirstSlotNumberCh.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresNumPilotBits.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            // Enum and boolean results cannot take the numeric markers, so they fall back to fixed
            // defaults: channel type Unknown, IQ part IQ_COMBINED and composite false.
            m_sresChannelType.Value = WcdmaChannelType.Unknown;
            m_sresSampleRate.Value = INVALID_SCALAR_RESULT_VALUE;
            m_sresCodeLevel.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresCodeNumber.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresIqPart.Value = DemodIqBranchType.IQ_COMBINED;
            m_sresMeasOffset.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresMeasInterval.Value = INVALID_SCALAR_RESULT_VALUE_INT;
            m_sresCodeDomainComposite.Value = false;
            m_sresCodeDomainCompositeSymbolRate.Value = INVALID_SCALAR_RESULT_VALUE_INT;

            // Packing must come after all the assignments above, or the packed results would carry
            // the previous values. Both packing methods run so each packed set reflects the
            // invalid state.
            PackScalarResults();
            PackScalarResults15();
        }

        /// <summary>
        /// Abort and restart the meas processing.
        /// </summary>
        public override void AbortAndRestart()
        {
            // The base restart runs first so that SetStatusForUpdate sees the restarted state.
            base.AbortAndRestart();
            SetStatusForUpdate();
        }

        /// <summary>
        /// Abort and restart the meas processing
        /// 
        /// The measurement is aborted using the current state if forced. If forced = 
        /// false the measurement is aborted using the ABORT state.
        /// </summary>
        public override void AbortAndRestart(bool isForced)
        {
            // isForced is passed through unchanged. The status refresh again follows the base
            // call.
            base.AbortAndRestart(isForced);
            SetStatusForUpdate();
        }

        /// <summary>
        /// Aborts and restarts the measurement.
        /// </summary>
        private void AbortAndRestartMeas(object sender, EventArgs e)
        {
            // These handlers have an event signature so they can be attached to parameter events.
            // sender and e are ignored, and AbortAndRestart itself already calls
            // SetStatusForUpdate.
            AbortAndRestart();
            SetStatusForUpdate();
        }

        /// <summary>
        /// Calls the parameterless AbortAndRestart, not the isForced overload.
        /// </summary>
        private void ForceRestart(object sender, EventArgs e)
        {
            AbortAndRestart();
            SetStatusForUpdate();
        }

        /// <summary>
        /// Abort and initiate the driver restarts the measurement if meas on. 
        /// </summary>
        public void AbortAndInitiate()
        {
            // The restart happens before InitiateMeasurement, so initiation starts from the
            // aborted state.
            AbortAndRestart();
            InitiateMeasurement();
        }

        /// <summary>
        /// Presetted event handler
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            // The base preset runs first, so the selected marker of 1 overrides whatever the base
            // left.
            base.OnPresetted(sender, e);

            m_selectedMarker.Value = 1;
        }

        /// <summary>
        /// Presetting event handler
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            // The electrical attenuator state parameter is looked up by its dictionary name and
            // enabled on every preset.
            IBooleanParameter eleAtten = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            eleAtten.Enabled = true;

            // The code span limits come from the radio device's default value, not its current
            // one, so after a preset they match the preset device. The start and stop limits share
            // the same base code length.
            int baseCodeLength = CodeSpanUtility.GetBaseCodeLength(m_radioDevice.DefaultValue);
            CodeSpanStartCodeNumberDefInfo.SetStartCodeNumberMinMax(m_codeSpanStartCodeNumber, baseCodeLength);
            CodeSpanStopCodeNumberDefInfo.SetStopCodeNumberMinMax(m_codeSpanStopCodeNumber, baseCodeLength);
        }

        /// <summary>
        /// Recalled
        /// </summary>
        private void OnRecalled(object sender, EventArgs ea)
        {
            // The swap applies only when the event args are RecalledEventArgs and the saved
            // version compares as older than the given version string. Any other recall skips
            // straight to SetMinMaxValuesForSaveRecall.
            if (ea is BriroDor.Serialize.RecalledEventArgs recalledArgs &&
                recalledArgs.CompareVersion("A.01.51") == BriroDor.Serialize.RecalledEventArgs.CompareVersionType.OlderThanCurrentVersion)
            {
                // For CAPI interfaces, state and auto were swapped on version A.01.50
                // swap them back to the correct value
                bool originalAuto = _ifGainAutoMan.Value;
                // Both original values are read before either write, because writing one first
                // would lose it. Example: saved auto=true, state=false comes back as auto=false,
                // state=true.
                bool originalState = _ifGainState.Value;
                _ifGainAutoMan.Value = originalState;
                _ifGainState.Value = originalAuto;
            }

            // This runs on every recall, whether or not the swap happened.
            SetMinMaxValuesForSaveRecall();
        }

        /// <summary>
        /// Create Restart dependency list
        /// </summary>
        private System.Collections.Generic.List<string> CreateRestartDepInfoList()
        {
            // The entries are type names taken from typeof(...).Name, so renaming one of these
            // types changes its entry. The last entry is a plain string literal and is not tied to
            // any type in this way. There are eight names in all.
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>
                        {
                            typeof(Measurements.WcdmaDeps.HsdpaEnableDepInfo).Name,
                            typeof(Measurements.WcdmaDeps.HspaPlusEnableDepInfo).Name,
                            typeof(Measurements.WcdmaDeps.FineTimingFlagDepInfo).Name,
                            typeof(SccpchSymbolRateSupDepInfo).Name,
                            typeof(SccpchCodeNumberSupDepInfo).Name,
                            typeof(TriggerRestartDepInfo).Name,
                            typeof(MicrowavePathControlDepInfo).Name,
                            "MEqualizerModeDepInfo",
                        };
            return list;
        }

        /// <summary>
        /// The base class prepares first. The copy buffers, trigger bindings, range shadow and MAC
        /// enable follow in that order.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();

            // Each copy buffer is allocated to a fixed capacity and then resized to length zero.
            // Space is reserved, but the buffer holds no data until results are copied in. The raw
            // IQ copy gets twice MAX_ACQUISITION_POINTS.
            AllocSegment(m_IQRawDataTrace_Copy, MAX_ACQUISITION_POINTS * 2);
            m_IQRawDataTrace_Copy.Resize(0);

            // The five per-code buffers get 512 entries. This matches the minimum
            // CodeDomainPowerVr length that CheckResultValid requires outside long mode.
            AllocSegment(m_CodeDomainPowerVr_Copy, 512);
            m_CodeDomainPowerVr_Copy.Resize(0);

            AllocSegment(m_SymbolRateVr_Copy, 512);
            m_SymbolRateVr_Copy.Resize(0);

            AllocSegment(m_ActiveStateVr_Copy, 512);
            m_ActiveStateVr_Copy.Resize(0);

            AllocSegment(m_CodeDomainErrorVr_Copy, 512);
            m_CodeDomainErrorVr_Copy.Resize(0);

            AllocSegment(m_SymbolWidthVr_Copy, 512);
            m_SymbolWidthVr_Copy.Resize(0);

            // The symbol EVM, magnitude error and phase error copies are sized by the full-mode
            // symbol maximum. The symbol power copy uses the long-mode maximum.
            AllocSegment(m_symbolEvmVr_Copy, MAX_SYMBOL_POINTS_FULL_MODE);
            m_symbolEvmVr_Copy.Resize(0);

            AllocSegment(m_symbolMagErrorVr_Copy, MAX_SYMBOL_POINTS_FULL_MODE);
            m_symbolMagErrorVr_Copy.Resize(0);

            AllocSegment(m_symbolPhaseErrorVr_Copy, MAX_SYMBOL_POINTS_FULL_MODE);
            m_symbolPhaseErrorVr_Copy.Resize(0);

            AllocSegment(m_correctedIqVr_Copy, 138240);
            m_correctedIqVr_Copy.Resize(0);

            AllocSegment(m_symbolPowerVr_Copy, MAX_SYMBOL_POINTS_LONG_MODE);
            m_symbolPowerVr_Copy.Resize(0);

            AllocSegment(m_chipPowerVr_Copy, MAX_CHIP_POINTS_LONG_MODE);
            m_chipPowerVr_Copy.Resize(0);

            // The three demodulated-bit copies share the same capacity.
            AllocSegment(m_demodBitsAllVr_Copy, 1474560);
            m_demodBitsAllVr_Copy.Resize(0);

            AllocSegment(m_demodBitsPackedVr_Copy, 1474560);
            m_demodBitsPackedVr_Copy.Resize(0);

            AllocSegment(m_demodBitsVr_Copy, 1474560);
            m_demodBitsVr_Copy.Resize(0);

            // Trigger levels are bound only after all buffers exist.
            BindTriggerLevelsToScalePerDiv();

            // Initialize range shadows
            BBIQRangeParamFactory.SaveRangeAutoShadow(_dataDictionary);
            // The range auto shadow is saved just before the MAC measurement is enabled.
            // ReleaseResources restores it and disables the MAC as its counterpart.
            m_macMeas.Enabled = true;

            // Trigger parameter events are prepared last, after the MAC measurement is enabled.
            _triggerParamEvents.PrepareResources();
        }

        private void BindTriggerLevelsToScalePerDiv()
        {
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                                                                     "BBIQ Mag Trigger Level",
                                                                     "TriggerStep",
                                                                     isMagnitudePowered: true);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                                                                     "BBIQ I Trigger Level",
                                                                     "TriggerStepLevel",
                                                                     isMagnitudePowered: false);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                                                                     "BBIQ Q Trigger Level",
                                                                     "TriggerStepLevel",
                                                                     isMagnitudePowered: false);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                                                                     "BBIQ I Input Trigger Level",
                                                                     "TriggerStepLevel",
                                                                     isMagnitudePowered: false);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                                                                     "BBIQ Q Input Trigger Level",
                                                                     "TriggerStepLevel",
                                                                     isMagnitudePowered: false);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                                                                     "BBIQ Aux Mag Trigger Level",
                                                                     "TriggerStep",
                                                                     isMagnitudePowered: true);
        }

        /// <summary>
        /// Reverses PrepareResources in the opposite order: the MAC is disabled first, the buffers
        /// are emptied, the shadow is restored, and the base class releases last.
        /// </summary>
        public override void ReleaseResources()
        {
            // Disabling the MAC measurement comes before the copy buffers are cleared.
            m_macMeas.Enabled = false;
            // Each copy buffer from PrepareResources is set back to length zero.
            m_IQRawDataTrace_Copy.Resize(0);
            m_CodeDomainPowerVr_Copy.Resize(0);
            m_SymbolRateVr_Copy.Resize(0);
            m_ActiveStateVr_Copy.Resize(0);
            m_CodeDomainErrorVr_Copy.Resize(0);
            m_SymbolWidthVr_Copy.Resize(0);
            m_symbolEvmVr_Copy.Resize(0);
            m_symbolMagErrorVr_Copy.Resize(0);
            m_symbolPhaseErrorVr_Copy.Resize(0);
            m_correctedIqVr_Copy.Resize(0);
            m_symbolPowerVr_Copy.Resize(0);
            m_chipPowerVr_Copy.Resize(0);
            m_demodBitsAllVr_Copy.Resize(0);
            m_demodBitsPackedVr_Copy.Resize(0);
            m_demodBitsVr_Copy.Resize(0);

            // Restores the range auto values saved by SaveRangeAutoShadow in PrepareResources.
            // Calling this without that earlier save restores whatever the shadow holds.
            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(this.DataDictionary);


            // The base release comes last, mirroring PrepareResources, which calls the base first.
            base.ReleaseResources();
        }
    }
}
