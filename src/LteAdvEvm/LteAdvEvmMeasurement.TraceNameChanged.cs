/*
 * Decides whether, and how, a change to a trace's name parameter should trigger recomputation of
 * measurement results. TraceName_ValueChanged drops changes that need no work: a WPF measurement
 * that is not current, "No Data", and register names. It also invalidates a trace's view when the
 * name only switches between a Demod and a Layer prefix. FireTraceNameChangedRecomputation then
 * works under the data lock. It reads the shared _inSingleMeas and _canRecomputation state and
 * either queues a default request or calls CreateTraceNameChangedRecomputation. That method picks
 * a carrier mask and operation: PostMeasure, CalcAvg or FullMeasRestart.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.GpsaTypes;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Measurements.VSA;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Vsa.Assets;
using Agilent.SAPhysics.Interfaces17;
using Agilent.TMFramework.InstrumentIO;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.InstConf;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Keysight.SA.Data;
using BriroDor.MacUtilities;
using Agilent.Vsa.Trace;

namespace BriroDor.Measurements.LteAdvEvm
{
    public abstract partial class LteAdvEvmMeasurement : VsaMeasurementBaseEx, ISAMMeasurement, ILteAdvEvmCommon, ILteaMeasurementDisplay, ILteAdvUserMappingGetter, ILteAdvUserDataProviders, ILteAdvActionHandlers
    {
        #region TraceName_ValueChanged
        private void TraceName_ValueChanged(
            object sender,
            EventArgs e)
        {
            // In WPF presentation, only the measurement that is currently shown reacts to trace
            // name edits.
            if (MeasurementBase.IsWpfPresentation() && !IsCurrentMeas)
            {
                return;
            }

            // This is set before any filtering, so a change that returns early below still counts
            // as a parameter change.
            _parameterChanged = true;

            IStringParameter sp = null;

            if (sender != null)
            {
                sp = sender as IStringParameter;

                if (sp != null)
                {
                    // The comparison ignores case, so "no data" also returns here.
                    if (string.Compare(sp.Value, "No Data", ignoreCase: true) == 0)
                    {
                        return;
                    }
                    else
                    {
                        int number = DataRegisters.IndexName(sp.Value);
                        // this is register, do nothing
                        if (number >= 0)
                        {
                            return;
                        }
                    }
                }

                string prevVal = sp.PreviousValue;
                string val = sp.Value;

                if ((prevVal.StartsWith("Demod", StringComparison.InvariantCultureIgnoreCase) && val.StartsWith("Layer", StringComparison.InvariantCultureIgnoreCase)) ||
                    (prevVal.StartsWith("Layer", StringComparison.InvariantCultureIgnoreCase) && val.StartsWith("Demod", StringComparison.InvariantCultureIgnoreCase)))
                {
                    // "Demod" and "Layer" are both five characters long, so one Substring length
                    // strips either prefix. For example, "Demod X" and "Layer X" both give "X".
                    string prevLayer = prevVal.Substring("Demod".Length).Trim();
                    string currLayer = val.Substring("Demod".Length).Trim();

                    // Equal suffixes mean only the Demod/Layer prefix flipped. The matching
                    // trace's data is invalidated and _canRecomputation is cleared, which
                    // FireTraceNameChangedRecomputation checks while idle.
                    if (string.Compare(prevLayer, currLayer, true) == 0)
                    {
                        // determine which trace sent the event 
                        for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; ++i)
                        {
                            // Trace keys are 1-based, hence i + 1. The loop identifies the sending
                            // trace by comparing this parameter reference with sp.
                            IStringParameter spTrace = DataDictionary.SafeGet<IStringParameter>(TraceStateFactory.KeyTrc(NameStringTrace.DataName, i + 1, ""));

                            if (spTrace == sp)
                            {
                                _canRecomputation = false;
                                SetInvalidData((ViewCCConfig.ViewCCIndex)i, -1);
                                break;
                            }
                        }
                    }
                }
            }

            // Recomputation is attempted only when RecomputationIsInvalid returns false.
            if (!RecomputationIsInvalid())
            {
                FireTraceNameChangedRecomputation(sp);
            }
        }

        private void FireTraceNameChangedRecomputation(IStringParameter sp)
        {
            // The shared SyncRoot lock keeps the state checks and the queued requests consistent
            // with other code that takes the same lock.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                // While idle, a cleared _canRecomputation flag suppresses the request entirely.
                // The flag is not reset in this method.
                if (!_canRecomputation && (_inSingleMeas == SingleMeasState.Idle))
                {
                    return;
                }

                // In this state the request carries default values and no trace-specific carrier.
                if (_inSingleMeas == SingleMeasState.AbortRestartAllowed)
                {
                    EnqueueRecomputationRequest(new RecomputationRequest() { Operation = default(LteAdvEvmMac.RecomputationType) });
                }
                else
                {
                    CreateTraceNameChangedRecomputation(sp, true);

                    // The measurement control event is signalled only from Idle, after requests
                    // have already been queued.
                    if (_inSingleMeas == SingleMeasState.Idle)
                    {
                        _inRecomputation = true;
                        SignalMeasControlEv(MeasControlEv.ValueChanged);
                    }
                }
            }
        }

        private void CreateTraceNameChangedRecomputation(IStringParameter sp = null, bool queueOnReq = true)
        {
            // Trace dispatch and the trace group are refreshed before the carrier numbers below
            // are read.
            DispatchTraceInfoToComponentCarriers(false);
            _macSetupHelper.UpdateTraceGroup();

            bool crossCC = false;
            string traceName = null;
            if (sp != null)
            {
                traceName = sp.Value;
                // StartsWith here uses the default comparison, which is case-sensitive.
                if (traceName.StartsWith("Cross-CC Summary1") ||
                    traceName.StartsWith("Cross-CC In-band Emissions1"))
                {
                    crossCC = true;
                }

                if (crossCC)
                {
                    EnqueueRecomputationRequest(new RecomputationRequest() { CCNumber = LteAdvActiveCarrier.CrossCC, Operation = LteAdvEvmMac.RecomputationType.PostMeasure });
                    return;
                }
            }

            int newTraceCC = GetNewTraceCCNumber();
            LteAdvActiveCarrier newCC = (LteAdvActiveCarrier)newTraceCC;
            // The value is treated as a carrier bit mask. If the CrossCC flag is set, that alone
            // decides the request.
            if (newCC.HasFlag(LteAdvActiveCarrier.CrossCC))
            {
                EnqueueRecomputationRequest(new RecomputationRequest() { CCNumber = LteAdvActiveCarrier.CrossCC, Operation = LteAdvEvmMac.RecomputationType.PostMeasure });
                return;
            }
            int changedTraceCC = GetChangedTraceCCNumber();

            // InRecomputation is set on _macMeas before CalculatedCCs is read.
            _macMeas.InRecomputation = true;
            int calculatedCCs = _macMeas.CalculatedCCs;

            if (newTraceCC > 0)
            {
                // The bitwise AND tests whether any carrier in the mask already has results. With
                // calculatedCCs 0b0011, a newTraceCC of 0b0010 gives CalcAvg, while 0b0100 gives 0
                // and so FullMeasRestart.
                if ((calculatedCCs & newTraceCC) != 0)
                {
                    EnqueueRecomputationRequest(new RecomputationRequest()
                    {
                        CCNumber = (LteAdvActiveCarrier)newTraceCC,
                        Operation = LteAdvEvmMac.RecomputationType.CalcAvg
                    });
                }
                else
                {
                    EnqueueRecomputationRequest(new RecomputationRequest() { CCNumber = (LteAdvActiveCarrier)newTraceCC, Operation = LteAdvEvmMac.RecomputationType.FullMeasRestart });
                }
            }
            else if (changedTraceCC > 0)
            {
                // The changed trace's carrier is used only when there is no new trace carrier. It
                // follows the same CalcAvg or FullMeasRestart rule.
                if ((calculatedCCs & changedTraceCC) != 0)
                {
                    EnqueueRecomputationRequest(new RecomputationRequest()
                    {
                        CCNumber = (LteAdvActiveCarrier)changedTraceCC,
                        Operation = LteAdvEvmMac.RecomputationType.CalcAvg
                    });
                }
                else
                {
                    EnqueueRecomputationRequest(new RecomputationRequest() { CCNumber = (LteAdvActiveCarrier)changedTraceCC, Operation = LteAdvEvmMac.RecomputationType.FullMeasRestart });
                }
            }
            else
            {
                // If queueOnReq is false, nothing is queued in this fallback branch.
                if (queueOnReq)
                {
                    int nCC;
                    if (sp != null)
                    {
                        nCC = GetCCNumberFromTraceName(sp.Value);
                        int ccNumber = 0;
                        // Indices 0 to 4 become a single bit: an nCC of 3 gives 8. Values of 5 or
                        // more are used as they are, and -1 leaves ccNumber at 0.
                        if (nCC > -1 && nCC < 5)
                        {
                            ccNumber = (int)Math.Pow(2, nCC);
                        }
                        else if (nCC > -1)
                        {
                            ccNumber = nCC;
                        }
                        EnqueueRecomputationRequest(new RecomputationRequest() { CCNumber = (LteAdvActiveCarrier)ccNumber, Operation = LteAdvEvmMac.RecomputationType.PostMeasure });
                    }
                    else
                    {
                        IEnumParameter selectedCC = DataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
                        // The selected carrier enum value is taken as an index and turned into a
                        // bit, so a value of 2 gives a ccNumber of 4.
                        int ccNumber = (int)Math.Pow(2, (int)(object)selectedCC.Value);
                        EnqueueRecomputationRequest(new RecomputationRequest() { CCNumber = (LteAdvActiveCarrier)ccNumber, Operation = LteAdvEvmMac.RecomputationType.PostMeasure });
                    }
                }
            }
        }
        #endregion TraceName_ValueChanged
    }
}
