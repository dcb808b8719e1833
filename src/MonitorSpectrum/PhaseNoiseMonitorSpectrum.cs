/*
 * Configures the monitor spectrum measurement used in phase-noise mode, where the center frequency
 * is shown as the carrier. It builds its own frequency/span factory from the measurement
 * configuration and platform database. It applies gate defaults only when
 * PhaseNoiseLicenseUtils.IsOptionBFPLicensed is true. It swaps the external-gain dependency rules
 * for preamp-based ones and adds center-frequency limit rules for external mixing, baseband IQ or
 * an RF preselector. An event connection manager follows the prepare/release resource cycle.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.Instrument;
using BriroDor.MeasCore.Common;
using BriroDor.Measurements.PhaseNoiseUtils;
using BriroDor.Types;
using Common;
using Common.DR;
using Keysight.SA.Data;
using Xsa.Measurement.Core;
using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class PhaseNoiseMonitorSpectrum : MonitorSpecMeasurement
    {

        #region private members

        /// <summary>
        /// Connected in PrepareResources and disconnected in ReleaseResources, each time after the
        /// base call; both constructor flags are false.
        /// </summary>
        private EventConnectionManager _eventConnectionManager = new EventConnectionManager(false, false);

        #endregion

        #region constructor

        public PhaseNoiseMonitorSpectrum(IApplication parent, IMeasConfig measConfig)
            : base(parent, measConfig, MeasMode.PhaseNoise)
        {
        }

        #endregion

        #region protected methods
        protected override void AddMonitorSpecFreqSpanParamStateFactory(StateFactoryManager manager)
        {
            // Extra settings passed to the factory; the two center-frequency step entries are
            // added only when the configuration does not use CF step.
            var hashtable = new Hashtable();
            if (MeasConfig.UseCFStep == false)
            {
                hashtable.Add("Center Frequency Step", true);//bool
                hashtable.Add("Center Frequency Step State", true);//bool
            }
            var platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            SharedFreqStateFactory.ConfigurationTable configTable = new SharedFreqStateFactory.ConfigurationTable()
            {
                SupportExternalMixing = this.MeasConfig.SupportExternalMixing,
                RF2PortExists = (bool)platformDatabase["RF Preselector Avail"],
            };
            manager.Add(new MonitorSpecFreqSpanParamStateFactory(DataDictionary, ParentApplication, configTable, hashtable, ":CARRier"));
        }

        protected override void InitializeDataObjects()
        {
            base.InitializeDataObjects();

            // Without the license none of these gate values change and the base gate defaults
            // stay. With it, the source is Video, with a 10 ms delay, 1 ms length, 20 ms gated
            // sweep, 5 ms holdoff and delay compensation on.
            if (PhaseNoiseLicenseUtils.IsOptionBFPLicensed == true)
            {
                m_gateSource.DefaultValue = TriggerSource.Video;
                m_gateSource.Value = m_gateSource.DefaultValue;

                m_gateDelay.DefaultValue = 10e-3;
                m_gateDelay.Value = m_gateDelay.DefaultValue;

                m_gateLength.DefaultValue = 1e-3;
                m_gateLength.Value = m_gateLength.DefaultValue;

                m_gateSweepTime.DefaultValue = 20e-3;
                m_gateSweepTime.Value = m_gateSweepTime.DefaultValue;

                // Only the defaults of holdoff and delay compensation change here; their current
                // values are not assigned in this method.
                ITimeParameter gateHoldOff = DataDictionary.SafeGet<ITimeParameter>("GateHoldoff");
                gateHoldOff.DefaultValue = 5e-3;

                IEnumParameter gateDelayCompensation = DataDictionary.SafeGet<IEnumParameter>("GateDelayCompensation");
                gateDelayCompensation.DefaultValue = GateDelayCompensation.On;
            }

            // Only the display name becomes Carrier Freq; the parameter keeps its Center Frequency
            // key.
            var param = DataDictionary.SafeGet<IParameter>("Center Frequency");
            param.DisplayName = "Carrier Freq";

            // The span defaults to 1 MHz, and the current span is set to the same value.
            m_span.DefaultValue = 1e6;
            m_span.Value = 1e6;
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();

            // Rules are removed by type name, so the BTS and MS external-gain rules and the base
            // abort-and-restart rule give way to a preamp rule and a new abort-and-restart rule
            // given that preamp type.
            DependencyResolver.Remove(typeof(ExtGainBtsDepInfo).Name);
            DependencyResolver.Remove(typeof(ExtGainMsDepInfo).Name);
            DependencyResolver.Remove(typeof(ExtGainAbortAndRestartDepInfo).Name);
            DependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary)); //preamp always exists in phase noise
            DependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, m_useExtGainBtsMs,
                                                                      new Type[] { typeof(ExtGainPreampDepInfo) }));

            // The center-frequency limit rule is added when external mixing, baseband IQ or an RF
            // preselector applies; external mixing also adds band, span-preset and frequency-limit
            // rules.
            if (MeasConfig.SupportExternalMixing || MeasConfig.SupportBBIQ || (bool)_platformDatabase["RF Preselector Avail"])
            {
                DependencyResolver.Add(new CurrentCFMinMaxDepInfo(DataDictionary));
            }
            if (MeasConfig.SupportExternalMixing)
            {
                DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "ExtMixBand", true));
                DependencyResolver.Add(new ExtMixPresetDepInfo("Span", DataDictionary));
                DependencyResolver.Add(new EXMCFMinMaxDepInfo(DataDictionary));
            }
        }

        /// <summary>
        /// Empty override, so the base setup of the configuration table does not run for this
        /// measurement.
        /// </summary>
        protected override void SetMeasConfigTable()
        {
            //Mon Spec uses different configurations.
        }

        public override void PrepareResources()
        {
            base.PrepareResources();
            _eventConnectionManager.ConnectEvents();
        }

        public override void ReleaseResources()
        {
            base.ReleaseResources();
            _eventConnectionManager.DisconnectEvents();
        }

        #endregion

    }
}
