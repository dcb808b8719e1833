/*
 * Wires parameter-change events for the LTE-Advanced EVM measurement and turns each change into
 * recomputation work rather than a fresh acquisition where possible. ConnectEvents subscribes
 * handlers to global, per-component-carrier and TDD-only parameters, and DisconnectEvents removes
 * the same subscriptions, with _isEventsConnected guarding against doing either twice. Each
 * handler works out which carrier a change belongs to as a power-of-two bit value, checks
 * RecomputationIsInvalid, and then under DataObject.SyncRoot queues a RecomputationRequest and,
 * outside single measurement, signals StartMeasurement. EnqueueRecomputationRequest merges
 * requests for the same carrier, and DequeueReconputationRequest hands them out oldest first while
 * keeping a short history.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Data;
using BriroDor.Display;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.Graph.DrawEngine;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Measurements.VSA;
using BriroDor.Physics;
using BriroDor.Dsp;
using BriroDor.Utils;
using BriroDor.Types;
using System.ComponentModel;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.Assets;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using static BriroDor.InstInterfaces.IMacMeas;
using static Keysight.SA.Data.Hook;
using RecomputationType = BriroDor.MAC.LteAdvEvmMac.RecomputationType;

namespace BriroDor.Measurements.LteAdvEvm
{
    public abstract partial class LteAdvEvmMeasurement : VsaMeasurementBaseEx, ISAMMeasurement, ILteAdvEvmCommon, ILteaMeasurementDisplay, ILteAdvUserMappingGetter, ILteAdvUserDataProviders, ILteAdvActionHandlers
    {
        /// <summary>
        /// Explicit interface implementation so display code that only holds
        /// ILteaMeasurementDisplay can reach the same DataDictionary the handlers below read.
        /// </summary>
        IDataDictionary ILteaMeasurementDisplay.DataDictionary { get { return DataDictionary; } }

        #region Events Connection
        /// <summary>
        /// Connect Events
        /// </summary>
        protected override void ConnectEvents()
        {
            // Connect the base class's events first.  Note that this will connect our
            // event handlers like ParameterChanged() before others could possibly
            // fire off any ParameterChanged events.
            base.ConnectEvents();
            // Guards against subscribing twice: ValueChanged is a multicast event, so a second
            // pass would run every handler twice per change. The base events above are still
            // connected on every call.
            if (!_isEventsConnected)
            {
                // Keys in this list may name either a single parameter or a parameter array, and
                // keys absent from the dictionary are skipped silently, so the list can hold keys
                // this measurement variant does not define.
                foreach (var key in _recomputeOnlyUpdatePars)
                {
                    if (this.DataDictionary.Contains(key))
                    {
                        IParameter p = this.DataDictionary[key] as IParameter;
                        if (p != null)
                        {
                            p.ValueChanged += Recomputation_OnlyUpdate_ValueChanged;
                        }
                        else
                        {
                            // For an array, every element gets the handler;
                            // Recomputation_OnlyUpdate_ValueChanged later maps the element back to
                            // a carrier or trace.
                            IParameterArray pArray = this.DataDictionary[key] as IParameterArray;
                            if (pArray != null)
                            {
                                for (int i = 0; i < pArray.Size; i++)
                                {
                                    pArray[i].ValueChanged += Recomputation_OnlyUpdate_ValueChanged;
                                }
                            }
                            else
                                AssertUtil.DebugAssert("Invalid Parameter for RecomputeOnlyUpdate", false, "This parameter is not Parameter or ParamterArray");
                        }
                    }
                }

                // Per-carrier keys are looked up inside each carrier's own parameter set
                // (LteAdvParamSet[index]), so the same key is subscribed once per component
                // carrier.
                for (int param = 0; param < MAX_COMPONENT_CARRIER; param++)
                {
                    IDataDictionary dd = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[param]);
                    foreach (var key in _recompOnlyUpdateParsPerCC)
                    {
                        IParameter p = dd.SafeGet<IParameter>(key);
                        p.ValueChanged += Recomputation_OnlyUpdate_ValueChanged;
                    }
                }

                for (int i = 0; i < MAX_COMPONENT_CARRIER; i++)
                {
                    IDataDictionary dd = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);
                    foreach (var key in _recompNeedBebopPars)
                    {
                        IParameter p = dd.SafeGet<IParameter>(key);
                        p.ValueChanged += Recomputation_NeedBebop_ValueChanged;
                    }

                    // now take HOH into consider
                    IParameter homEnabled = dd.SafeGet<IParameter>("DemodLTEHOMEnabled");
                    // The HOM enable flag of each carrier also needs a NeedBebop recomputation, so
                    // it gets the same handler as the listed keys.
                    homEnabled.ValueChanged += Recomputation_NeedBebop_ValueChanged;

                    // TDD-only parameters exist only on the TDD measurement, so these keys are
                    // subscribed just when this instance is LteAdvEvmMeasurementTdd;
                    // DisconnectEvents makes the same check.
                    if (this is LteAdvEvmMeasurementTdd)
                    {
                        foreach (var key in _recompNeedBebopParsTDD)
                        {
                            IParameter p = dd.SafeGet<IParameter>(key);
                            p.ValueChanged += Recomputation_NeedBebop_ValueChanged;
                        }
                    }
                }

                // Mode-level single parameters. Recomputation_NeedBebop_ValueChanged gives one of
                // them, TddConfigRelativeToComponentCarrier, special carrier mapping.
                foreach (var key in _recompNeedBebopParsMode)
                {
                    IParameter p = DataDictionary.SafeGet<IParameter>(key);
                    p.ValueChanged += Recomputation_NeedBebop_ValueChanged;
                }

                // Mode-level arrays hold one element per carrier; the handler uses the element's
                // position as the carrier index.
                foreach (var key in _recompNeedBebopParsArrayMode)
                {
                    IParameterArray pArray = DataDictionary.SafeGet<IParameterArray>(key);
                    foreach (IParameter p in pArray)
                    {
                        p.ValueChanged += Recomputation_NeedBebop_ValueChanged;
                    }
                }

                // Recomputation by trace name change
                for (int traceNum = 1; traceNum <= MAX_NUM_TRACE_COUNT; traceNum++)
                {
                    // Trace numbers run from 1 through MAX_NUM_TRACE_COUNT inclusive; renaming a
                    // trace's data source routes to TraceName_ValueChanged.
                    var par = DataDictionary.SafeGet<IStringParameter>(TraceStateFactory.KeyTrc(NameStringTrace.DataName, traceNum));
                    par.ValueChanged += new EventHandler(TraceName_ValueChanged);
                }

                // single value representation
                foreach (string key in _recomputationDisablePars)
                {
                    // Parameters in this group cannot be served by recomputation;
                    // CanRecomputation_ValueChanged disables recomputation and empties the pending
                    // queue.
                    var par = DataDictionary.SafeGet<IParameter>(key);
                    par.ValueChanged += new EventHandler(CanRecomputation_ValueChanged);
                }

                // disable all array parameters recomputation
                foreach (string key in _recomputationDisableArrayPars)
                {
                    var par = DataDictionary.SafeGet<IParameterArray>(key);
                    foreach (IParameter p in par)
                    {
                        p.ValueChanged += new EventHandler(CanRecomputation_ValueChanged);
                    }
                }


                for (int param = 0; param < MAX_COMPONENT_CARRIER; param++)
                {
                    IDataDictionary dd = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[param]);
                    foreach (var key in _recomputationDisableArrayParsCC)
                    {
                        IParameter p = dd.SafeGet<IParameter>(key);
                        p.ValueChanged += new EventHandler(CanRecomputation_ValueChanged);
                    }
                }

                // special one, update mode
                var par1 = DataDictionary.SafeGet<IParameter>(NameStringNewMeas.UpdateEnable);
                // The update-enable switch drives EnableUpdateTrace, which RecomputationIsInvalid
                // checks before any recomputation is queued.
                par1.ValueChanged += UpdateEnable_ValueChanged;

                // special one, forceSetupTrace mode
                foreach (string key in _forceSetupTraceModeParams)
                {
                    // Parameters that force trace setup only set flags in _forceSetupTrace; they
                    // queue no recomputation themselves.
                    var par = DataDictionary.SafeGet<IParameter>(key);
                    par.ValueChanged += ForceSetupTrace_EventHandler;
                }

                // special one, forceSetupTrace mode
                foreach (string key in _forceSetupTraceModeParamArrays)
                {
                    var par2 = DataDictionary.SafeGet<IParameterArray>(key);
                    foreach (IParameter p in par2)
                    {
                        p.ValueChanged += ForceSetupTrace_EventHandler;
                    }
                }

                // special one, forceSetupTrace mode
                for (int par = 0; par < MAX_COMPONENT_CARRIER; par++)
                {
                    var dictionary = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[par]);
                    foreach (string key in _nbiotForceSetupTraceParams)
                    {
                        var nbiotParm = dictionary.SafeGet<IParameter>(key);
                        nbiotParm.ValueChanged += ForceSetupTrace_EventHandler;
                    }
                }

                // special one, forceSetupTrace mode
                for (int par = 0; par < MAX_COMPONENT_CARRIER; par++)
                {
                    var dictionary = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[par]);
                    foreach (string key in _nbiotForceSetupTraceParamArrays)
                    {
                        var nbiotParmArray = dictionary.SafeGet<IParameterArray>(key);
                        foreach (IParameter p in nbiotParmArray)
                        {
                            p.ValueChanged += ForceSetupTrace_EventHandler;
                        }
                    }
                }

                // The selected-carrier handler is only attached under WPF presentation, and
                // DisconnectEvents detaches it under the same condition.
                if (MeasurementBase.IsWpfPresentation())
                {
                    var selCC = DataDictionary.SafeGet<IParameter>("LteAdvEvmSelectedComponentCarrier");
                    selCC.ValueChanged += new EventHandler(selCCIndex_ValueChanged);
                }
                // Set only after every subscription succeeds; DisconnectEvents checks this flag
                // before removing anything.
                _isEventsConnected = true;
            }

        }

        /// <summary>
        /// Reacts to a change of the selected component carrier by redrawing that carrier from
        /// existing data. The enum value v becomes carrier bit 2^v, so selecting carrier 2 queues
        /// carrier mask 4.
        /// </summary>
        private void selCCIndex_ValueChanged(object sender, EventArgs e)
        {
            // Only an enum parameter carries a carrier index, so any other sender is ignored.
            if (sender == null || !(sender is IEnumParameter))
                return;

            if (MeasurementBase.IsWpfPresentation() && !this.IsCurrentMeas)
                return;

            // With the draw engine disconnected there is nothing to redraw, so no request is
            // queued.
            if (this.DrawEngineStateDemod == DrawEngineStatus.Disconnected)
                return;

            // Marked as changed even when recomputation turns out to be impossible below.
            _parameterChanged = true;
            var p = (IEnumParameter)sender;
            // When recomputation is not allowed but the measurement is running continuously, the
            // sweep is restarted so the new carrier selection is picked up by the next
            // acquisition.
            if (RecomputationIsInvalid())
            {
                if (ContinuousMode.Value == true)
                    this.AbortAndRestart();

                return;
            }

            lock (DataObject.SyncRoot)
            {
                // Outside single measurement, a disabled recomputation ends here. During single
                // measurement the request is still queued so it can be served when that
                // measurement runs.
                if (!_canRecomputation && _inSingleMeas == SingleMeasState.NotOnSingle)
                {
                    return;
                }
                // In this single-measurement state a full Normal request is queued and no start is
                // signalled. EnqueueRecomputationRequest then drops any queued Normal requests in
                // favour of this one.
                if (_inSingleMeas == SingleMeasState.AbortRestartAllowed)
                {
                    EnqueueRecomputationRequest(new RecomputationRequest()
                    {
                        CCNumber = (LteAdvActiveCarrier)(int)Math.Pow(2, (int)p.Value),
                        Operation = RecomputationType.Normal,
                    });
                    return;
                }
                else
                {
                    // The trace group is refreshed for the newly selected carrier before a
                    // display-only recomputation is queued.
                    _macSetupHelper.UpdateTraceGroup();
                    EnqueueRecomputationRequest(new RecomputationRequest()
                    {
                        CCNumber = (LteAdvActiveCarrier)(int)Math.Pow(2, (int)p.Value),
                        Operation = RecomputationType.Display
                    });

                }

                // Only outside single measurement does this handler start the measurement loop
                // itself; _inRecomputation marks that start as a recomputation pass rather than an
                // acquisition.
                if (_inSingleMeas == SingleMeasState.NotOnSingle)
                {
                    _inRecomputation = true;
                    this.SignalMeasControlEv(MeasControlEv.StartMeasurement);
                }
            }

        }

        /// <summary>
        /// Disconnect event handlers for events.
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Mirrors ConnectEvents so each handler is removed from exactly the parameters it was
            // added to; delegates created from the same method on this instance compare equal, so
            // the removals match.
            if (_isEventsConnected)
            {
                if (MeasurementBase.IsWpfPresentation())
                {
                    IParameter selCC = this.DataDictionary.SafeGet<IParameter>("LteAdvEvmSelectedComponentCarrier");
                    selCC.ValueChanged -= new EventHandler(selCCIndex_ValueChanged);
                }

                // Uses the same single-or-array detection and skips missing keys, just as
                // ConnectEvents did when subscribing.
                foreach (var key in _recomputeOnlyUpdatePars)
                {
                    if (this.DataDictionary.Contains(key))
                    {
                        IParameter p = this.DataDictionary[key] as IParameter;
                        if (p != null)
                        {
                            p.ValueChanged -= Recomputation_OnlyUpdate_ValueChanged;
                        }
                        else
                        {
                            IParameterArray pArray = this.DataDictionary[key] as IParameterArray;
                            if (pArray != null)
                            {
                                for (int i = 0; i < pArray.Size; i++)
                                {
                                    pArray[i].ValueChanged -= Recomputation_OnlyUpdate_ValueChanged;
                                }
                            }
                            else
                                AssertUtil.DebugAssert("Invalid Parameter for RecomputeOnlyUpdate", false, "This parameter is not Parameter or ParamterArray");
                        }

                    }
                }

                for (int param = 0; param < MAX_COMPONENT_CARRIER; param++)
                {
                    IDataDictionary dd = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[param]);
                    foreach (var key in _recompOnlyUpdateParsPerCC)
                    {
                        IParameter p = dd.SafeGet<IParameter>(key);
                        p.ValueChanged -= Recomputation_OnlyUpdate_ValueChanged;
                    }
                }

                for (int i = 0; i < MAX_COMPONENT_CARRIER; i++)
                {
                    IDataDictionary dd = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);
                    foreach (var key in _recompNeedBebopPars)
                    {
                        var p = dd.SafeGet<IParameter>(key);
                        p.ValueChanged -= Recomputation_NeedBebop_ValueChanged;
                    }

                    // now take HOH into consider
                    var homEnabled = dd.SafeGet<IParameter>("DemodLTEHOMEnabled");
                    homEnabled.ValueChanged -= Recomputation_NeedBebop_ValueChanged;

                    // Same TDD type check as when connecting, so the TDD-only parameters are only
                    // touched on the TDD measurement.
                    if (this is LteAdvEvmMeasurementTdd)
                    {
                        foreach (var key in _recompNeedBebopParsTDD)
                        {
                            var p = dd.SafeGet<IParameter>(key);
                            p.ValueChanged -= Recomputation_NeedBebop_ValueChanged;
                        }
                    }
                }

                foreach (var key in _recompNeedBebopParsArrayMode)
                {
                    var pArray = DataDictionary.SafeGet<IParameterArray>(key);
                    foreach (IParameter p in pArray)
                    {
                        p.ValueChanged -= Recomputation_NeedBebop_ValueChanged;
                    }
                }

                foreach (var key in _recompNeedBebopParsMode)
                {
                    var p = DataDictionary.SafeGet<IParameter>(key);
                    p.ValueChanged -= Recomputation_NeedBebop_ValueChanged;
                }

                // Recomputation by trace name change
                for (int traceNum = 1; traceNum <= MAX_NUM_TRACE_COUNT; traceNum++)
                {
                    var par = DataDictionary.SafeGet<IParameter>(TraceStateFactory.KeyTrc(NameStringTrace.DataName, traceNum));
                    par.ValueChanged -= TraceName_ValueChanged;
                }

                // single value representation
                foreach (string key in _recomputationDisablePars)
                {
                    var par = DataDictionary.SafeGet<IParameter>(key);
                    par.ValueChanged -= CanRecomputation_ValueChanged;
                }

                // disable all array parameters recomputation
                foreach (string key in _recomputationDisableArrayPars)
                {
                    var par = DataDictionary.SafeGet<IParameterArray>(key);
                    foreach (IParameter p in par)
                    {
                        p.ValueChanged -= CanRecomputation_ValueChanged;
                    }
                }

                for (int param = 0; param < MAX_COMPONENT_CARRIER; param++)
                {
                    IDataDictionary dd = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[param]);
                    foreach (var key in _recomputationDisableArrayParsCC)
                    {
                        var par = dd.SafeGet<IParameter>(key);
                        par.ValueChanged -= CanRecomputation_ValueChanged;
                    }
                }

                // special one, update mode
                var par1 = DataDictionary.SafeGet<IParameter>(NameStringNewMeas.UpdateEnable);
                par1.ValueChanged -= UpdateEnable_ValueChanged;

                // special one, forceSetupTrace mode
                foreach (string key in _forceSetupTraceModeParams)
                {
                    var par = DataDictionary.SafeGet<IParameter>(key);
                    par.ValueChanged -= ForceSetupTrace_EventHandler;
                }

                // special one, forceSetupTrace mode
                foreach (string key in _forceSetupTraceModeParamArrays)
                {
                    var par2 = DataDictionary.SafeGet<IParameterArray>(key);
                    foreach (IParameter p in par2)
                    {
                        p.ValueChanged -= ForceSetupTrace_EventHandler;
                    }
                }

                for (int par = 0; par < MAX_COMPONENT_CARRIER; par++)
                {
                    var dictionary = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[par]);
                    foreach (string key in _nbiotForceSetupTraceParams)
                    {
                        var nbiotParm = dictionary.SafeGet<IParameter>(key);
                        nbiotParm.ValueChanged -= ForceSetupTrace_EventHandler;
                    }
                }

                // special one, forceSetupTrace mode
                for (int par = 0; par < MAX_COMPONENT_CARRIER; par++)
                {
                    var dictionary = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[par]);
                    foreach (string key in _nbiotForceSetupTraceParamArrays)
                    {
                        var nbiotParmArray = dictionary.SafeGet<IParameterArray>(key);
                        foreach (IParameter p in nbiotParmArray)
                        {
                            p.ValueChanged -= ForceSetupTrace_EventHandler;
                        }
                    }
                }

                // Cleared before the base disconnect so a later ConnectEvents subscribes
                // everything again.
                _isEventsConnected = false;
            }
            // don't forget to disconnect the base class's events before exiting
            base.DisconnectEvents();
        }

        /// <summary>
        /// Marks which carriers must have their traces set up again on the next measurement, by
        /// setting entries of _forceSetupTrace. Checks run in a fixed order and stop at the first
        /// match: mode parameters, then mode arrays, then per-carrier NB-IoT parameters, then
        /// per-carrier NB-IoT arrays.
        /// </summary>
        private void ForceSetupTrace_EventHandler(object sender, EventArgs e)
        {
            lock (_localLock) // take the lock to avoid conflict with the array reset
            {
                // A sender that is not an IParameter cannot be matched against any key, so nothing
                // is flagged.
                var par = sender as IParameter;
                if (par == null)
                    return;

                // first check whether this is the mode parameter
                foreach (var key in _forceSetupTraceModeParams)
                {
                    if (key == par.Key)
                    {
                        // A mode parameter affects all carriers, so the flag array is replaced by
                        // a fresh five-entry array with every flag set, instead of the existing
                        // entries being set one by one.
                        _forceSetupTrace = new[] { true, true, true, true, true };

                        return;
                    }
                }

                // now check whether this is the parameter that changes the mode.
                foreach (var key in _forceSetupTraceModeParamArrays)
                {
                    var pArray = DataDictionary.SafeGet<IParameterArray>(key);
                    // Position i of the array is the carrier index, so a change to element 1 flags
                    // only carrier 1.
                    for (int i = 0; i < MAX_COMPONENT_CARRIER; i++)
                    {
                        if (par == pArray[i])
                        {
                            _forceSetupTrace[i] = true;

                            return;
                        }
                    }
                }

                // NB-IoT parameters live in each carrier's own parameter set, so the set they are
                // found in gives the carrier to flag.
                for (int param = 0; param < MAX_COMPONENT_CARRIER; param++)
                {
                    // nbiot special case
                    var superTable = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[param]);
                    foreach (var key in _nbiotForceSetupTraceParams)
                    {
                        var p = superTable.SafeGet<IParameter>(key);
                        if (par == p)
                        {
                            _forceSetupTrace[param] = true;

                            return;
                        }
                    }
                }

                for (int param = 0; param < MAX_COMPONENT_CARRIER; param++)
                {
                    // nbiot special case
                    var superTable = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[param]);
                    foreach (var key in _nbiotForceSetupTraceParamArrays)
                    {
                        var pArray = superTable.SafeGet<IParameterArray>(key);
                        foreach (IParameter p in pArray)
                        {
                            if (par == p)
                            {
                                _forceSetupTrace[param] = true;

                                return;
                            }
                        }
                    }
                }


            }
        }

        /// <summary>
        /// a mode to turn off query from E8980 when only re-computation
        /// for example, change limit, change IBE
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateEnable_ValueChanged(object sender, EventArgs e)
        {
            // Changes during preset or recall, or while another measurement is current, leave
            // EnableUpdateTrace unchanged.
            if (!this.IsCurrentMeas || _inPreset || IsRecalling)
                return;

            // A boolean sender copies its value; any other sender, including null, turns update
            // back on.
            if (sender is IBooleanParameter par)
                EnableUpdateTrace = par.Value;
            else
                EnableUpdateTrace = true;
        }

        /// <summary>
        /// Event handler to support recomputation instead of re-acquisition
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanRecomputation_ValueChanged(object sender, EventArgs e)
        {
            // Set before the early return, so the change is recorded even when this measurement is
            // not current.
            _parameterChanged = true;

            if (!this.IsCurrentMeas || _inPreset || IsRecalling)
                return;

            // In single-shot mode, SetInvalidData is called with ViewCCIndex.None and
            // MAX_NUM_TRACE_COUNT, because no recomputation will refresh the shown results.
            if (ContinuousMode.Value == false)
                SetInvalidData(ViewCCConfig.ViewCCIndex.None, MAX_NUM_TRACE_COUNT);

            // While this flag is false, RecomputationIsInvalid returns true and the recomputation
            // handlers queue nothing. Pending requests are cleared because they were built for the
            // old settings.
            _canRecomputation = false;
            ClearRecomputationRequest();
        }

        /// <summary>
        /// Parameter can be configuration or just a parameter
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private int GetParameterCCIndex(IParameter p)
        {
            // Finds which carrier's parameter set holds this exact parameter object, comparing by
            // reference, and returns its bit. A match in set 0 gives 1 and in set 3 gives 8. A
            // parameter held by no carrier set, such as a global one, gives 0.
            int ccIndex = 0; // if ccIndex is still 0, need to loop all CCs like SUM
            for (int i = 0; i < MAX_COMPONENT_CARRIER; i++)
            {
                var dd = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);
                if (dd[p.Key] == p)
                {
                    ccIndex = (int)Math.Pow(2, (int)i);
                    break;
                }
            }
            return ccIndex;
        }

        /// <summary>
        /// Event handler to support 'Only Update' recomputation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Recomputation_OnlyUpdate_ValueChanged(object sender, EventArgs e)
        {
            // Handles changes that only need results recomputed from captured data. Keys starting
            // with Acp or Obw belong to a trace, so the carrier comes from the name of that
            // trace's data source; any other key is mapped through GetParameterCCIndex.
            string key = ((IParameter)sender).Key;
            bool isAcpTrace = key.StartsWith("Acp");
            bool isObwTrace = key.StartsWith("Obw");
            _parameterChanged = true;
            int ccIndex = 0; // if ccIndex is still 0, need to loop all CCs like SUM
            int traceIndex = 1;
            if (isAcpTrace | isObwTrace)
            {
                traceIndex = GetTraceIndexFromKey(key);
                string traceName = DataDictionary.SafeGet<IStringParameter>(TraceStateFactory.KeyTrc(NameStringTrace.DataName, traceIndex)).Value;
                int CC = GetCCNumberFromTraceName(traceName);
                // The carrier number from the trace name becomes a bit, so carrier 2 gives mask 4.
                ccIndex = (int)Math.Pow(2, CC);
            }
            else
            {
                ccIndex = GetParameterCCIndex(sender as IParameter);
            }

            if (RecomputationIsInvalid())
            {
                // When recomputation is impossible in single-shot mode, the results for that
                // carrier are marked invalid; for ACP/OBW only the affected trace is invalidated.
                // In continuous mode the next acquisition replaces them anyway.
                if (!ContinuousMode.Value)
                    if (isAcpTrace | isObwTrace)
                        SetInvalidData((ViewCCConfig.ViewCCIndex)ccIndex, traceIndex);
                    else
                        SetInvalidData((ViewCCConfig.ViewCCIndex)ccIndex);

                return;
            }

            lock (DataObject.SyncRoot)
            {
                // Same gate as the other handlers: outside single measurement a disabled
                // recomputation is dropped.
                if (!_canRecomputation && _inSingleMeas == SingleMeasState.NotOnSingle)
                {
                    return;
                }

                // A global parameter (carrier 0) queues nothing unless it is an ACP/OBW trace
                // parameter, whose mask comes from its trace instead.
                if (ccIndex != 0 || isAcpTrace || isObwTrace)
                {
                    EnqueueRecomputationRequest(new RecomputationRequest()
                    {
                        CCNumber = (LteAdvActiveCarrier)ccIndex,
                        Operation = RecomputationType.Update
                    });

                    if (_inSingleMeas == SingleMeasState.NotOnSingle)
                    {
                        _inRecomputation = true;
                        // Outside single measurement this handler starts the loop itself, with
                        // _inRecomputation marking the start as a recomputation pass.
                        this.SignalMeasControlEv(MeasControlEv.StartMeasurement);
                    }
                }
            }
        }

        /// <summary>
        /// First of all, mode can't be 'ContinuousMode'
        /// Setup and measurement must be completed and no acquisition
        /// </summary>
        /// <returns></returns>
        private bool RecomputationIsInvalid()
        {
            // Any one condition blocks recomputation: another measurement current, preset or
            // recall running, recomputation disabled by CanRecomputation_ValueChanged, no acquired
            // data, update turned off, or continuous mode (which reacquires anyway).
            return !this.IsCurrentMeas ||
                _inPreset ||
                IsRecalling ||
                !_canRecomputation ||
                _noAcq ||
                !EnableUpdateTrace ||
                ContinuousMode.Value == true;
        }

        /// <summary>
        /// This event handler is to cover 2 cases:
        ///     1. require change setting, such as traceGroup
        ///     2. require data recapture
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Recomputation_NeedBebop_ValueChanged(object sender, EventArgs e)
        {
            // Handles changes that need new settings or a new capture for a carrier, queued as
            // NeedBebop. Under WPF, changes to a measurement that is not current are ignored
            // completely, without even marking a parameter change.
            if (MeasurementBase.IsWpfPresentation() && !this.IsCurrentMeas)
                return;

            _parameterChanged = true;

            int ccIndex = 0; // if ccIndex is still 0, need to loop all CCs like SUM
            var p = sender as IParameter;
            bool found = false;

            // For mode arrays the element position gives the carrier. The break leaves only the
            // inner loop, so later keys are still scanned, but found stays true once set.
            foreach (var key in _recompNeedBebopParsArrayMode)
            {
                var pArray = DataDictionary[key] as IParameterArray;
                for (int i = 0; i < MAX_COMPONENT_CARRIER; i++)
                {
                    if (pArray[i] == p)
                    {
                        ccIndex = (int)Math.Pow(2, (int)i);
                        found = true;
                        break;
                    }
                }
            }

            foreach (var key in _recompNeedBebopParsMode)
            {
                var par = DataDictionary[key] as IParameter;
                // Among the mode parameters, only TddConfigRelativeToComponentCarrier maps to a
                // carrier, taken from its value (value 1 gives mask 2); other mode parameters fall
                // through to GetParameterCCIndex.
                if (par == p && key == "TddConfigRelativeToComponentCarrier")
                {
                    ccIndex = (int)Math.Pow(2, (int)par.Value);
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                ccIndex = GetParameterCCIndex(p);
            }

            if (RecomputationIsInvalid())
            {
                // In single-shot mode the carrier's results are marked invalid when no
                // recomputation will follow.
                if (!ContinuousMode.Value)
                    SetInvalidData((ViewCCConfig.ViewCCIndex)ccIndex);

                return;
            }

            lock (DataObject.SyncRoot)
            {
                if (!_canRecomputation && _inSingleMeas == SingleMeasState.NotOnSingle)
                {
                    return;
                }

                // A carrier mask of 0 (the parameter maps to no carrier) queues nothing and starts
                // nothing.
                if (ccIndex != 0)
                {
                    EnqueueRecomputationRequest(new RecomputationRequest()
                    {
                        CCNumber = (LteAdvActiveCarrier)ccIndex,
                        Operation = RecomputationType.NeedBebop
                    });

                    if (_inSingleMeas == SingleMeasState.NotOnSingle)
                    {
                        _inRecomputation = true;
                        this.SignalMeasControlEv(MeasControlEv.StartMeasurement);
                    }
                }

            }
        }

        private void ClearRecomputationRequest()
        {
            // Takes the same lock as enqueue and dequeue, so clearing cannot interleave with a
            // merge in progress.
            lock (DataObject.SyncRoot)
            {
                _recomputationReqQueue.Clear();
            }
        }

        /// <summary>
        /// Enqueue Recomputation request
        /// </summary>
        /// <param name="rr">Recomputation request</param>
        private void EnqueueRecomputationRequest(RecomputationRequest rr)
        {
            // Rebuilds the queue so at most one pending request exists per carrier mask. Example:
            // queue [CC1 Update, CC2 Display] plus a new CC1 NeedBebop gives [CC2 Display, CC1
            // NeedBebop|Update]. A new Normal request instead drops every queued Normal request
            // and keeps the rest, then goes last.
            lock (DataObject.SyncRoot)
            {
                /// The logic:
                /// cumulate the CC number and operation into one Request
                ///         allCC     allOp
                /// rr      Set       update        => rr
                /// q       update    all           => q
                /// 
                /// rr      Set       all           => rr
                /// q       all       Set           => []
                /// 
                /// rr      any       all           => rr
                /// q       all       any           => []
                /// 
                /// rr      all       Display       => rr
                /// q       Display   all           => []
                /// 
                /// rr  C1  Param1    Set           => [C1, Param1, Set]
                /// q   C1  Param1    Update        => [C1, Param1, Set | Update]
                /// 
                /// rr  C1  Param1    Set           => [C1, Param1, Set]
                /// q   C2  Param1    Update        => [C2, Param1, Update] q
                /// 
                /// rr  C1  Param1    Set           => [C1, Param1, Set] rr
                /// q   C1  Param2    Update        => [C1, Param2, Update] q

                var qArray = _recomputationReqQueue.ToArray();
                // The queue is emptied and refilled from the snapshot so entries folded into rr
                // disappear and the others keep their relative order.
                _recomputationReqQueue.Clear();

                for (int i = 0, count = qArray.Length; i < count; i++)
                {
                    if (rr.Operation != RecomputationType.Normal)
                    {
                        // neither is 'Normal', not allRequest, should same
                        if (qArray[i].CCNumber == rr.CCNumber)
                        {
                            // The operations are combined with bitwise OR, so the merged request
                            // performs both kinds of work. The merged request moves to the tail of
                            // the queue.
                            rr.Operation = rr.Operation | qArray[i].Operation;
                            continue;
                        }
                        _recomputationReqQueue.Enqueue(qArray[i]);
                    }
                    else
                    {
                        // request queue is set all, discard the queue
                        if (qArray[i].Operation != RecomputationType.Normal)
                            _recomputationReqQueue.Enqueue(qArray[i]);
                    }
                }

                // The new or merged request always goes last, so requests are served in order of
                // their most recent change.
                _recomputationReqQueue.Enqueue(rr);
            }
        }

        /// <summary>
        /// According to the settings, return recomputation request, after that the requests will be removed from the queue
        /// </summary>
        /// <returns>RecomputationRequest</returns>
        private RecomputationRequest DequeueReconputationRequest()
        {            
            lock (DataObject.SyncRoot)
            {
                if (this.IsRecomputationRequestEmpty())
                    return null;

                // Takes only the oldest request; Enqueue has already folded same-carrier requests
                // together, so any other requests stay queued and are served by later calls.
                RecomputationRequest latest = _recomputationReqQueue.Dequeue();

                // The oldest history entry is removed only when the count already exceeds
                // MAX_RECOMP_HISTORY_COUNT, so after the add the history stays at
                // MAX_RECOMP_HISTORY_COUNT + 1 entries.
                if (_recompHistory.Count > MAX_RECOMP_HISTORY_COUNT)
                {
                    _recompHistory.RemoveAt(0);
                }
                _recompHistory.Add(latest);
                return latest;
            }
        }

        /// <summary>
        /// Check whether recomputation request queue is empty
        /// </summary>
        /// <returns></returns>
        private bool IsRecomputationRequestEmpty()
        {
            lock (DataObject.SyncRoot)
            {
                // Reads the count under the lock; DequeueReconputationRequest calls it while
                // already holding the same lock, which Monitor-based locks allow to be re-entered
                // by the same thread.
                return _recomputationReqQueue.Count < 1;
            }
        }
        #endregion

        #region ILteAdvEvmHook interface
        /// <summary>
        /// Runs the trace-name change path on demand with a null sender, so the hook takes the same
        /// path as a real trace rename.
        /// </summary>
        public void FireUpdateTraceFromName()
        {
            this.TraceName_ValueChanged(null, EventArgs.Empty);
        }
        #endregion
    }//end of class LTE measurement
}
