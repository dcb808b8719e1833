/*
 * Configures the TD-SCDMA monitor spectrum measurement. It sets center-frequency step limits from
 * the platform's maximum frequency, along with gate and span defaults. It replaces the generic
 * gate-length rule with a TD-SCDMA one given the time-slot, gate-control, delay-compensation and
 * RBW rule names. It disables the external, protocol-frame and frame-sync triggers and registers a
 * single trigger parameter factory. A dictionary flag makes the first setup force the
 * center-frequency step back to auto, while later setups leave it as set.
 */
using System.Collections;
using BriroDor.Application;
using BriroDor.MeasCore.Common;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using Keysight.SA.Data;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class TdscdmaMonitorSpectrum : MonitorSpecMeasurement
    {
        #region constructor
        public TdscdmaMonitorSpectrum(string name, IApplication parent, IMeasConfig measConfig)
            : base(name, parent, measConfig, MeasMode.TDSCDMA)
        {
        }
        #endregion

        #region protected methods
        protected override void InitializeDataObjects()
        {
            base.InitializeDataObjects();

            // A step provider built from the data dictionary is attached to the center frequency.
            m_centerFrequency.StepProvider = new CenterFrequencyStepProvider(DataDictionary);

            // FreqMax must be stored as a double, because the unboxing casts below throw
            // otherwise.
            Hashtable platformDataBaseInfo = (Hashtable)DataDictionary["PlatformDatabase"];
            // The minimum becomes negative FreqMax only when FreqMax is -1e9 or lower. For a
            // positive FreqMax such as 26.5e9, the test reads -26.5e9 >= 1e9 and fails, so the
            // minimum is 1.
            if (-1 * (double)platformDataBaseInfo["FreqMax"] >= 1000000000)
            {
                m_centerFreqStep.MinValue = -1 * (double)platformDataBaseInfo["FreqMax"];
            }
            else
            {
                m_centerFreqStep.MinValue = 1;
            }
            // The step defaults to 1.6 MHz.
            m_centerFreqStep.DefaultValue = 1.6e6;
            m_centerFreqStep.Value = 1.6e6;
            // The maximum is FreqMax capped at 1e9: a FreqMax of 3.6e9 gives 1e9, and 0.5e9 gives
            // 0.5e9.
            if ((double)platformDataBaseInfo["FreqMax"] <= 1000000000)
            {
                m_centerFreqStep.MaxValue = (double)platformDataBaseInfo["FreqMax"];
            }
            else
            {
                m_centerFreqStep.MaxValue = 1000000000;
            }
            // Step auto defaults to on; OnSetup forces it on again the first time setup runs.
            m_centerFreqStepAuto.DefaultValue = true;
            m_centerFreqStepAuto.Value = m_centerFreqStepAuto.DefaultValue;

            m_span.DefaultValue = 2e6;
            m_span.Value = 2e6;

            m_gateView.DefaultValue = false;
            m_gateView.Value = false;

            // Delay compensation is set only if the entry exists as an enum, whereas GateState and
            // GateView below are fetched by typed SafeGet and used directly.
            IEnumParameter gatedelaycompensation = DataDictionary.SafeGet("GateDelayCompensation") as IEnumParameter;
            if (gatedelaycompensation != null)
            {
                gatedelaycompensation.DefaultValue = GateDelayCompensation.On;
                gatedelaycompensation.Value = gatedelaycompensation.DefaultValue;
            }

            // Gating is on by default, with the gate view off.
            IBooleanParameter gateState = _dataDictionary.SafeGet<IBooleanParameter>("GateState");
            gateState.DefaultValue = true;
            gateState.Value = gateState.DefaultValue;

            IBooleanParameter gateView = _dataDictionary.SafeGet<IBooleanParameter>("GateView");
            gateView.DefaultValue = false;
            gateView.Value = gateView.DefaultValue;

            // Runs last, after the step limits and step defaults above are in place.
            CenterFrequencyRpgStepProvider.AdjustCenterFrequencyRpgStepProvider(_dataDictionary);
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();

            //Tdscdma mode parameters
            TdscdmaModeDependencyHelper.AddModeDependencyInfo(
                _dependencyResolver, DataDictionary, this);
            // Gate source and periodic-timer rules follow the TD-SCDMA mode rules.
            _dependencyResolver.Add(new TdscdmaGateSourceDepInfo(DataDictionary, false));
            _dependencyResolver.Add(new TdscdmaPeriodicTimerSyncSourceDepInfo(DataDictionary));
            //Attention: PeriodicTimerSyncSource and PeriodicTimerPeriod are interlocked
            _dependencyResolver.Add(new TdscdmaPeriodicTimerSyncHoldoffDepInfo(DataDictionary));
            _dependencyResolver.Add(new TdscdmaFrameTrigPeriodDepInfo(DataDictionary));
            _dependencyResolver.Add(new TdscdmaPeriodicTimerSyncHoldoffStateDepInfo(DataDictionary));
            //Gate parameters
            _dependencyResolver.Add(new TdscdmaGateStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new TdscdmaGateDelayDepInfo(DataDictionary, false));
            // The generic rule is removed by name before the TD-SCDMA gate-length rule is added,
            // and that rule is given the type names of the time-slot, gate-control,
            // delay-compensation and RBW rules.
            _dependencyResolver.Remove("GateLengthDepInfo");
            _dependencyResolver.Add(
                new TdscdmaGateLengthDepInfo(DataDictionary,
                                             new string[]
                                             {
                                                     typeof (TdscdmaAnalysisTimeSlotDepInfo).Name,
                                                     typeof (GateControlDepInfo).Name,
                                                     typeof (GateDelayCompensationDepInfo).Name,
                                                     typeof (RbwDepInfo).Name
                                             }));
        }

        protected override void SetSupportedTriggerSource()
        {
            base.SetSupportedTriggerSource();

            // External1, External2, ProtocolFrame and FrameSync are marked unsupported on top of
            // the support list the base set.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.External1, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.External2, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.ProtocolFrame, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.FrameSync, false);
        }

        protected override void OnSetup()
        {
            base.OnSetup();
            // The flag must exist as an IBooleanParameter, or firstRun is null and reading Value
            // throws. On the first setup it reads false, is set true and step auto is forced on; a
            // later setup reads true and keeps any manual step.
            IBooleanParameter firstRun = DataDictionary["MonotorSpectrumFirstRun"] as IBooleanParameter;
            if (firstRun.Value == false)
            {
                firstRun.Value = true;
                m_centerFreqStepAuto.DefaultValue = true;
                m_centerFreqStepAuto.Value = m_centerFreqStepAuto.DefaultValue;
            }
        }

        /// <summary>
        /// Only the trigger factory and event handler are created here; which sources are supported
        /// is set in SetSupportedTriggerSource.
        /// </summary>
        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            //should not include the FrameSync source as 
            //mon spec one is auto-add in measurementManager
            factoryManager.Add(new TriggerParamFactory(true, DataDictionary, ScpiName, true, true,
                                                       MeasConfig.SupportBBIQ,
                                                       new TriggerSource[] { default(TriggerSource) }));
            //Keep trigger delay independent in cdma2k/ev-do demod and monitor spectrum meas
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }
        #endregion
    }
}
