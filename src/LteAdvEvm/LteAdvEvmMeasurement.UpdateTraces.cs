/*
 * Refreshes the measurement's trace windows and scalar results from per-carrier calculation
 * output, and serves queued recomputation requests. OnProcessResults is the entry point after each
 * acquisition or recomputation: it either dispatches a dequeued request to the MAC layer and then
 * calls UpdateTraces, or, for a normal acquisition, goes through DoUpdateTrace and UpdateTrace to
 * UpdateScalarResults and UpdateTraces. UpdateTraces calls PrepareUpdateTraces to clear the shared
 * step lists and build the window order. It then fills each window through its TraceOperation,
 * collects measurement steps, and executes them in a fixed order. ValidateDisplay repeats setup
 * and update once a draw-engine connection is pending, using the shared _forceUpdateYCoordinate
 * flag.
 */
#pragma warning disable 1591
// ===================================================================
/// <summary>
///     the measurement base class for LteAdvEvmMeasurement,
///     LteAdvEvmMeasurement derived from VsaMeasurementBaseEx.
/// </summary>
// ===================================================================
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.StateMachine;
using BriroDor.Types;
using Agilent.Vsa.Steps;
using AgtVsaDataLib;
using AgtVsaStepsLib;
using Keysight.Ccl.Api.UI.Scpi;

using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Application;

namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// This is the measurement base class of ADV_EVM.
    /// </summary>
    public abstract partial class LteAdvEvmMeasurement : VsaMeasurementBaseEx, ISAMMeasurement, ILteAdvEvmCommon,
        ILteaMeasurementDisplay, ILteAdvUserMappingGetter, ILteAdvUserDataProviders, ILteAdvActionHandlers
    {
        /// <summary>
        /// ccODIndex is a carrier bit mask, and the default 63 selects every carrier bit from 0 to
        /// 5. A wndIndex of -1 updates all windows, while any other value updates only that window.
        /// updateDialogCC also refreshes the demod dialog traces before the main windows.
        /// </summary>
        private void UpdateTraces(int ccODIndex = 63, int wndIndex = -1, bool updateDialogCC = true)
        {
            if (updateDialogCC) UpdateTracesDemod();

            // Clears every step list filled below and, for an all-window update, rebuilds
            // _traceUpdateOrder so that the ACP and OBW summary traces come after every other
            // trace.
            PrepareUpdateTraces(wndIndex);

            int ccInd = 0;
            // Records whether a carrier-0 frame summary table reached the scalar parameter; if it
            // stays false, the parameter is set to NaN at the end.
            bool parameterIsSetFrameSummaryScalareResults = false;

            int i = 0;
            // First pass: computes trace data and collects steps, but executes nothing until every
            // window has been visited.
            for (i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                if (wndIndex == -1 || wndIndex == i)
                {
                    int tracindex;
                    // PrepareUpdateTraces leaves _traceUpdateOrder empty for a single-window
                    // update, so in that case the window index is used directly instead of the
                    // sorted order.
                    if (wndIndex == -1)
                        tracindex = _traceUpdateOrder[i];
                    else
                        tracindex = i;

                    ViewCCConfig viewCCCfg = _viewCCCfg[tracindex];
                    bool isValidExtraIndex = false;
                    bool isValidCrossCC = false;
                    bool acpVisibilityChange = false;
                    bool obwVisibilityChange = false;
                    bool isAcpTrace = false;
                    bool isObwTrace = false;
                    BriroDor.Measurements.VSA.ITraceView traceView = Traces[tracindex];

                    // A window showing a data register gets its Y coordinate from the 1-based
                    // trace parameter, and its step is queued whether or not any carrier result
                    // exists.
                    if (viewCCCfg.IsDataRegister)
                    {
                        YCoordinateType YC = (YCoordinateType)MeasUtil.StateIndex1(DataDictionary
                            , NameStringTrace.YCoordinate, tracindex + 1).Value;
                        // _forceUpdateYCoordinate makes the assignment happen even when the value
                        // is unchanged, which ValidateDisplay relies on after a reconnect.
                        if (Traces[tracindex].YCoordinate != YC || this._forceUpdateYCoordinate)
                            Traces[tracindex].YCoordinate = YC;

                        if (traceView.IsConnectedWithCtrl)
                            _traceStepsForExecute.Add(traceView.Step);
                    }

                    // CCIndex is a flag value that is tested against the requested mask. For
                    // example, a flag of 4 with mask 63 passes, while mask 1 would skip this
                    // window.
                    if (viewCCCfg.CCIndex != ViewCCConfig.ViewCCIndex.None
                        && (viewCCCfg.CCIndex & (ViewCCConfig.ViewCCIndex)ccODIndex) != 0)
                    {
                        if (viewCCCfg.CCIndex == ViewCCConfig.ViewCCIndex.CrossCC)
                            isValidCrossCC = true;
                        else
                        {
                            // Converts a single-bit carrier flag into its bit position, so a flag
                            // value of 4 gives carrier index 2, which then indexes the per-carrier
                            // output and parameter caches.
                            ccInd = (int)Math.Log((int)viewCCCfg.CCIndex, 2);
                            isValidExtraIndex = _resultHelper.IsResultAvailable(_macMeas, ccInd);
                        }

                        // The window is only processed when it is cross-carrier or when its
                        // carrier actually has results; otherwise its trace is left untouched in
                        // this pass.
                        if (isValidCrossCC || isValidExtraIndex) // related count has been setup
                        {
                            string traceName = viewCCCfg.TraceName;
                            TraceOperation mo = TraceOperationPool[traceName] as TraceOperation;

                            // Only the spectrum windows carry ACP or OBW calculations, and whether
                            // each one is shown is read per window from the visibility arrays.
                            if (traceName.Trim().Equals("Spectrum1") || traceName.Trim().Equals("Inst Spectrum1"))
                            {
                                isAcpTrace = DataDictionary.SafeGetValue<bool>(NameStringAcp.AcpVisibleArray[tracindex]);
                                isObwTrace = DataDictionary.SafeGetValue<bool>(NameStringMeas.ObwVisibleArray[tracindex]);
                            }
                            // Summary windows are not executed directly here; their steps are
                            // re-read from state after the first pass, once the spectrum windows
                            // have produced their results.
                            acpVisibilityChange = traceName.IndexOf("Acp Summary Trc") >= 0;
                            obwVisibilityChange = traceName.IndexOf("Obw Summary Trc") >= 0;

                            if (acpVisibilityChange)
                                _traceAcpStepsForUpdate.Add(Traces[tracindex]);
                            if (obwVisibilityChange)
                                _traceObwStepsForUpdate.Add(Traces[tracindex]);


                            if (mo != null)
                            {
                                // The trace counts as NB-IoT when any configured carrier is
                                // NB-IoT, and in that case cross-carrier traces are skipped
                                // entirely, including their Y coordinate and step collection.
                                bool isLTEnbIoT = false;
                                foreach (bool isCarrierNBIoT in _macSetupHelper.IsNBIoTCarriers)
                                {
                                    isLTEnbIoT |= isCarrierNBIoT;
                                }

                                if (isValidCrossCC)
                                {
                                    if (isLTEnbIoT)
                                        continue;
                                }
                                else
                                {
                                    // CCNumber is bounds-checked to 0 through 4 before indexing
                                    // the NB-IoT array. A trace that is not enabled for NB-IoT in
                                    // the current link direction marks that carrier's data invalid
                                    // and is skipped.
                                    if (viewCCCfg.CCNumber <= 4 && viewCCCfg.CCNumber >= 0
                                      && _macSetupHelper.IsNBIoTCarriers[viewCCCfg.CCNumber])
                                    {
                                        LteLinkType linkType = (LteLinkType) DataDictionary
                                                                .SafeGet<IEnumParameter>(NameStringDemodConfig.DemodLTELinkType).Value;
                                        if (
                                            !IsNBIotEnabledTrace(viewCCCfg.CCNumber,
                                                viewCCCfg.CCTraceName, linkType == LteLinkType.Uplink))
                                        {
                                            SetInvalidData(ViewCCConfig.ViewCCIndex.None, viewCCCfg.CCNumber);

                                            continue;
                                        }
                                    }
                                }

                                // Cross-carrier traces read the whole output list. Per-carrier
                                // traces use the output and parameter caches for ccInd, and the
                                // non-Bebop parameter cache is passed in only when the operation
                                // asks for it.
                                if (isValidCrossCC)
                                {
                                    mo.UpdateCrossCC(traceView,
                                        DataDictionary, _macSetupHelper.BebopParamCache, _macMeas.BebopOutputList);
                                }
                                else if (mo.IsNonBebopParameterNeeded)
                                {
                                    mo.UpdateNonBebop(traceView, DataDictionary,
                                        _macMeas.BebopOutputList[ccInd],
                                        _macSetupHelper.BebopParamCache[ccInd],
                                        _macSetupHelper.NonBebopParamCache[ccInd],
                                        ccInd);
                                }
                                else
                                {
                                    mo.Update(traceView, DataDictionary, _macMeas.BebopOutputList[ccInd],
                                        _macSetupHelper.BebopParamCache[ccInd], ccInd);
                                }
                            }

                            // The ACP and OBW blocks run only for visible spectrum windows, after
                            // the trace data has been refreshed above.
                            if (isAcpTrace || isObwTrace)
                            {
                                var tr = traceView;
                                if (isAcpTrace)
                                {
                                    // Builds the calculation input from a copy of the trace vector
                                    // whose state is first emptied and then refilled from the
                                    // trace's own state. This way the step sees the current trace
                                    // settings and no stale results.
                                    tr.DataVector.CopyTo(tr.DataVectorB as VsaDataVector);
                                    IState dataVecB = tr.DataVectorB as IState;
                                    dataVecB.RemoveAll();
                                    IState state = tr.DataState;
                                    state.CopyTo(dataVecB);
                                    object o = tr.DataVectorB;
                                    tr.Acp.set_InputItem(0, o);
                                    // The ACP step is prepared in a fixed order (limit state,
                                    // first update pass, update from state) and only then
                                    // executed, so its settings are applied before it runs.
                                    MeasEng_LimitState(tr, tr.Acp);
                                    MeasEng_UpdatePass1(tr, tr.Acp);
                                    MeasEng_UpdateFromState(tr, tr.Acp);
                                    MeasEng_Execute(tr.Acp);
                                    IState execOutput = tr.Acp.get_OutputItem(0) as IState;
                                    // The ACP result is copied back into the trace's own state,
                                    // where the ACP summary window reads it later.
                                    object obj = execOutput["AcpResults"];
                                    state["AcpResults"] = obj;
                                }
                                if (isObwTrace)
                                {
                                    // Same preparation as the ACP block, but run through the OBW
                                    // step; the five OBW values are then copied back into the
                                    // trace state by name.
                                    tr.DataVector.CopyTo(tr.DataVectorB as VsaDataVector);
                                    IState dataVecB = tr.DataVectorB as IState;
                                    dataVecB.RemoveAll();
                                    IState state = tr.DataState;
                                    state.CopyTo(dataVecB);
                                    object o = tr.DataVectorB;
                                    tr.Obw.set_InputItem(0, o);
                                    MeasEng_LimitState(tr, tr.Obw);
                                    MeasEng_UpdatePass1(tr, tr.Obw);
                                    MeasEng_UpdateFromState(tr, tr.Obw);
                                    MeasEng_Execute(tr.Obw);
                                    IState execOutput = tr.Obw.get_OutputItem(0) as IState;
                                    object obj = execOutput["ObwLowerF"];
                                    state["ObwLowerF"] = obj;
                                    obj = execOutput["ObwUpperF"];
                                    state["ObwUpperF"] = obj;
                                    obj = execOutput["Obw"];
                                    state["Obw"] = obj;
                                    obj = execOutput["ObwCentroid"];
                                    state["ObwCentroid"] = obj;
                                    obj = execOutput["ObwOffset"];
                                    state["ObwOffset"] = obj;
                                }
                            }

                            // The Y coordinate is applied again after the data update, with the
                            // same force rule as for data register windows.
                            YCoordinateType YC = (YCoordinateType)MeasUtil.StateIndex1(DataDictionary, NameStringTrace.YCoordinate, tracindex + 1).Value;
                            if (Traces[tracindex].YCoordinate != YC || this._forceUpdateYCoordinate)
                                Traces[tracindex].YCoordinate = YC;

                            // Only windows that have a trace operation and a connected control get
                            // their step executed in the second phase.
                            if (mo != null && traceView.IsConnectedWithCtrl)
                                _traceStepsForExecute.Add(traceView.Step);

                            // Steps for windows still waiting for a draw-engine connection are
                            // also kept aside in the pending list.
                            if (CheckDrawEngineConnectionPending(wndIndex))
                                _traceStepsForExecutePending.Add(traceView.Step);

                            // In-band emission and equalizer channel frequency response windows
                            // are matched by name and get their limit step executed before the
                            // main steps.
                            if (traceName.IndexOf("Demod In-band Emissions1") >= 0
                                || traceName.IndexOf("Demod Per Slot Eq Chan Freq Resp1") >= 0
                                || traceName.IndexOf("Cross-CC In-band Emissions1") >= 0)
                                _traceLimitStepsForExecute.Add(Traces[tracindex]);

                            // The frame summary table of carrier index 0 is published as the
                            // scalar result list.
                            if ((traceName == "Demod Frame Summary1") && (ccInd == 0))
                            {
                                double[] tableValue = traceView.TableValues;
                                SAListParameter<double> FrameSummaryScalareResults =
                                    DataDictionary.SafeGet<SAListParameter<double>>(NameStringScalar.FrameSummaryScalareResults);
                                FrameSummaryScalareResults.Value = new SAListValue<double>(tableValue);
                                parameterIsSetFrameSummaryScalareResults = true;
                            }
                        }
                    }
                }
            }

            // Execution phase in a fixed order: limit steps first, then the ACP and OBW summary
            // steps re-read their state, and finally every collected main step runs.
            try
            {
                foreach (ITraceView traceView in _traceLimitStepsForExecute)
                {
                    // The limit input is prepared the same way as the ACP input, from a copy of
                    // the vector whose state is replaced by the trace state.
                    traceView.DataVector.CopyTo(traceView.DataVectorB as VsaDataVector);
                    IState inputObj = traceView.DataVectorB as IState;
                    inputObj.RemoveAll();
                    IState state = traceView.DataState;
                    inputObj.RemoveAll();
                    state.CopyTo(inputObj);

                    object o = traceView.DataVectorB;
                    traceView.Limit.set_InputItem(0, o);
                    IState execOutput = traceView.Limit.get_OutputItem(0) as IState;
                    IState inputStep = traceView.Step.get_InputItem(0) as IState;

                    MeasEng_Execute(traceView.Limit);
                    IState state2 = traceView.DataState;
                    // After the limit runs, the old LED bits entry is removed from the trace state
                    // and the step input receives a fresh TrcLedBits value.
                    state2.Remove("TrcLedBitsOld");
                    inputStep["TrcLedBits"] = 32;
                }

                foreach (ITraceView traceView in _traceAcpStepsForUpdate)
                {
                    MeasEng_UpdateFromState(traceView.Step);
                }

                foreach (var traceView in _traceObwStepsForUpdate)
                {
                    MeasEng_UpdateFromState(traceView.Step);
                }

                foreach (IMeasStep mstep in _traceStepsForExecute)
                {
                    MeasEng_Execute(mstep);

                    IState inputStep = mstep.get_InputItem(0) as IState;
                }
            }
            catch (AggregateException exception)
            {
                // Only the first inner exception is rethrown. A COMException passes through
                // unchanged, and any other exception is wrapped in a COMException that keeps its
                // message and inner exception.
                Exception e = exception.InnerExceptions[0];
                if (e is COMException)
                    throw e;
                else
                    throw new COMException(e.Message, e);
            }

            // Second pass, in plain window order, after all steps have executed. It reapplies the
            // Y coordinate without forcing and re-reads the carrier-0 frame summary table so the
            // scalar list reflects the executed step. This pass checks only that CCIndex is not
            // None and does not check the ccODIndex mask.
            for (i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                if (wndIndex == -1 || wndIndex == i)
                {
                    ViewCCConfig viewCCCfg = _viewCCCfg[i];
                    ViewCCConfig viewCCCfgPrev = this._viewCCCfgPrev[i];

                    bool isValidExtraIndex = false;
                    bool isValidCrossCC = false;
                    if (viewCCCfg.CCIndex != ViewCCConfig.ViewCCIndex.None)
                    {
                        if (viewCCCfg.CCIndex == ViewCCConfig.ViewCCIndex.CrossCC)
                            isValidCrossCC = true;
                        else
                        {
                            // Same flag-to-index conversion as in the first pass, for example a
                            // flag of 4 gives 2.
                            ccInd = (int)Math.Log((int)viewCCCfg.CCIndex, 2);
                            isValidExtraIndex = _resultHelper.IsResultAvailable(_macMeas, ccInd);
                        }

                        if (isValidCrossCC || isValidExtraIndex)
                        {
                            ITraceView traceView = Traces[i];
                            YCoordinateType YC = (YCoordinateType)MeasUtil.StateIndex1(DataDictionary
                                , NameStringTrace.YCoordinate, i + 1).Value;
                            if (Traces[i].YCoordinate != YC)
                                Traces[i].YCoordinate = YC;

                            if (viewCCCfg.TraceName == "Demod Frame Summary1" && ccInd == 0)
                            {
                                double[] tableValue = traceView.TableValues;
                                SAListParameter<double> FrameSummaryScalareResults =
                                    DataDictionary.SafeGet<SAListParameter<double>>(NameStringScalar.FrameSummaryScalareResults);
                                FrameSummaryScalareResults.Value = new SAListValue<double>(tableValue);
                                parameterIsSetFrameSummaryScalareResults = true;
                            }
                        }
                    }
                }
            }

            // Rescales either the single requested window or all windows.
            Traces.RefreshScale(wndIndex);

            // A single-window update always auto-scales that window's Y axis. A full update
            // auto-scales every window only once after a recall, then clears the flag.
            if (wndIndex != -1)
                Traces[wndIndex].YScaleAuto();
            else
            {
                if (this._yAutoScaleAfterRecall)
                {
                    for (i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
                        Traces[i].YScaleAuto();

                    this._yAutoScaleAfterRecall = false;
                }
            }

            // When no carrier-0 frame summary was handled, the scalar list becomes a single NaN
            // element instead of keeping earlier values.
            if (!parameterIsSetFrameSummaryScalareResults)
            {
                double[] nantable = {Double.NaN};
                SAListParameter<double> FrameSummaryScalareResults =
                    DataDictionary.SafeGet<SAListParameter<double>>(NameStringScalar.FrameSummaryScalareResults);
                FrameSummaryScalareResults.Value = new SAListValue<double>(nantable);
            }
        }

        /// <summary>
        /// Resets all per-update step lists so that nothing collected in a previous call is
        /// executed again.
        /// </summary>
        private void PrepareUpdateTraces(int wndIndex = -1)
        {
            _traceStepsForExecute.Clear();
            _traceStepsForExecutePending.Clear();
            _traceLimitStepsForExecute.Clear();
            _traceAcpStepsForUpdate.Clear();
            _traceObwStepsForUpdate.Clear();
            _traceUpdateOrder.Clear();

            // A single-window update needs no ordering, so _traceUpdateOrder stays empty.
            if (wndIndex != -1)
                 return;

            for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                _traceUpdateOrder.Add(i);
            }

            ViewCCConfig viewCCCfg1 = _viewCCCfg[0], viewCCCfg2 = _viewCCCfg[1];
            bool bNeedChangeSequence = true;
            // A bubble sort over window indices that swaps adjacent entries only when
            // CompareTraceName says a summary trace precedes a non-summary one. Because of this,
            // relative order within each group is kept. For example, the names Acp Summary Trc1,
            // Spectrum1, Demod Frame Summary1 at indices 0,1,2 end up in the order 1,2,0.
            for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                for (int j = 1; j < (VsaMeasurementSuper.MAX_NUM_TRACE_COUNT - i); j++)
                {
                    viewCCCfg1 = _viewCCCfg[_traceUpdateOrder[j - 1]];
                    viewCCCfg2 = _viewCCCfg[_traceUpdateOrder[j]];
                    string traceName2 = viewCCCfg2.TraceName;
                    string traceName1 = viewCCCfg1.TraceName;
                    bNeedChangeSequence = CompareTraceName(traceName2, traceName1);
                    if (bNeedChangeSequence)
                        _traceUpdateOrder.Reverse(j - 1, 2);
                }
            }
        }

        private void UpdateTracesDemod()
        {
            // Runs only in the WPF presentation when the demod dialog traces exist and are active.
            if (!MeasurementBase.IsWpfPresentation()
                || TracesDemod == null || !ActiveDemodDialogTrace)
                return;

            _traceStepsForExecuteDemod.Clear();
            _traceStepsForExecutePendingDemod.Clear();

            // The dialog shows only the carrier chosen by the selected-component-carrier
            // parameter, and its link type picks between layer trace names and demod trace names.
            LteLinkType linkType = (LteLinkType)DataDictionary.SafeGet<IEnumParameter>(NameStringDemodConfig.DemodLTELinkType).Value;
            int ccInd = (int)DataDictionary.SafeGet<IEnumParameter>(NameStringDemodConfig.LteAdvEvmSelectedComponentCarrier).Value;
            bool isResultAvailable = _resultHelper.IsResultAvailable(_macMeas, ccInd);

            string traceName = ""; // for IQ and Data traces.. 
            for (int id = 0; id < MeasurementBaseEx.DialogTracesDemType.Length; id++)
            {
                // Dialog trace 0 shows the IQ measurement, and every other dialog trace shows the
                // detected allocations over time.
                if (id == 0)
                {
                    if (linkType == LteLinkType.Uplink)
                        traceName = "Layer IQ Meas1";
                    else
                        traceName = "Demod IQ Meas1";
                }
                else
                {
                    if (linkType == LteLinkType.Uplink)
                        traceName = "Layer Detected Allocations Time1";
                    else
                        traceName = "Demod Detected Allocations Time1";
                }

                // If the selected carrier has no result, the dialog traces are left as they are,
                // although the empty step list is still executed and the scale refreshed.
                if (isResultAvailable)
                {
                    TraceOperation mo = TraceOperationPool[traceName] as TraceOperation;
                    ITraceView traceView = TracesDemod[id];
                    if (mo != null)
                    {
                        if (mo.IsNonBebopParameterNeeded)
                        {
                            mo.UpdateNonBebop(traceView, DataDictionary,
                                _macMeas.BebopOutputList[ccInd],
                                _macSetupHelper.BebopParamCache[ccInd],
                                _macSetupHelper.NonBebopParamCache[ccInd],
                                ccInd);
                        }
                        else
                        {
                            mo.Update(traceView, DataDictionary, _macMeas.BebopOutputList[ccInd],
                                _macSetupHelper.BebopParamCache[ccInd], ccInd);
                        }
                    }

                    // Dialog trace 0 is fixed to a constellation Y coordinate and trace 1 to real
                    // values, whether or not a trace operation was found.
                    if (id == 0)
                    {
                        if (mo != null)
                        {
                            if (traceView.YCoordinate != YCoordinateType.Const)
                                traceView.YCoordinate = YCoordinateType.Const;

                            if (traceView.IsConnectedWithCtrl)
                                _traceStepsForExecuteDemod.Add(traceView.Step);
                        }
                        else if (traceView.YCoordinate != YCoordinateType.Const)
                            traceView.YCoordinate = YCoordinateType.Const;
                    }
                    else if (id == 1)
                    {
                        if (mo != null)
                        {
                            if (traceView.YCoordinate != YCoordinateType.Real)
                                traceView.YCoordinate = YCoordinateType.Real;

                            if (traceView.IsConnectedWithCtrl)
                                _traceStepsForExecuteDemod.Add(traceView.Step);
                        }
                        else if (traceView.YCoordinate != YCoordinateType.Real)
                            traceView.YCoordinate = YCoordinateType.Real;
                    }

                    // Steps are kept for a later reconnect while the demod draw engine is still
                    // connecting.
                    if (DrawEngineStateDemod == DrawEngineStatus.ConnectionPending)
                        _traceStepsForExecutePendingDemod.Add(traceView.Step);
                }
            }

            try
            {
                // Runs the collected dialog steps, and exceptions are unwrapped the same way as in
                // UpdateTraces.
                foreach (IMeasStep mstep in _traceStepsForExecuteDemod)
                {
                    MeasEng_Execute(mstep);
                    IState inputStep = mstep.get_InputItem(0) as IState;
                }
            }
            catch (AggregateException exception)
            {
                Exception e = exception.InnerExceptions[0];
                if (e is COMException)
                    throw e;
                else
                    throw new COMException(e.Message, e);
            }

            // After execution, the fixed Y coordinates are reapplied and every dialog trace with a
            // result is auto-scaled, then the scale is refreshed.
            for (int id = 0; id < MeasurementBaseEx.DialogTracesDemType.Length; id++)
            {
                if (isResultAvailable)
                {
                    ITraceView traceView = TracesDemod[id];
                    if (id == 0)
                    {
                        if (traceView.YCoordinate != YCoordinateType.Const)
                            traceView.YCoordinate = YCoordinateType.Const;
                    }
                    else if (id == 1)
                    {
                        if (traceView.YCoordinate != YCoordinateType.Real)
                            traceView.YCoordinate = YCoordinateType.Real;
                    }

                    traceView.YScaleAuto();

                }
            }

            TracesDemod.RefreshScale();
        }

        /// <summary>
        /// Returns true only when the current trace is an OBW or ACP summary and the next one is
        /// not. For two summaries or two ordinary traces it returns false, so those keep their
        /// order.
        /// </summary>
        private bool CompareTraceName(string nextTraceName, string currentTraceName)
        {
            bool bCurrentAcpOrObw = currentTraceName.StartsWith("Obw Summary Trc") ||
                                    currentTraceName.StartsWith("Acp Summary Trc");
            bool bNextAcpOrObw = nextTraceName.StartsWith("Obw Summary Trc") ||
                                    nextTraceName.StartsWith("Acp Summary Trc");
            if (bCurrentAcpOrObw && !bNextAcpOrObw)
                return true;
            return false;
        }

        protected override void OnProcessResults()
        {
            // An abort ends any recomputation immediately, without touching traces or scalar
            // results.
            if (this._isAborted)
            {
                this._inRecomputation = false;
                return;
            }

            // The whole result handling holds the shared data object lock. Recursive calls below
            // re-enter it on the same thread, which a C# lock allows.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                if (this._inRecomputation)
                {
                    // When recomputation is not allowed, the request queue is left alone and the
                    // recomputation state is cleared.
                    if (!this._canRecomputation)
                    {
                        this._inRecomputation = false;
                        return;
                    }
                    RecomputationRequest request = DequeueReconputationRequest();
                    if (request != null)
                    {
                        int componentCarriersAtSetup = DataDictionary.SafeGetValue<int>(NameStringCommon.NumComponentCarriersAtSetup);
                        // A request for a carrier index beyond those configured at setup, and not
                        // for cross-carrier, only rebuilds the traces. For example, with 2
                        // carriers at setup, CCIndex 2 exceeds 1 and no recomputation is started.
                        if (request.CCIndex > (componentCarriersAtSetup - 1) && (request.CCNumber & LteAdvActiveCarrier.CrossCC) == 0)
                        {
                            this.SetupTraces();
                            SaveViewCCCfg2Prev();
                        }
                        else
                        {
                            switch (request.Operation)
                            {
                                // Any operation not listed below only rebuilds traces and pushes
                                // the new parameters to the calculation engine, without starting a
                                // recomputation.
                                default:
                                    {
                                        this.SetupTraces();
                                        SaveViewCCCfg2Prev();
                                        this._macSetupHelper.UpdateCalcEngineLteAdvParameters(request);
                                        break;
                                    }
                                case MAC.LteAdvEvmMac.RecomputationType.FrameSummary:
                                    {
                                        this.SetupTraces();
                                        SaveViewCCCfg2Prev();
                                        this._macSetupHelper.ClearTraceState(request.CCIndex);
                                        this._macSetupHelper.UpdateTraceState(request.CCIndex);
                                        this._macSetupHelper.UpdateCopyAutoToManualVectorsCached(request.CCIndex);
                                        this._macMeas.InRecomputation = true;
                                        _macMeas.RecomputeCCNumber = (int)request.CCNumber;
                                        this._macMeas.StartRecomputation(MAC.LteAdvEvmMac.RecomputationType.FrameSummary);
                                        break;
                                    }
                                case MAC.LteAdvEvmMac.RecomputationType.InbandEmissions:
                                    {
                                        // Copies the carrier's time scale factor from its own
                                        // parameter set into its calculation engine before the
                                        // parameters are pushed and the in-band emission
                                        // recomputation starts.
                                        SaveViewCCCfg2Prev();
                                        IDataDictionary dict = (DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[request.CCIndex]));
                                        this._macMeas.CalcEngines[request.CCIndex].TimeScaleFactor =
                                            dict.SafeGet<IDoubleParameter>(NameStringCommon.DemodLTETimeScaleFactor).Value;

                                        this._macSetupHelper.UpdateCalcEngineLteAdvParameters(request);
                                        this.SetupTraces();
                                        this._macMeas.InRecomputation = true;
                                        _macMeas.RecomputeCCNumber = (int)request.CCNumber;
                                        this._macMeas.StartRecomputation(MAC.LteAdvEvmMac.RecomputationType.InbandEmissions);
                                        break;
                                    }
                                case MAC.LteAdvEvmMac.RecomputationType.None:
                                    break;
                                case MAC.LteAdvEvmMac.RecomputationType.All:
                                    {
                                        // For a cross-carrier request, the per-carrier preparation
                                        // is skipped and only the full recomputation is started.
                                        SaveViewCCCfg2Prev();
                                        if (request.CCNumber != LteAdvActiveCarrier.CrossCC)
                                        {
                                            IDataDictionary dict = (DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[request.CCIndex]));
                                            this._macMeas.CalcEngines[request.CCIndex].TimeScaleFactor = dict.SafeGet<IDoubleParameter>(NameStringCommon.DemodLTETimeScaleFactor).Value;
                                            this._macSetupHelper.ClearTraceState(request.CCIndex);
                                            this._macSetupHelper.UpdateTraceState(request.CCIndex);
                                            this._macSetupHelper.UpdateCopyAutoToManualVectorsCached(request.CCIndex);
                                            this._macSetupHelper.UpdateCalcEngineLteAdvParameters(request);
                                            this.SetupTraces();
                                            this._macMeas.InRecomputation = true;
                                            _macMeas.RecomputeCCNumber = (int)request.CCNumber;
                                        }

                                        this._macMeas.StartRecomputation(MAC.LteAdvEvmMac.RecomputationType.All); // both params|measurement change
                                        break;
                                    }
                            }
                        }

                        // OnAbort may have run during the recomputation, in which case no traces
                        // are updated.
                        if (this._isAborted)
                        {
                            this._inRecomputation = false;
                            return;
                        }

                        // An operation of None does no calculation, so trace name changes are
                        // turned into new requests. If none result, the traces are rebuilt and
                        // updated directly; otherwise this method recurses to serve them.
                        if (request.Operation != MAC.LteAdvEvmMac.RecomputationType.None)
                        {
                            this.UpdateTraces();
                            this._inRecomputation = false;
                        }
                        else
                        {
                            CreateTraceNameChangedRecomputation();
                            if (IsRecomputationRequestEmpty())
                            {
                                this.SetupTraces();
                                SaveViewCCCfg2Prev();
                                this.UpdateTraces();
                                this._inRecomputation = false;
                            }
                            else
                            {
                                this.OnProcessResults();
                            }
                        }



                        // Called with the default all-carrier index, so the scalar results are
                        // always refreshed after a request.
                        UpdateScalarResults();

                        // Requests for other carriers still queued are served in turn.
                        if (!IsRecomputationRequestEmpty())
                        {
                            this._inRecomputation = true;
                            this.OnProcessResults();
                        }
                    }
                }
                else
                {
                    // For a single, non-averaged measurement, abort and restart are blocked while
                    // the traces are updated, and the state is reset to None afterwards.
                    if (!this.ContinuousMode.Value && !this._averageEnabled.Value)
                        this._inSingleMeas = SingleMeasState.AbortRestartNotAllowed;

                    this._noAcq = false;
                    this._progressPercentage.Value = 100.0;
                    this.ProgressChanged = true;
                    if (!this._averageEnabled.Value) DoUpdateTrace();
                    // Aver Fast
                    else if (this._averageFast.Value)
                    {
                        // With fast averaging, the display update is skipped on every averaging
                        // count that is a multiple of the fast count. For example, with a count of
                        // 10, updates 10 and 20 are skipped and 11 is shown.
                        if (this._avgNumber.Value % this._averageFastCount.Value != 0)
                            DoUpdateTrace();
                    }
                    else
                        DoUpdateTrace();

                    if (!this.ContinuousMode.Value && !this._averageEnabled.Value)
                        this._inSingleMeas = SingleMeasState.None;

                    // Recomputation requests queued during the acquisition are served at once
                    // through a recursive call.
                    if (!IsRecomputationRequestEmpty())
                    {
                        _inRecomputation = true;
                        this.OnProcessResults();
                    }
                    ResetCcAverageIndex();
                }
            }

            // Runs after the lock is released and on every path except the abort returns, to
            // complete any pending draw-engine connection.
            ValidateDisplay();
        }

        private void DoUpdateTrace()
        {
            lock (this._localLock)
            {
                // A forced setup rebuilds the traces once, then resets the flags to a fresh array
                // of five false entries.
                if (ForceTraceSetup)
                {
                    this.SetupTraces();
                    this._forceSetupTrace = new bool[5];
                }
            }

            // Uses the default all-carrier mask, which also makes UpdateScalarResults run.
            this.UpdateTrace();
        }

        private void UpdateScalarResults(int ccIndex = 63)
        {
            // if all carriers , update the scalar results
            if (ccIndex != 63)
                return;

            // Whether the parent application is the TDD variant is passed on to the IQ offset
            // results.
            bool b = base.ParentApplication.Name == "LTEADVTDD";
            this._resultHelper.UpdateResults(_macMeas, NameStringScalar.ScalarResults, NameStringCommon.LteAdvEvmSammGeneralMeasEnable.Name);
            this._resultHelper.UpdateDemodErrReport(_macMeas, _statusBitsManager);
            this._resultHelper.UpdateCrossCCResults(_macMeas, NameStringScalar.ScalarCrossCCResults, _macSetupHelper);
            this._resultHelper.UpdateIQOffsetResults(_macMeas, NameStringScalar.ScalarIQOffsetResults, b);
        }

        private void ValidateDisplay(int wndIndex = -1)
        {
            ValidateDisplayNormal(wndIndex);
            ValidateDisplayDemod();
        }

        private void ValidateDisplayNormal(int wndIndex = -1)
        {
            // Does nothing unless some draw-engine connection is pending.
            if (!CheckDrawEngineConnectionPending(-1))
                return;

            lock (this._ctrlSync)
            {
                for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
                {
                    IStringParameter dataNameParam = DataDictionary.SafeGet<IStringParameter>(TraceStateFactory.KeyTrc(
                        NameStringTrace.DataName, i + 1));
                    // A window whose data name is not "No Data" (compared without case) and is not
                    // found among the data registers has its state and trace cleared.
                    if (String.Compare(dataNameParam.Value, "No Data", true) != 0)
                    {
#pragma warning disable CS0618 // Type or member is obsolete
                        int dataIndex = DataRegisters.IndexName(dataNameParam.Value);
#pragma warning restore CS0618 // Type or member is obsolete
                        if (dataIndex < 0)
                        {
                            this.ClearTraceState(Traces[i]);
                            ClearTrace(Traces[i]);
                        }
                    }
                }
            }

            try
            {
                // Rebuilds the traces, applies the pending steps' state, and forces the Y
                // coordinate for every window in a full update, then auto-scales all windows.
                SetupTracesCore();
                SetupTraceStepsForUpdateList(-1, true);
                UpdateFromState(_traceStepsForUpdatePending);
                this._forceUpdateYCoordinate = true;
                this.UpdateTraces();
                Traces.SetYScaleAuto();
            }
            catch (AggregateException exception)
            {
                Exception e = exception.InnerExceptions[0];
                if (e is COMException)
                    throw e;
                else
                    throw new COMException(e.Message, e);
            }
            finally
            {
                // The force flag is cleared even when the update throws, so later normal updates
                // do not keep rewriting the Y coordinate.
                this._forceUpdateYCoordinate = false;
            }

            // Marks the pending connections as connected only after the update succeeded.
            SetDrawEngineConnectedFromPending(-1);
        }

        private void ValidateDisplayDemod()
        {
            // Repeats the same setup and update for the demod dialog when its draw engine is
            // waiting to connect, and marks it connected afterwards.
            if (DrawEngineStateDemod == DrawEngineStatus.ConnectionPending)
            {
                try
                {
                    SetupTracesCoreDemod();
                    UpdateFromState(this._traceStepsForUpdatePendingDemod, false);
                    this._forceUpdateYCoordinate = true;
                    UpdateTracesDemod();
                }
                catch (AggregateException exception)
                {
                    Exception e = exception.InnerExceptions[0];
                    if (e is COMException)
                        throw e;
                    else
                        throw new COMException(e.Message, e);
                }
                finally
                {
                    this._forceUpdateYCoordinate = false;
                }

                this.DrawEngineStateDemod = DrawEngineStatus.Connected;
            }
        }

        private void UpdateTrace( int ccIndex = 63)
        {
            // Accepts only masks from 1 to 63; a zero, negative or larger mask is ignored.
            if (ccIndex <= 0 || ccIndex > 63)
                return;

            // Scalar results and traces are updated under the result lock, and an abort that
            // arrives between the two skips the trace update.
            lock (SyncRootForResultUpdate)
            {
                UpdateScalarResults(ccIndex);
                if (this._isAborted)
                    return;

                UpdateTraces(ccIndex);
            }
        }


        /// <summary>
        /// Abort the trace collection.
        /// </summary>
        public override void Abort()
        {
            // Queued recomputation requests are dropped before the base abort runs.
            ClearRecomputationRequest();
            base.Abort();
            // A single, non-averaged measurement leaves its single-measurement state on abort.
            if (!this.ContinuousMode.Value && !this._averageEnabled.Value)
                this._inSingleMeas = SingleMeasState.None;
        }

        /// <summary>
        /// Process abort operation.
        /// </summary>
        /// <param name="lastState"> Specify the last state of measurement. </param>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // Sets the flag that OnProcessResults checks on entry and again after dispatching a
            // request, then aborts the MAC measurement and resets the carrier averaging index.
            this._isAborted = true;
            this._macMeas.Abort();
            ResetCcAverageIndex();
        }
    }
}
