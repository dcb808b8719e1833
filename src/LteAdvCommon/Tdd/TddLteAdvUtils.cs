/*
 * Static setup helpers for TDD LTE-Advanced gating and triggering. AddGateDependencyInfo registers
 * the predefined-parameter nodes and swaps the generic gate length and delay nodes for TDD ones.
 * InitializeDependencyInfo then runs Adjust on the gate reference node and the compensated gate
 * nodes directly. The Initialize methods write both DefaultValue and Value of the timer, gate and
 * trigger parameters, so defaults and current settings agree. Gate source, delay and length take
 * one of two sets of values, chosen by whether the platform database reports a frame-aligned event
 * on a UXM instrument.
 */
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon.Tdd
{
    public class TddLteAdvUtils
    {
        public static void AddGateDependencyInfo(DependencyResolver dr, IDataDictionary dataDic, bool bHasTrigSrc)
        {
            TddLteAdvPredefinedParamsDependencyHelper.AddPredefinedParamsDependencyInfo(dr, dataDic, bHasTrigSrc);
            // The generic gate length and delay nodes are removed by their type names before the
            // TDD replacements are added, so the TDD nodes take over their role.
            dr.Remove(typeof(GateLengthDepInfo).Name);
            dr.Remove(typeof(GateDelayDepInfo).Name);
            dr.Add(new TddLteAdvGateLengthDepInfo(dataDic));
            dr.Add(new TddLteAdvGateDelayDepInfo(dataDic));
        }

        public static void InitializeDependencyInfo(DependencyResolver dr)
        {
            // Adjust is called directly on each node in this order: gate reference first, then
            // compensated delay, then compensated length.
            dr.GetDependencyInfo(typeof(GateReferenceDepInfo).Name).Adjust();
            dr.GetDependencyInfo(typeof(CompensatedGateDelayDepInfo).Name).Adjust();
            dr.GetDependencyInfo(typeof(CompensatedGateLengthDepInfo).Name).Adjust();
        }

        public static void InitializePeriodicTimerParameters(IDataDictionary dataDic)
        {
            var periodicTimerSyncSource = dataDic.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
            // The periodic timer syncs to the frame trigger, and its default and current values
            // are set together.
            periodicTimerSyncSource.DefaultValue = PeriodTrigSyncSource.FrameTrigger;
            periodicTimerSyncSource.Value = PeriodTrigSyncSource.FrameTrigger;
            var ptPeriod = dataDic.SafeGet<ITimeParameter>("Periodic Timer Period");
            ptPeriod.DefaultValue = StateFactoryLteModeSetup.FRAME_TRIGGER_PERIOD;
            ptPeriod.Value = StateFactoryLteModeSetup.FRAME_TRIGGER_PERIOD;
            var gateFrameSyncHoldoffState = dataDic.SafeGet<IBooleanParameter>("GateFrameSyncHoldoffState");
            gateFrameSyncHoldoffState.DefaultValue = true;
            gateFrameSyncHoldoffState.Value = true;
            var gateFrameSyncHoldoff = dataDic.SafeGet<ITimeParameter>("GateFrameSyncHoldoff");
            // The gate-sweep sync holdoff is a separate constant from the
            // PERIODIC_TIMER_SYNC_HOLDOFF that the trigger holdoff uses later.
            gateFrameSyncHoldoff.DefaultValue = StateFactoryLteModeSetup.PERIODIC_TIMER_SYNC_HOLDOFF_FOR_GATE_SWEEP;
            gateFrameSyncHoldoff.Value = StateFactoryLteModeSetup.PERIODIC_TIMER_SYNC_HOLDOFF_FOR_GATE_SWEEP;
        }

        public static void InitializeGateAndTriggerParameters(IDataDictionary dataDic)
        {
            var data = dataDic.SafeGet<Hashtable>("PlatformDatabase");
            // A missing key reads as false, so without the platform flag the External1 source and
            // the standard gate constants are chosen.
            bool bControlledByFrameAlignedEvent = data.SafeGet("Protocol FrameAligned Event Available", false);
            bool bIsUXM = LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.UXM;

            var gateState = dataDic.SafeGet<IBooleanParameter>("GateState");
            gateState.DefaultValue = true;
            // Value copies the default just set, which is true.
            gateState.Value = gateState.DefaultValue;
            var gateSource = dataDic.SafeGet<IEnumParameter>("GateSource");
            if (bControlledByFrameAlignedEvent && bIsUXM)
            {
                gateSource.DefaultValue = TriggerSource.Single5gFrame;
                gateSource.Value = TriggerSource.Single5gFrame;
            }
            else
            {
                gateSource.DefaultValue = TriggerSource.External1;
                gateSource.Value = TriggerSource.External1;
            }
            // Gate delay and length are set by the same flag-and-product-family test, which
            // SetGatePresettedParameters reads again itself.
            SetGatePresettedParameters(dataDic);
            var gateViewSweepTime = dataDic.SafeGet<ITimeParameter>("GateViewSweepTime");
            gateViewSweepTime.DefaultValue = StateFactoryLteModeSetup.GATE_VIEW_SWEEP_TIME;
            gateViewSweepTime.Value = StateFactoryLteModeSetup.GATE_VIEW_SWEEP_TIME;
            var gateViewStartTime = dataDic.SafeGet<ITimeParameter>("GateViewStartTime");
            gateViewStartTime.DefaultValue = StateFactoryLteModeSetup.GATE_VIEW_START_TIME;
            gateViewStartTime.Value = StateFactoryLteModeSetup.GATE_VIEW_START_TIME;

            var gateDelayCompensation = dataDic.SafeGet<IEnumParameter>("GateDelayCompensation");
            gateDelayCompensation.DefaultValue = GateDelayCompensation.On;
            gateDelayCompensation.Value = GateDelayCompensation.On;

            // Trigger holdoff is switched on and set to the periodic-timer sync holdoff.
            var trigHoldoff = dataDic.SafeGet<ITimeParameter>("Trigger Holdoff");
            var trigHoldoffState = dataDic.SafeGet<IBooleanParameter>("Trigger Holdoff State");
            trigHoldoffState.DefaultValue = true;
            trigHoldoffState.Value = true;
            trigHoldoff.DefaultValue = StateFactoryLteModeSetup.PERIODIC_TIMER_SYNC_HOLDOFF;
            trigHoldoff.Value = StateFactoryLteModeSetup.PERIODIC_TIMER_SYNC_HOLDOFF;
        }

        public static void SetGatePresettedParameters(IDataDictionary dataDic)
        {
            // The method recomputes the condition itself instead of taking it from the caller, so
            // it gives the same result when called on its own.
            var data = dataDic.SafeGet<Hashtable>("PlatformDatabase");
            bool bControlledByFrameAlignedEvent = data.SafeGet("Protocol FrameAligned Event Available", false);
            bool bIsUXM = LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.UXM;

            var gateDelay = dataDic.SafeGet<ITimeParameter>("GateDelay");
            var gateLength = dataDic.SafeGet<ITimeParameter>("GateLength");

            // This is the same condition used to choose the gate source: the BSE_DEFAULT delay and
            // length go with Single5gFrame, and GATE_DELAY and GATE_LENGTH go with External1.
            if (bControlledByFrameAlignedEvent && bIsUXM)
            {
                gateDelay.DefaultValue = StateFactoryLteModeSetup.BSE_DEFAULT_GATE_DELAY;
                gateDelay.Value = StateFactoryLteModeSetup.BSE_DEFAULT_GATE_DELAY;
                gateLength.DefaultValue = StateFactoryLteModeSetup.BSE_DEFAULT_GATE_LENGTH;
                gateLength.Value = StateFactoryLteModeSetup.BSE_DEFAULT_GATE_LENGTH;
            }
            else
            {
                gateDelay.DefaultValue = StateFactoryLteModeSetup.GATE_DELAY;
                gateDelay.Value = StateFactoryLteModeSetup.GATE_DELAY;
                gateLength.DefaultValue = StateFactoryLteModeSetup.GATE_LENGTH;
                gateLength.Value = StateFactoryLteModeSetup.GATE_LENGTH;
            }
        }
    }
}
