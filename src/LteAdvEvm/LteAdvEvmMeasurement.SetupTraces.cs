/*
 * Prepares a multi-carrier LTE-Advanced EVM measurement for a run and binds each display trace to
 * the data and carrier it should show. OnSetup resets per-run flags, applies the front-end gain
 * mode, and records the carrier count. It then classifies every trace into _viewCCCfg, runs the
 * MAC, result and setup helpers, and rebuilds trace steps only when parameters changed or a draw
 * engine became pending. SetupTracesCore compares _viewCCCfg against _viewCCCfgPrev to decide
 * which trace state to clear, then either configures each trace through a TraceOperation from the
 * pool or blanks it when its carrier has no result. The two demod dialog traces follow a parallel
 * path keyed by the carrier selected in the dialog. Trace name changes and clears lock _ctrlSync,
 * and invalid-data marking locks DataObject.SyncRoot.
 */
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.MAC;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Measurements.VSA;
using BriroDor.Physics;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.InstConfInterfaces;
using AgtVsaDataLib;
using AgtVsaStepsLib;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;

namespace BriroDor.Measurements.LteAdvEvm
{
    public abstract partial class LteAdvEvmMeasurement : VsaMeasurementBaseEx, ISAMMeasurement, ILteAdvEvmCommon, ILteaMeasurementDisplay, ILteAdvUserMappingGetter, ILteAdvUserDataProviders, ILteAdvActionHandlers
    {
        /// <summary>
        /// The order of these steps matters. The trace mapping and the helper
        /// Execute/UpdateSetup/Setup calls must all run before SetupTraces, because SetupTracesCore
        /// reads _viewCCCfg, asks _resultHelper whether a carrier has results, and indexes
        /// _macSetupHelper's parameter caches.
        /// </summary>
        protected override void OnSetup()
        {
            // Caches the NB-IoT flag for each of the MAX_COMPONENT_CARRIER carrier slots before
            // anything reads _isNBIoTCarriers during this setup.
            for (var i = 0; i < MAX_COMPONENT_CARRIER; i++)
            {
                _isNBIoTCarriers[i] = this.IsNBIoTCarrier(i);
            }
            this.ResetCcAverageIndex();

            // Only a single, non-averaged run is moved to the abort/restart-allowed state; in
            // continuous or averaging mode _inSingleMeas keeps its current value.
            if (!ContinuousMode.Value && !_averageEnabled.Value)
            {
                _inSingleMeas = SingleMeasState.AbortRestartAllowed;
            }

            // reset flag
            foreach (var viewCCCfg in _viewCCCfg)
            {
                // SetInvalidData skips any trace whose InvalidDataDisplayed flag is already set,
                // so clearing the flags here lets every trace be marked once again during this
                // run.
                viewCCCfg.InvalidDataDisplayed = false;
            }

            // Recomputation stays disabled and any queued request is dropped, so a stale request
            // from the previous run cannot act on the new setup.
            _canRecomputation = false;
            this.ClearRecomputationRequest();
            _isAborted = false;

            _autoRangeValues.Clear();

            // Auto runs automatic attenuation. Off does nothing. Any other mode runs RF input
            // power ranging when the hardware offers it and then calls AutoFeGainAvailable.
            if ((ManualAutoOff)_FeGainMode.Value == ManualAutoOff.Auto)
            {
                this.AutoAtten();
            }
            else if ((ManualAutoOff)_FeGainMode.Value != ManualAutoOff.Off)
            {
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    this.AutoPowerRanging();
                }

                IoUtils.AutoFeGainAvailable();
            }

            // Copies the live carrier count into NumComponentCarriersAtSetup, so later code sees
            // the count this setup was built with even if the user changes it afterwards.
            this.SyncNumberOfComponentCarrier();

            // Fills _viewCCCfg with each trace's carrier index, display name and data-register
            // flag, and rebinds register data to its trace.
            this.DispatchTraceInfoToComponentCarriers();
            // The cached copy-vectors flag has to be handed over before Execute, which consumes
            // the helper's settings.
            _macSetupHelper.IsCopyAutoToManualVectorsCachedV = _isCopyAutoToManualVectorsCached;
            _macSetupHelper.Execute();

            _resultHelper.UpdateSetup();

            _setupAssistant.Run();

            _macMeas.Setup();

            // A pending draw-engine connection on any main trace forces a full trace setup. The
            // pending slots are then promoted to Connected.
            if (this.CheckDrawEngineConnectionPending())
            {
                _forceSetup = true;
                this.SetDrawEngineConnectedFromPending();
            }

            // SetupTraces(false) leaves the demod dialog traces alone, because they are handled
            // just below. Saving the config afterwards makes this setup the baseline that the next
            // SetupTracesCore compares against.
            if (_parameterChanged || _forceSetup)
            {
                this.SetupTraces(false);
                this.SaveViewCCCfg2Prev();

                _parameterChanged = false;
                _forceSetup = false;
            }

            // A pending demod connection is set up and then marked Connected. NeedsReattach is set
            // up again but keeps its state.
            if (this.DrawEngineStateDemod == DrawEngineStatus.ConnectionPending)
            {
                SetupTracesDemod();
                this.DrawEngineStateDemod = DrawEngineStatus.Connected;
            }
            else if (this.DrawEngineStateDemod == DrawEngineStatus.NeedsReattach)
            {
                this.SetupTracesDemod();
            }
            _progressPercentage.Value = 0.0;
            this.ProgressChanged = true;
        }

        /// <summary>
        /// An index of -1 applies to all trace slots; any other value touches only that slot, and
        /// an index outside the range matches nothing. Only slots in ConnectionPending change
        /// state.
        /// </summary>
        private void SetDrawEngineConnectedFromPending(int index = -1)
        {
            for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                if (index == -1 || index == i)
                {
                    if (this.DrawEngineStates[i] == DrawEngineStatus.ConnectionPending)
                    {
                        this.DrawEngineStates[i] = DrawEngineStatus.Connected;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same index rule as SetDrawEngineConnectedFromPending and returns true at the
        /// first pending slot it finds.
        /// </summary>
        private bool CheckDrawEngineConnectionPending(int index = -1)
        {
            for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                if (index == -1 || index == i)
                {
                    if (this.DrawEngineStates[i] == DrawEngineStatus.ConnectionPending)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void SyncNumberOfComponentCarrier()
        {
            DataDictionary.SafeGet<IIntParameter>("NumComponentCarriersAtSetup").Value = DataDictionary.SafeGetValue<int>("NumComponentCarriers");
        }

        /// <summary>
        /// Trace keys are 1-based while _viewCCCfg and Traces are 0-based, hence i - 1. Each
        /// trace's data name is sorted into one of four cases: a data register, an ACP/OBW summary,
        /// a carrier-tagged result, or no data. When updateCfgOnly is true only _viewCCCfg changes
        /// and no trace step is touched.
        /// </summary>
        private void DispatchTraceInfoToComponentCarriers(bool updateCfgOnly = false)
        {
            for (int i = 1; i <= VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                var traceDataName = DataDictionary.SafeGet<IStringParameter>(TraceStateFactory.KeyTrc(NameStringTrace.DataName, i)).Value;
                // Reset on every pass, so that only traces found to be register-backed below end
                // up flagged.
                _viewCCCfg[i - 1].IsDataRegister = false;
                if (!TraceStateFactory.DataNameNoData(traceDataName))
                {
                    // IndexName returns a value above -1 only when the data name is a data
                    // register.
                    var index = DataRegisters.IndexName(traceDataName);
                    if (index > -1)
                    {
                        if (!updateCfgOnly)
                        {
                            int traceIndex = i - 1;
                            // When Traces is null, this continue also skips the config assignments
                            // further down, so this slot keeps its earlier CCIndex and
                            // IsDataRegister stays false.
                            if (this.Traces == null)
                            {
                                continue;
                            }
                            var currTrace = Traces[traceIndex];
                            var data = DataRegisters[index].Data;
                            IDataVector vec = data as IDataVector;
                            // Compares references, so the step input and display DataState are
                            // rebound only when the register holds a different object from the one
                            // the trace already shows.
                            if ((object)vec != (object)Traces[traceIndex].DataVector)
                            {
                                currTrace.Step.set_InputItem(0, data);
                                ((AgtVsaDisplayLib.IDisplayTrace)Traces[traceIndex].Custom).DataState = data;
                            }
                        }
                        // Register data belongs to no carrier. IsDataRegister keeps such traces in
                        // the update lists built by SetupTraceStepsForUpdateList, even though
                        // SetupTracesCore skips them.
                        _viewCCCfg[i - 1].CCIndex = ViewCCConfig.ViewCCIndex.None;
                        _viewCCCfg[i - 1].IsDataRegister = true;
                    }
                    else if (traceDataName.StartsWith("Acp Summary Trc"))
                    {
                        // The text after the prefix names the trace the summary is about; for
                        // example, "Acp Summary Trc3" yields "3".
                        string subString = traceDataName.Substring("Acp Summary Trc".Length);
                        this.UpdateTraceNameAndCCIndex(i, traceDataName, subString);
                    }
                    else if (traceDataName.StartsWith("Obw Summary Trc"))
                    {
                        string subString = traceDataName.Substring("Obw Summary Trc".Length);
                        this.UpdateTraceNameAndCCIndex(i, traceDataName, subString);
                    }
                    else
                    {
                        // Carrier numbers 0 to 4 become bit flags, so CC2 gives 4. Larger numbers,
                        // such as 32 for Cross-CC, are used as they are. A name with no CC tag
                        // yields 0 and therefore index 1, the same as CC0.
                        int ccNumber = this.GetCCNumberFromTraceName(traceDataName);
                        int ccIndex = 0;
                        if (ccNumber > -1 && ccNumber < 5)
                        {
                            ccIndex = (int)Math.Pow(2, ccNumber);
                        }
                        else if (ccNumber > -1)
                        {
                            ccIndex = ccNumber;
                        }
                        _viewCCCfg[i - 1].CCIndex = (ViewCCConfig.ViewCCIndex)ccIndex;

                        // Looks for "CCn " with its trailing space. Removing 4 characters strips
                        // exactly "CCn ", which only works for single-digit n, hence the ccNumber
                        // < 5 guard. For example, "CC1 Demod IQ Meas1" becomes "Demod IQ Meas1".
                        int pos = traceDataName.IndexOf(String.Format("CC{0} ", ccNumber));
                        if (pos > -1 && ccNumber < 5)
                        {
                            _viewCCCfg[i - 1].TraceName = traceDataName.Remove(pos, 4);
                        }
                        else
                        {
                            _viewCCCfg[i - 1].TraceName = traceDataName;
                        }
                    }
                }
                else
                {
                    // A trace with no data gets the NoData operation, which always uses carrier
                    // 0's cached parameters.
                    if (!updateCfgOnly)
                    {
                        if (this.Traces == null)
                        {
                            continue;
                        }
                        int traceIndex = i - 1;
                        var noDataOp = this.TraceOperationPool[TraceOperationID.NoData.CcHash()] as TraceOperation;
                        var currTrace = Traces[traceIndex];
                        if (noDataOp != null)
                        {
                            noDataOp.Setup(currTrace, DataDictionary,
                                            _macSetupHelper.BebopParamCache[0], 0);
                        }
                    }
                    // IsDataRegister is already false from the reset at the top of the loop.
                    _viewCCCfg[i - 1].CCIndex = ViewCCConfig.ViewCCIndex.None;
                }
            }
            // Second pass, for the two demod dialog traces: slot 0 shows IQ and slot 1 shows
            // detected allocations, each in its Layer variant when the link type is Layer. The
            // register name is built by replacing "CC0" in the hashed id with the dialog's
            // carrier; carrier 2 gives "CC2".
            var linkType = (LteLinkType)DataDictionary.SafeGet<IEnumParameter>(LteParameterNames.Demod_DemodLTELinkType).Value;
            int ccNumDialog = (int)DataDictionary.SafeGet<IEnumParameter>(LteParameterNames.LteAdvEvmSelectedComponentCarrier_List.Key).Value;
            for (int i = 0; i < 2; ++i )
            {
                string traceName = "";
                if (i == 0)
                {
                    if (linkType == LteLinkType.Layer)
                    {
                        traceName = TraceID.CcXLayerCcXIQ.CcHash().Replace("CC0", String.Format("CC{0}", ccNumDialog));
                    }
                    else
                    {
                        traceName = TraceID.CcXDemodCcXIQ.CcHash().Replace("CC0", String.Format("CC{0}", ccNumDialog));
                    }
                }
                else if (i == 1)
                {
                    if (linkType == LteLinkType.Layer)
                    {
                       traceName = TraceID.CcXLayerCcXDetectedAllocations.CcHash().Replace("CC0", String.Format("CC{0}", ccNumDialog));
                    }
                    else
                    {
                       traceName = TraceID.CcXDemodCcXDetectedAllocations.CcHash().Replace("CC0", String.Format("CC{0}", ccNumDialog));
                    }
                }
                else
                {
                    continue;
                }

                if (!TraceStateFactory.DataNameNoData(traceName))
                {
                    var index = DataRegisters.IndexName(traceName);
                    if (index > -1)
                    {
                        // Unlike the main traces, dialog traces only have their data rebound here;
                        // _viewCCCfg is not touched, and a name that is not a register is left as
                        // it is.
                        if (!updateCfgOnly)
                        {
                            if (TracesDemod != null)
                            {
                                // set data in dialog frame traces
                                int traceIndex = i;
                                var currTrace = TracesDemod[traceIndex];
                                var data = DataRegisters[index].Data;
                                IDataVector vec = data as IDataVector;
                                if ((object)vec != (object)TracesDemod[traceIndex].DataVector)
                                {
                                    currTrace.Step.set_InputItem(0, data);
                                    ((AgtVsaDisplayLib.IDisplayTrace)TracesDemod[traceIndex].Custom).DataState = data;
                                }
                            }
                        }

                    }
                }
                else
                {
                    // A dialog trace whose name means no data gets the NoData operation with
                    // carrier 0's parameters, in the same way as a main trace.
                    if (!updateCfgOnly)
                    {
                        if (TracesDemod != null)
                        {
                            int traceIndex = i;
                            var noDataOp = this.TraceOperationPool[TraceOperationID.NoData.CcHash()] as TraceOperation;
                            var currTrace = TracesDemod[traceIndex];
                            if (noDataOp != null)
                            {
                                noDataOp.Setup(currTrace, DataDictionary,
                                                _macSetupHelper.BebopParamCache[0], 0);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps an ACP/OBW summary trace to the carrier of the trace it refers to. A suffix that is
        /// not an integer falls back to trace 1. If that trace shows Spectrum1 or InstSpectrum1,
        /// its CC tag gives the index and the whole suffix is cut from the name. Otherwise the
        /// index is CC0 and a single last character is cut, so "Acp Summary Trc2" becomes "Acp
        /// Summary Trc" either way.
        /// </summary>
        private void UpdateTraceNameAndCCIndex(int i, string dataName, string subString)
        {
            int lineNumber = -1;
            int line = 1;
            bool isSpectrumTrace = false;
            if (int.TryParse(subString, out lineNumber))
            {
                line = lineNumber;
            }
            string test = this.DataDictionary.SafeGetValue<string>(TraceStateFactory.KeyTrc(NameStringTrace.DataName, line));
            if (test.Contains(TraceID.Spectrum1.CcHash()) || test.Contains(TraceID.InstSpectrum1.CcHash()))
            {
                isSpectrumTrace = true;
            }
            if (isSpectrumTrace)
            {
                int ccNumber = this.GetCCNumberFromTraceName(test);
                int ccIndex = 0;
                if (ccNumber > -1 && ccNumber < 5)
                {
                    // Uses the same encoding as the main trace loop: CC1 gives 2, and Cross-CC's
                    // 32 passes through unchanged.
                    ccIndex = (int)Math.Pow(2, ccNumber);
                }
                else if (ccNumber > -1)
                {
                    ccIndex = ccNumber;
                }
                _viewCCCfg[i - 1].CCIndex = (ViewCCConfig.ViewCCIndex)ccIndex;
                _viewCCCfg[i - 1].TraceName = dataName.Remove(dataName.Length - (subString).Length);
            }
            else
            {
                _viewCCCfg[i - 1].CCIndex = ViewCCConfig.ViewCCIndex.CC0;
                _viewCCCfg[i - 1].TraceName = dataName.Remove(dataName.Length - 1);
            }
        }

        /// <summary>
        /// Takes the first "CC" followed by digits, drops the "CC" and parses the rest, so "CC3
        /// Demod Error Summary" gives 3. Names that start with "Cross-CC" and carry no such tag
        /// give 32. Anything else, including digits too large for an int, gives 0, so the result is
        /// never negative.
        /// </summary>
        private int GetCCNumberFromTraceName(string traceName)
        {
            System.Text.RegularExpressions.Regex ccRegex = new System.Text.RegularExpressions.Regex(@"CC\d+");
            System.Text.RegularExpressions.Match matchCC = ccRegex.Match(traceName);
            if (matchCC.Value.Length > 0)
            {
                string ccNumberString = matchCC.Value.ToString().Remove(0, 2);
                int ccNumber = 0;
                if (int.TryParse(ccNumberString, out ccNumber))
                {
                    return ccNumber;
                }
            }
            else if (traceName.StartsWith("Cross-CC"))
            {
                return 32;
            }
            return 0;
        }

        /// <summary>
        /// "Foo_Trace12" gives 12. A key without "Trace" followed by digits gives 1, and digits
        /// that overflow an int give -1.
        /// </summary>
        private int GetTraceIndexFromKey(string key)
        {
            // Key in the format of "SomeKeys_TraceXX"
            System.Text.RegularExpressions.Regex ccRegex = new System.Text.RegularExpressions.Regex(@"Trace\d+");
            System.Text.RegularExpressions.Match matchTrace = ccRegex.Match(key);
            if (matchTrace.Value.Length > 0)
            {
                string traceIndexString = matchTrace.Value.ToString().Remove(0, 5);
                int traceIndex = 0;
                if (int.TryParse(traceIndexString, out traceIndex))
                {
                    return traceIndex;
                }

            }
            else
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// The old summary state and the trace are cleared before the base class assigns the new
        /// result name. All of this runs under _ctrlSync, so it cannot interleave with ClearTraces.
        /// </summary>
        public override void SetTraceDataName(ITraceView trace, string sResult)
        {
            lock (_ctrlSync)
            {
                this.ClearSummaryTraceState(trace);
                this.ClearTrace(trace);
                base.SetTraceDataName(trace, sResult);
            }
        }

        /// <summary>
        /// Does nothing before Traces exists; otherwise it clears every slot under the same lock
        /// that SetTraceDataName uses.
        /// </summary>
        protected override void ClearTraces()
        {
            if (this.Traces == null)
            {
                return;
            }
            lock (_ctrlSync)
            {
                for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
                {
                    var trace = this.Traces[i];
                    this.ClearSummaryTraceState(trace);
                    this.ClearTrace(trace);
                }
            }
        }

        /// <summary>
        /// Flags traces as inconsistent with a user change, at most once per trace until OnSetup
        /// clears InvalidDataDisplayed. Because &amp;&amp; binds tighter than ||, the guard rejects
        /// CrossCC, and also None with an index outside 0..MAX_NUM_TRACE_COUNT. The default
        /// arguments therefore do nothing. With None, an index equal to MAX_NUM_TRACE_COUNT marks
        /// every trace and a smaller index marks one trace; a carrier index marks each trace
        /// showing that carrier.
        /// </summary>
        public void SetInvalidData(ViewCCConfig.ViewCCIndex ccIndex = ViewCCConfig.ViewCCIndex.None, int traceIndex = -1)
        {
            if (IsWpfPresentation())
            {
                return;
            }
            if (ccIndex == ViewCCConfig.ViewCCIndex.CrossCC ||
                ccIndex == ViewCCConfig.ViewCCIndex.None && (traceIndex < 0 || traceIndex > VsaMeasurement.MAX_NUM_TRACE_COUNT))
            {
                return;
            }
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                if (ccIndex == ViewCCConfig.ViewCCIndex.None)
                {
                    if (traceIndex == VsaMeasurement.MAX_NUM_TRACE_COUNT)
                    {
                        for (int i = 0; i < VsaMeasurement.MAX_NUM_TRACE_COUNT; ++i)
                        {
                            if (!_viewCCCfg[i].InvalidDataDisplayed)
                            {
                                var dataState = Traces[i].DataState;
                                // The flag is set even when DataState is null, so a trace with no
                                // state is not tried again during this run.
                                if (dataState != null)
                                {
                                    dataState["TrcLedBits"] = 34;
                                    dataState["TrcLedReason"] = "Trace data is inconsistent with user change.";
                                    this.MeasEng_UpdateFromState(Traces[i].Step);
                                }
                                _viewCCCfg[i].InvalidDataDisplayed = true;
                            }

                        }
                    }
                    else if (!_viewCCCfg[traceIndex].InvalidDataDisplayed)
                    {
                        var dataState = Traces[traceIndex].DataState;
                        if (dataState != null)
                        {
                            // Uses LED bits 34 here, whereas SetupTracesCore uses 33 for a carrier
                            // that has no result.
                            dataState["TrcLedBits"] = 34;
                            dataState["TrcLedReason"] = "Trace data is inconsistent with user change.";
                            this.MeasEng_UpdateFromState(Traces[traceIndex].Step);
                        }
                        _viewCCCfg[traceIndex].InvalidDataDisplayed = true;
                    }
                }
                else
                {
                    for (int i = 0; i < VsaMeasurement.MAX_NUM_TRACE_COUNT; ++i)
                    {
                        if (_viewCCCfg[i].CCIndex == ccIndex &&
                            !_viewCCCfg[i].InvalidDataDisplayed)
                        {
                            var dataState = Traces[i].DataState;
                            if (dataState != null)
                            {
                                dataState["TrcLedBits"] = 34;
                                dataState["TrcLedReason"] = "Trace data is inconsistent with user change.";
                                this.MeasEng_UpdateFromState(Traces[i].Step);
                            }
                            _viewCCCfg[i].InvalidDataDisplayed = true;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// SetupTracesCore refills the limit list, and SetupTraceStepsForUpdateList then refills
        /// the two step lists. All three are cleared first so that steps from the previous setup
        /// are not pushed again. The demod traces are set up even when Traces is null.
        /// </summary>
        private void SetupTraces(bool setupDialogCC = true)
        {
            if (setupDialogCC)
            {
                this.SetupTracesDemod();
            }

            if (this.Traces == null)
            {
                return;
            }
            _traceStepsForUpdate.Clear();
            _traceLimitStepsForUpdate.Clear();
            _traceStepsForUpdatePending.Clear();

            this.SetupTracesCore();

            this.SetupTraceStepsForUpdateList();

            this.UpdateFromState(_traceStepsForUpdate);
        }

        /// <summary>
        /// Only slots that show a carrier or a data register are listed. Connected traces go to the
        /// update list unless onlyPending is true; unconnected ones always go to the pending list.
        /// </summary>
        private void SetupTraceStepsForUpdateList(int wndIndex = -1, bool onlyPending = false)
        {
            for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; ++i)
            {
                var currCfg = _viewCCCfg[i];
                var prevCfg = _viewCCCfgPrev[i];
                if (currCfg.CCIndex != ViewCCConfig.ViewCCIndex.None || currCfg.IsDataRegister)
                {
                    var trace = Traces[i];
                    if (trace.IsConnectedWithCtrl)
                    {
                        if (!onlyPending)
                        {
                            _traceStepsForUpdate.Add(trace.Step);
                        }
                    }
                    else
                    {
                        _traceStepsForUpdatePending.Add(trace.Step);
                    }
                }
            }
        }

        /// <summary>
        /// For each connected limit trace, the limit step's input state is emptied and then filled
        /// with a copy of the main step's state, so it mirrors that state exactly. The limit-state,
        /// first-pass and update calls then run in that order. Unconnected traces are skipped.
        /// </summary>
        private void UpdateLimitFromState()
        {
            foreach (var trace in _traceLimitStepsForUpdate)
            {
                if (trace.IsConnectedWithCtrl)
                {
                    var stepState = (AgtVsaDataLib.IState)trace.Step.get_InputItem(0);
                    var limitState = ((AgtVsaDataLib.IState)trace.Limit.get_InputItem(0));
                    limitState.RemoveAll();
                    stepState.CopyTo(limitState);
                    this.MeasEng_LimitState(trace, trace.Limit);
                    this.MeasEng_UpdatePass1(trace, trace.Limit);
                    this.MeasEng_UpdateFromState(trace, trace.Limit);
                }
            }
        }

        /// <summary>
        /// Limits are updated before the trace steps. Of an AggregateException only the first inner
        /// exception is kept: it is rethrown as it is if it is a COMException, and otherwise
        /// wrapped in one with its message. Other exception types propagate unchanged.
        /// </summary>
        private void UpdateFromState(List<IMeasStep> steps, bool updateLimit = true)
        {
            try
            {
                if (updateLimit)
                {
                    this.UpdateLimitFromState();
                }

                foreach (var step in steps)
                {
                    this.MeasEng_UpdateFromState(step);
                }
            }
            catch (AggregateException ex)
            {
                Exception innerEx = ex.InnerExceptions[0];
                if (innerEx is COMException)
                {
                    throw innerEx;
                }
                else
                {
                    throw new COMException(innerEx.Message, innerEx);
                }
            }
        }

        /// <summary>
        /// A wndIndex of -1 sets up every slot, and any other value sets up only that slot. Slots
        /// with CCIndex None, including data registers, are skipped.
        /// </summary>
        private void SetupTracesCore(int wndIndex = -1, bool forceSetupTrace = false)
        {
            for (int traceIndex = 0; traceIndex < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; ++traceIndex)
            {
                if (wndIndex == -1 || wndIndex == traceIndex)
                {
                    var currCfg = _viewCCCfg[traceIndex];
                    var prevCfg = _viewCCCfgPrev[traceIndex];
                    if (currCfg.CCIndex != ViewCCConfig.ViewCCIndex.None)
                    {
                        int ccNumber = 0;
                        bool resultAvailable = false;
                        bool crossCC = false;
                        if (currCfg.CCIndex == ViewCCConfig.ViewCCIndex.CrossCC)
                        {
                            crossCC = true;
                        }
                        else
                        {
                            // Turns the bit flag back into a carrier number; for example, 4 gives
                            // 2.
                            ccNumber = (int)Math.Log((int)currCfg.CCIndex, 2);
                            resultAvailable = _resultHelper.IsResultAvailable(_macMeas, ccNumber);
                        }

                        var trace = Traces[traceIndex];

        
                        // Clear state if setup has critical change
                        // or previous trace is summary-like trace
                        if (currCfg.CCIndex != prevCfg.CCIndex
                            || string.Compare(currCfg.TraceName, prevCfg.TraceName, true) != 0)
                        {
                            this.ClearTraceState(trace);
                        }
                        else if (currCfg.TraceName.IndexOf("Summary") >= 0
                            || currCfg.TraceName.IndexOf("Table1") >= 0
                            || currCfg.TraceName.IndexOf("Info1") >= 0
                            || currCfg.TraceName.IndexOf("Weights1") >= 0)
                        {
                            this.ClearTraceState(trace);
                        }

                        // Only these emission and frequency-response traces take part in the limit
                        // update that UpdateLimitFromState performs.
                        if (currCfg.TraceName.IndexOf("Demod In-band Emissions1") >= 0
                            || currCfg.TraceName.IndexOf("Demod Per Slot Eq Chan Freq Resp1") >= 0
                            || currCfg.TraceName.IndexOf("Cross-CC In-band Emissions1") >= 0)
                        {
                            _traceLimitStepsForUpdate.Add(Traces[traceIndex]);
                        }
                        // The title is set before the availability check, so traces for
                        // unavailable or skipped carriers are still titled.
                        this.SetupTraceTitle(trace, currCfg.CCTraceName);
                        // If any carrier is NB-IoT, a cross-CC trace gets no operation at all. A
                        // per-carrier trace on an NB-IoT carrier that is not enabled for NB-IoT,
                        // where enablement depends on whether the link is uplink, is marked
                        // invalid and skipped.
                        if (crossCC
                            || resultAvailable)
                        {
                            bool isAnyNBIOTCarrierOn = false;
                            foreach (var flag in _macSetupHelper.IsNBIoTCarriers)
                            {
                                isAnyNBIOTCarrierOn |= flag;
                            }
                            if (crossCC)
                            {
                                if (isAnyNBIOTCarrierOn)
                                {
                                    continue;
                                }
                            }
                            else if (currCfg.CCNumber <= 4 && currCfg.CCNumber >= 0)
                            {
                                if (_macSetupHelper.IsNBIoTCarriers[currCfg.CCNumber])
                                {
                                    var dialogLinkType = (LteLinkType)DataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value;
                                    if (!this.IsNBIotEnabledTrace(currCfg.CCNumber, currCfg.CCTraceName, dialogLinkType == LteLinkType.Uplink))
                                    {
                                        // Marks only the trace at this index.
                                        SetInvalidData(ViewCCConfig.ViewCCIndex.None, traceIndex);
                                        continue;
                                    }
                                }
                            }

                            // If the pool yields no TraceOperation for this name, the trace keeps
                            // only its title and whatever state-clearing happened above.
                            var traceOp = this.TraceOperationPool[currCfg.TraceName] as TraceOperation;

                            if (traceOp != null)
                            {
                                if (crossCC)
                                {
                                    // Cross-CC receives the whole parameter cache array, while a
                                    // per-carrier trace receives only its own carrier's slot, plus
                                    // the matching non-Bebop slot when the operation needs it.
                                    traceOp.SetupCrossCC(trace, DataDictionary,
                                                     _macSetupHelper.BebopParamCache);
                                }
                                else
                                {
                                    if (traceOp.IsNonBebopParameterNeeded)
                                    {

                                        traceOp.SetupNonBebop(trace, DataDictionary,
                                                                _macSetupHelper.BebopParamCache[ccNumber],
                                                                _macSetupHelper.NonBebopParamCache[ccNumber], ccNumber);

                                    }
                                    else
                                    {
                                        traceOp.Setup(trace, DataDictionary,
                                                            _macSetupHelper.BebopParamCache[ccNumber],
                                                            ccNumber);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When the carrier has no result, the data vector and the two state
                            // arrays (when present) are reset with zero arguments, and the trace
                            // shows LED bits 33 with the not-available reason.
                            var data = trace.DataVector;
                            var state = trace.DataState;
                            if (data != null)
                            {
                                data.DataSet(0, 0);
                            }

                            if (state != null)
                            {
                                {
                                    object test;
                                    if (state.TryGetItem("DemodOFDMSubcarType", out test))
                                    {
                                        state.ItemArrayDataSet("DemodOFDMSubcarType", 0, 0);
                                    }
                                }
                                {
                                    object test;
                                    if (state.TryGetItem("DataLabelIdxs", out test))
                                    {
                                        state.ItemArrayDataSet("DataLabelIdxs", 0, 0);
                                    }
                                }
                            }

                            state["TrcLedBits"] = 33;
                            state["TrcLedReason"] = "This component carrier is not available, so no data to display";
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Does nothing unless dialog traces exist and the dialog trace is active. Each of the two
        /// steps goes to the connected or the pending demod list; nothing is pushed to the engine
        /// here.
        /// </summary>
        private void SetupTracesDemod()
        {
            if (TracesDemod == null ||
                !ActiveDemodDialogTrace)
            {
                return;
            }

            this._traceStepsForUpdateDemod.Clear();
            this._traceStepsForUpdatePendingDemod.Clear();
            this.SetupTracesCoreDemod();
            for (int i = 0; i < 2; ++i)
            {
                var trace = TracesDemod[i];
                if (trace.IsConnectedWithCtrl)
                {
                    this._traceStepsForUpdateDemod.Add(trace.Step);
                }
                else
                {
                    this._traceStepsForUpdatePendingDemod.Add(trace.Step);
                }
            }
        }
        /// <summary>
        /// Unlike SetupTracesCore, this has no comparison with a previous config, no NB-IoT check
        /// and no limit list. The carrier comes from the dialog selection and the titles are fixed
        /// per slot and link type.
        /// </summary>
        private void SetupTracesCoreDemod()
        {
            if (TracesDemod == null ||
                !this.ActiveDemodDialogTrace)
            {
                return;
            }
            {
                var linkType = (LteLinkType)DataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value;
                int ccNumber = (int)DataDictionary.SafeGet<IEnumParameter>(LteParameterNames.LteAdvEvmSelectedComponentCarrier_List.Key).Value;
                // The dialog value is used directly as the carrier number and cache index; no
                // bit-flag decoding is needed here.
                bool resultAvailable = _resultHelper.IsResultAvailable(_macMeas, ccNumber);

                string internalTitle = "";
                for (int i = 0; i < 2; ++i)
                {
                    var trace = TracesDemod[i];
                    if (i == 0)
                    {
                        if (linkType == BriroDor.Types.LteLinkType.Layer)
                        {
                            internalTitle = TraceID.LayerIQMeas1.CcHash();
                        }
                        else
                        {
                            internalTitle = TraceID.DemodIQMeas1.CcHash();
                        }
                    }
                    else if (i == 1)
                    {
                        if (linkType == BriroDor.Types.LteLinkType.Layer)
                        {
                            internalTitle = TraceID.LayerDetectedAllocationsTime1.CcHash();
                        }
                        else
                        {
                            internalTitle = TraceID.DemodDetectedAllocationsTime1.CcHash();
                        }
                    }
                    else
                    {
                        continue;
                    }

                    this.SetupTraceTitle(trace, internalTitle);

                    if (resultAvailable)
                    {
                        var traceOp = this.TraceOperationPool[internalTitle] as TraceOperation;

                        if (traceOp != null)
                        {
                            if (traceOp.IsNonBebopParameterNeeded)
                            {

                                traceOp.SetupNonBebop(trace, DataDictionary,
                                                        _macSetupHelper.BebopParamCache[ccNumber],
                                                        _macSetupHelper.NonBebopParamCache[ccNumber], ccNumber);

                            }
                            else
                            {
                                traceOp.Setup(trace, DataDictionary,
                                                _macSetupHelper.BebopParamCache[ccNumber],
                                                ccNumber);
                            }
                        }
                    }
                    else
                    {
                        var data = trace.DataVector;
                        var state = trace.DataState;
                        if (data != null)
                        {
                            data.DataSet(0, 0);
                        }

                        if (state != null)
                        {
                            {
                                object test;
                                if (state.TryGetItem("DemodOFDMSubcarType", out test))
                                {
                                    state.ItemArrayDataSet("DemodOFDMSubcarType", 0, 0);
                                }
                            }
                            {
                                object test;
                                if (state.TryGetItem("DataLabelIdxs", out test))
                                {
                                    state.ItemArrayDataSet("DataLabelIdxs", 0, 0);
                                }
                            }
                        }

                        state["TrcLedBits"] = 33;
                        state["TrcLedReason"] = "This component carrier is not available, so no data to display";
                    }
                }
            }
        }

        /// <summary>
        /// A WPF presentation gets an empty title. Otherwise the title is looked up in the
        /// display-name pool by internal name.
        /// </summary>
        private void SetupTraceTitle(ITraceView currentTraceView, string internalTitle)
        {
            if (IsWpfPresentation())
            {
                currentTraceView.DataState["TrcTtl"] = "";
            }
            else
            {
                currentTraceView.DataState["TrcTtl"] = _traceDisplayNamePool[internalTitle];
            }
        }

        /// <summary>
        /// Resetting the recomputation flags and carrier before Execute makes this run count as a
        /// fresh acquisition rather than a recomputation of one carrier.
        /// </summary>
        protected override void OnAcquisition()
        {
            _inRecomputation = false;
            _macMeas.RecomputeCCNumber = 0;
            _macMeas.InRecomputation = false;

            this.ClearRecomputationRequest();
            _macMeas.Execute();
        }

        /// <summary>
        /// Removes 4 characters starting at the first "CC", wherever it occurs, so "CC1 Demod IQ
        /// Meas1" becomes "Demod IQ Meas1". At least 4 characters must follow that position, or
        /// Remove throws ArgumentOutOfRangeException.
        /// </summary>
        protected override string TranslateTraceName(string sName)
        {
            string translatedName;
            var ccLocation = sName.IndexOf("CC");
            if (ccLocation > -1)
            {
                translatedName = sName.Remove(ccLocation, 4);
            }
            else
            {
                translatedName = sName;
            }

            return translatedName;
        }
    }
}
