/*
 * Adapts LteAdvCcdf to TDD LTE-Advanced. Data initialization chooses the trigger source, then
 * presets the periodic timer period, its ExternalFrame1 sync source and an enabled trigger holdoff
 * from StateFactoryLteModeSetup constants. Dependencies gain the TDD predefined-parameter, offset
 * and interval rules. In the run cycle, OnSetup configures _macMeas for TDD with the converted
 * trigger source and the measurement offset. OnReady starts the CCDF engine. ProcessSlotView turns
 * the captured magnitude-squared IQ into a dBm envelope trace and a sample time.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using BriroDor.Measurements.Misc;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.LteAdv;
using Misc = Agilent.Common.Misc;
using ArrayUtil = Agilent.Common.Data.ArrayUtil;
using Common.DR;
using System.Collections.Generic;

namespace BriroDor.Measurements.Ccdf
{
    public class TddLteAdvCcdf : LteAdvCcdf
    {
        public TddLteAdvCcdf(BriroDor.Application.IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode)
        { }

        protected override void InitializeDataObjects(StateFactoryManager factoryManager)
        {
            base.InitializeDataObjects(factoryManager);
            // Cached for ProcessSlotView, which writes the sample interval into it.
            _slotViewSampleTime = DataDictionary.SafeGet<ITimeParameter>(NameStrings.SlotViewSampleTime);

            Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool protEvtAvailable = platformDatabase.SafeGet<bool>("Protocol FrameAligned Event Available", false, true);
            bool isBuiltInPhase = LicenseUtil.InstrumentProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.BuiltInPhase;

            _triggerSource = base.DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            // On BuiltInPhase instruments with the frame-aligned event, both value and default
            // become ExternalFrame1. Everywhere else they become Immediate, so a preset keeps the
            // same choice.
            if (protEvtAvailable && isBuiltInPhase)
            {
                _triggerSource.Value = TriggerSource.ExternalFrame1;
                _triggerSource.DefaultValue = TriggerSource.ExternalFrame1;
            }
            else
            {
                _triggerSource.Value = TriggerSource.Immediate;
                _triggerSource.DefaultValue = TriggerSource.Immediate;
            }

            // Each parameter has its default set along with its value, so a preset restores the
            // TDD frame timing rather than a generic default.
            var periodicTimerPeriod = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period");
            periodicTimerPeriod.DefaultValue = BriroDor.Instrument.Shared.StateFactoryLteModeSetup.FRAME_TRIGGER_PERIOD;
            periodicTimerPeriod.Value = BriroDor.Instrument.Shared.StateFactoryLteModeSetup.FRAME_TRIGGER_PERIOD;

            var periodicTimerSyncSource = _dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
            periodicTimerSyncSource.DefaultValue = PeriodTrigSyncSource.ExternalFrame1;
            periodicTimerSyncSource.Value = PeriodTrigSyncSource.ExternalFrame1;

            var triggerHoldoff = _dataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff");
            var triggerHoldoffState = _dataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State");
            // Holdoff is enabled first, then its length is set to the periodic-timer sync holdoff
            // constant.
            triggerHoldoffState.DefaultValue = true;
            triggerHoldoffState.Value = true;

            triggerHoldoff.DefaultValue = BriroDor.Instrument.Shared.StateFactoryLteModeSetup.PERIODIC_TIMER_SYNC_HOLDOFF;
            triggerHoldoff.Value = BriroDor.Instrument.Shared.StateFactoryLteModeSetup.PERIODIC_TIMER_SYNC_HOLDOFF;
        }

        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool extTriggerAvailable = platformDatabase.SafeGet<bool>("External1 Trigger Available", false, true);
            bool protEvtAvailable = platformDatabase.SafeGet<bool>("Protocol FrameAligned Event Available", false, true);
            bool isBuiltInPhase = LicenseUtil.InstrumentProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.BuiltInPhase;
            // ExternalFrame1 is only the initial source when the External1 trigger is missing but
            // the frame-aligned event is available on a BuiltInPhase instrument. For example, with
            // External1 present the result stays Immediate.
            TriggerSource trigSrc = TriggerSource.Immediate;
            if (extTriggerAvailable == false && protEvtAvailable && isBuiltInPhase)
                trigSrc = TriggerSource.ExternalFrame1;

            factoryManager.Add(new TriggerParamFactory(true, base.DataDictionary, ScpiName,
                true, true, MeasConfig.SupportBBIQ, new TriggerSource[] { trigSrc },
                PeriodTrigSyncSource.ExternalFrame1, false, true, false), true);

            _triggerParamEvents = new TriggerParamEvents(base.DataDictionary, this.EventsManager);
        }
        /// <summary>
        /// Only the RF envelope trace is fetched, because ProcessSlotView writes into it.
        /// </summary>
        protected override void InitializeRadioStandard()
        {
            _rfEnvelopeTrace = base.DataDictionary.SafeGet<SAListParameter<float>>(NameStrings.RfEnvelopeTrace);
        }

        protected override void SetMeasureOffset()
        {
            // Uses the TDD-specific offset parameter key, which OnSetup reads into
            // _macMeas.MeasOffset.
            _measOffset = base.DataDictionary.SafeGet<ITimeParameter>("LTETDD_CCDF_Meas_Meas Offset");
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // The predefined TDD parameters are registered with bHasTrigSrc set, followed by the
            // TDD restart, offset and interval dependencies.
            TddLteAdvPredefinedParamsDependencyHelper.AddPredefinedParamsDependencyInfo(_dependencyResolver, _dataDictionary, bHasTrigSrc: true);
            LteAdvUtils.AddTddModeSetupParamRestartDepInfos(_dataDictionary, _dependencyResolver);
            // The offset and interval dependency infos are added after the base and mode-setup
            // rules.
            _dependencyResolver.Add(new TDDLTEADV_CCDF_MeasOffsetDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TDDLTEADV_CCDF_MeasIntervalDepInfo(_dataDictionary));
        }

        protected override void AdjustDependencyInfosForDerivedMeas(List<string> instigators)
        {
            base.AdjustDependencyInfosForDerivedMeas(instigators);
            LteAdvUtils.AddTddModeSetupParamRestartInstigators(instigators);
            // Only the offset dependency info is listed as an instigator. The interval dependency
            // info is not.
            instigators.AddRange(new string[] { typeof(TDDLTEADV_CCDF_MeasOffsetDepInfo).Name });
        }

        protected override void OnSetup()
        {
            // Base setup runs first. The TDD fields are then applied, and _macMeas.Setup comes
            // last so that it sees them.
            base.OnSetup();
            _macMeas.TddlteMode = true;
            _macMeas.TriggerSource = TriggerUtils.ConvertTriggerSource(_dataDictionary, _triggerSource);
            _macMeas.MeasOffset = _measOffset.Value;
            _macMeas.Setup();
        }

        protected override void OnReady()
        {
            // Unlike the base class, readiness here only sets up the CCDF engine on _macMeas.
            _macMeas.SetupCcdfEngine();
        }

        protected override void ProcessSlotView()
        {
            // Resizes the buffer to the current capture length before copying, so CopyTo has room
            // for every sample.
            _acqMagSqr.Resize(_macMeas.IQ_Data_MagSqr.Length);

            // Convert data to dBm scale for plotting
            _macMeas.IQ_Data_MagSqr.CopyTo(_acqMagSqr, 0);
            // Watts to dBm uses 10·log10(P/1 mW). For example, 1 mW gives 0 dBm and 1 W gives 30
            // dBm.
            ConvertWattToDBm(_acqMagSqr, ref _acqDBm);

            _acquisitionPoints.Value = _macMeas.AcquisitionPoints;

            // The dBm samples are wrapped as a list value for the trace. The sample interval lets
            // the slot view place them in time.
            _rfEnvelopeTrace.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(_acqDBm);
            _slotViewSampleTime.Value = _macMeas.SampleInterval;
        }
    }
}
