/*
 * Adapts the occupied-bandwidth measurement to TD-SCDMA. Its defaults come from the shared
 * ModePresetValuesOnObw helper. SCPI READ/FETCH index 1 answers with a single result or a
 * seven-value summary, depending on the sub-node, and index 2 answers with the spectrum trace.
 * Dependency setup removes the generic sweep-time and gate rules and registers TD-SCDMA ones with
 * narrowed propagation lists. It also swaps the matching types in the abort-and-restart instigator
 * list the caller passes in. Trigger setup turns off four trigger sources and builds trigger
 * parameters that offer only the Periodic source, synchronized to the gate.
 */
using System;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using Xsa.Measurement.Core;


namespace BriroDor.Measurements.OccupiedBW
{
    // TDSCDMA Specific OBW Measurement
    public class TdscdmaObwMeasurement : ObwMeasurement
    {
        #region CONSTRUCTORS
        public TdscdmaObwMeasurement(IApplication parent, IMeasConfig measConfig) :
            base(parent, measConfig, MeasMode.TDSCDMA)
        {
            // Amplitude correction is tied to the same TDSCDMA mode that is passed to the base
            // constructor.
            m_ampcorEnabledMeasMode = MeasMode.TDSCDMA;
        }
        #endregion

        #region DEFAULTS MANAGEMENT
        // Enhancement to simplify calls to a per-mode set of defaults
        protected override void SetModeDependentDefaultValue()
        {
            ModePresetValuesOnObw.SetTdscdmaDefaultValues(DataDictionary);
        }
        #endregion

        #region SCPI INTERFACE
        // Implement Read:Fetch:ARRay
        protected override ListValue UpdateMeasReadFetchData(int index)
        {
            // Index 1 gives scalar or summary results, index 2 gives the spectrum trace, and any
            // other index returns null.
            switch (index)
            {
                case 1:
                    // Obwidth and Ebwidth both report the same OBW result.
                    if (m_subNode == MeasReadFetchSubNode.Obwidth ||
                        m_subNode == MeasReadFetchSubNode.Ebwidth)
                    {
                        // m_scpiIndex1 is shared by all sub-nodes. It is reused when it already
                        // has the needed length and reallocated otherwise. For example, after a
                        // summary query it holds 7 slots, so a following OBW query allocates a new
                        // 1-slot array.
                        if (m_scpiIndex1 == null || m_scpiIndex1.Length != 1)
                        {
                            m_scpiIndex1 = new double[1];
                        }

                        m_scpiIndex1[0] = m_obwResult.Value;
                    }
                    else if (m_subNode == MeasReadFetchSubNode.Ferror)
                    {
                        if (m_scpiIndex1 == null || m_scpiIndex1.Length != 1)
                        {
                            m_scpiIndex1 = new double[1];
                        }

                        // The frequency-error sub-node returns a single value.
                        m_scpiIndex1[0] = m_freqErrorResult.Value;
                    }
                    else if (m_subNode == MeasReadFetchSubNode.Xdb)
                    {
                        if (m_scpiIndex1 == null || m_scpiIndex1.Length != 1)
                        {
                            m_scpiIndex1 = new double[1];
                        }

                        // The Xdb sub-node returns the x-dB bandwidth as a single value.
                        m_scpiIndex1[0] = m_xDBBandwidthResult.Value;
                    }
                    else
                    {
                        // Any other sub-node gets the seven-value summary.
                        if (m_scpiIndex1 == null || m_scpiIndex1.Length != 7)
                        {
                            m_scpiIndex1 = new double[7];
                        }

                        // Summary layout: OBW, NaN, span, trace length, RBW, frequency error, x-dB
                        // bandwidth. Slot 1 is always NaN.
                        m_scpiIndex1[0] = m_obwResult.Value;
                        m_scpiIndex1[1] = double.NaN;
                        m_scpiIndex1[2] = this.Span.Value;
                        m_scpiIndex1[3] = this.m_traceLength.Value;
                        m_scpiIndex1[4] = this.m_ResBW.Value;
                        m_scpiIndex1[5] = this.m_freqErrorResult.Value;
                        m_scpiIndex1[6] = this.m_xDBBandwidthResult.Value;
                    }
                    // The ListValue is built over the shared buffer that was just filled.
                    return new ListValue(m_scpiIndex1);


                case 2:
                    // With no trace value yet, the query answers with a single 0.0 instead of
                    // failing.
                    if (_spectrumTrace[0].Value != null)
                    {
                        return (ListValue)_spectrumTrace[0].Value;
                    }
                    else
                    {
                        return new ListValue(0.0);
                    }
                default:
                    return null;
            }
        }
        #endregion SCPI INTERFACE

        /// <summary>
        /// gaInstigatorsTdscdma is changed in place, so the caller sees the swapped instigator
        /// types.
        /// </summary>
        protected override void ModifyAbortAndRestartInstigators(List<Type> gaInstigatorsTdscdma)
        {
            // The resolver is keyed by type name, so the generic sweep-time, gate holdoff, gate
            // source and gate length rules are dropped before the TD-SCDMA rules below are added.
            // A GateHoldoffDepInfo comes back later with its own propagation list.
            _dependencyResolver.Remove(typeof(SweepTimeDepInfo).Name);
            _dependencyResolver.Remove(typeof(GateHoldoffDepInfo).Name);
            _dependencyResolver.Remove(typeof(GateSourceDepInfo).Name);
            _dependencyResolver.Remove(typeof(GateLengthDepInfo).Name);

            // Type names handed to the TD-SCDMA sweep-time rule as its propagation targets. They
            // include the analysis time slot and gate state that the generic rule is not given.
            string[] propagateOnlyTo = new string[]
            {
                typeof(SpanDepInfo).Name,
                typeof(RbwDepInfo).Name,
                typeof(CenterFreqDepInfo).Name,
                typeof(VbwDepInfo).Name,
                typeof(SweepPointsDepInfo).Name,
                typeof(SweepTimeAutoDepInfo).Name,
                typeof(DetectorDepInfo).Name,
                typeof(GateStateDepInfo).Name,
                typeof(TdscdmaAnalysisTimeSlotDepInfo).Name,
            };

            // Gate state and analysis time slot come from the dictionary through SafeGet. The
            // sweep-time rule is read from m_SweepTimeRule at the time of this call. The name
            // string matches the type name, which is also listed in the gate propagation list
            // below.
            _dependencyResolver.Add(new TdscdmaSweepTimeDepInfo(this, m_SweepTime, m_SweepTimeAutoMan, CenterFrequency,
                Span, m_ResBW, m_IFFilterType, m_videoBw, m_SweepPoints, m_DetectorType,
                DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                DataDictionary.SafeGet<IEnumParameter>("Analysis TimeSlot"),
                (SwpTimeAutoRule)m_SweepTimeRule.Value, propagateOnlyTo, "TdscdmaSweepTimeDepInfo"));

            // Dependency for Gate Delay

            string[] propagateGateDelayOnlyTo = new string[]
            {
                typeof(SpanDepInfo).Name,
                typeof(CenterFreqDepInfo).Name,
                typeof(SweepPointsDepInfo).Name,
                typeof(TdscdmaSweepTimeDepInfo).Name,
                typeof(DetectorDepInfo).Name,
                typeof(VbwDepInfo).Name,
                typeof(BriroDor.Measurements.ChannelPower.ChpIfFilterTypeDepInfo).Name,
                typeof(RbwDepInfo).Name,
                typeof(GateMethodDepInfo).Name,
                typeof(GateControlDepInfo).Name,
                typeof(TdscdmaGateDelayDepInfo).Name,
                typeof(GateLengthDepInfo).Name,
                typeof(GateHoldoffAutoDepInfo).Name,
                typeof(PhaseNoiseOptDepInfo).Name
            };

            // TD-SCDMA replacements for the gate source rule, plus periodic-timer sync source,
            // holdoff, frame period and holdoff-state rules.
            _dependencyResolver.Add(new TdscdmaGateSourceDepInfo(DataDictionary, false));
            _dependencyResolver.Add(new TdscdmaPeriodicTimerSyncSourceDepInfo(DataDictionary));
            _dependencyResolver.Add(new TdscdmaPeriodicTimerSyncHoldoffDepInfo(DataDictionary));
            _dependencyResolver.Add(new TdscdmaFrameTrigPeriodDepInfo(DataDictionary));
            _dependencyResolver.Add(new TdscdmaPeriodicTimerSyncHoldoffStateDepInfo(DataDictionary));
            // The gate delay rule is the TD-SCDMA version.
            _dependencyResolver.Add(new TdscdmaGateDelayDepInfo(DataDictionary, false));
            // The gate length rule gets its own four-name propagation list: analysis time slot,
            // gate control, gate delay compensation and RBW.
            _dependencyResolver.Add(new TdscdmaGateLengthDepInfo(DataDictionary,
                new string[]{typeof(TdscdmaAnalysisTimeSlotDepInfo).Name, typeof(GateControlDepInfo).Name,
                        typeof(GateDelayCompensationDepInfo).Name, typeof(RbwDepInfo).Name}));
            // The gate holdoff rule removed above is registered again, this time limited to
            // propagateGateDelayOnlyTo.
            _dependencyResolver.Add(new GateHoldoffDepInfo(DataDictionary, propagateGateDelayOnlyTo));
            // Adds the remaining TD-SCDMA mode dependencies into the same resolver.
            TdscdmaModeDependencyHelper.AddModeDependencyInfo(_dependencyResolver, DataDictionary, true, false, this);

            // List.Remove drops only the first match and returns false without throwing when the
            // type is absent.
            gaInstigatorsTdscdma.Remove(typeof(SweepTimeDepInfo));
            gaInstigatorsTdscdma.Remove(typeof(GateDelayDepInfo));
            gaInstigatorsTdscdma.Remove(typeof(GateSourceDepInfo));

            // The TD-SCDMA counterparts take the place of the removed types. The analysis time
            // slot and radio device types are added as extra instigators.
            gaInstigatorsTdscdma.Add(typeof(TdscdmaSweepTimeDepInfo));
            gaInstigatorsTdscdma.Add(typeof(TdscdmaGateDelayDepInfo));
            gaInstigatorsTdscdma.Add(typeof(TdscdmaGateSourceDepInfo));
            gaInstigatorsTdscdma.Add(typeof(TdscdmaAnalysisTimeSlotDepInfo));
            gaInstigatorsTdscdma.Add(typeof(TdscdmaRadioDeviceDepInfo));
            // The amplitude correction rules are added last, through the DependencyResolver
            // property.
            AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);

        }


        #region STATE FACTORIES
        protected override void CreateStateFactories(StateFactoryManager factoryManager)
        {
            // The base factories are created first, and these trigger sources are then marked
            // unsupported in the dictionary.
            base.CreateStateFactories(factoryManager);

            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.FPower, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.GSMSwitch, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.SignalAnalyzer, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Common, false);
        }

        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            // Periodic is the only trigger source offered, with its sync source set to GATE. BBIQ
            // support follows the measurement configuration.
            factoryManager.Add(new TriggerParamFactory(true, DataDictionary, ScpiName,
                 true, true, MeasConfig.SupportBBIQ,
                 new TriggerSource[]{ TriggerSource.Periodic},
                 PeriodTrigSyncSource.GATE, false, true, false), true);

            // Trigger parameter events are built after the factory has been added, over the same
            // dictionary and the events manager.
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }
        #endregion STATE FACTORIES

    }
}
