/*
 * Multi-carrier monitor spectrum measurement built on MonitorSpecMeasurement in SAMS mode. The
 * constructor fetches a common-parameters adapter, and InitializeComponent registers an immediate
 * action under "MonAdjustSpan" bound to a SCPI span-adjust command. Firing that action runs
 * AdjustSpanToCarrierConfig, which reads the channel-power settings from the adapter and writes
 * the Span and center frequency offset parameters. The remaining overrides register the state
 * factory, trigger parameters, dependency infos and view names with the base measurement.
 */
using System;
using System.Collections.Generic;
using BriroDor.Measurements.Interfaces;
using BriroDor.Measurements.Interfaces.MultiCarrier;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class McMonitorSpectrum : MonitorSpecMeasurement
    {
        ImmediateAction _adjustSpanToCarrierConfig;
        ICommonParametersAdapter _paramsAdapter;

        #region public

        public McMonitorSpectrum(BriroDor.Application.IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base(parent, measConfig, MeasMode.SAMS)
        {
            // AdjustSpanToCarrierConfig reads every carrier setting through this adapter, so the
            // adapter must be registered before construction.
            _paramsAdapter = (ICommonParametersAdapter)DataDictionary.SafeGet("CommonParametersAdapterRef", true);

        }
        #endregion

        #region protected
        /// <summary>
        /// The action created here is exposed under the SCPI adjust command and the "MonAdjustSpan"
        /// key, and it calls AdjustSpanToCarrierConfig when invoked.
        /// </summary>
        protected override void InitializeComponent()
        {
            // Currently needs to go first as these are potentially overwritten by the below settings
            base.InitializeComponent();

            _adjustSpanToCarrierConfig = new ImmediateAction();
            _adjustSpanToCarrierConfig.CallbackDelegate = new Action(AdjustSpanToCarrierConfig);
            _adjustSpanToCarrierConfig.CustomerVisible = true;
            _adjustSpanToCarrierConfig.DisabledErrorMessage = "";
            _adjustSpanToCarrierConfig.IsArray = false;
            _adjustSpanToCarrierConfig.MethodParameters = null;
            _adjustSpanToCarrierConfig.ScpiParameters = null;
            ScpiExtender.SetImmediateActionCommand(_adjustSpanToCarrierConfig, "[:SENSe]:MONitor:FREQuency:SPAN:ADJust");
            DataDictionary.Add("MonAdjustSpan", _adjustSpanToCarrierConfig);
        }

        protected override void AddStateFactories(Application.StateFactoryManager manager)
        {
            base.AddStateFactories(manager);

            manager.Add(new McMonitorSpecStateFactory(), true);

            // Span's default is set after the base and multi-carrier factories are added, giving
            // 20 MHz (20e6 Hz).
            DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Span").DefaultValue = 20e6;
        }

        protected override void CreateTriggerParams(Application.StateFactoryManager manager)
        {
            manager.Add(new TriggerParamFactory(true, DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ,
                new TriggerSource[1], default(PeriodTrigSyncSource), false, true, false)
                , true);
            // The trigger event handler is created after its factory is added, so it works against
            // the trigger parameters that are already registered.
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }


        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();

            DependencyResolver.Add(new McViewSwitchDepInfo(DataDictionary));
            DependencyResolver.Add(new McViewSwitchNselDepInfo(DataDictionary));
        }
        protected override void AddWpfGateViewOnlySwitchDepInfo()
        {
            Dictionary<Enum, string> viewNameTable = new Dictionary<Enum, string>();
            viewNameTable.Add(McViewSelection.ResultTrace, "Normal");
            viewNameTable.Add(McViewSelection.CarrierInformation, "Carrier Info");
            // Maps each view selection to its display name, so ResultTrace shows as "Normal" and
            // CarrierInformation as "Carrier Info".
            WpfGateViewSwitchDepInfo dependencyInfo = new WpfGateViewSwitchDepInfo(DataDictionary, new string[] { "ScpiViewSwitchDepInfo", typeof(GateViewDepInfo).Name })
            {
                Measinfo = MeasurementInfo,
                GateViewName = "Gate",
                ViewSwitchDataKey = "McMonitorSpecViewSelection",
                ViewNameTable = viewNameTable
            };


            DependencyResolver.Add(dependencyInfo);
        }

        protected override void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);
        }


        #endregion

        public void AdjustSpanToCarrierConfig()
        {

            // With a channel-power span of 10 MHz, Span becomes 15 MHz; with center 1.001 GHz and
            // reference 1 GHz, the offset becomes 1 MHz.
            double span = _paramsAdapter.ChanPowerSpan;
            double adjustedSpan = AdjustSpan(span);
            Keysight.SA.Data.IFrequencyParameter spanPar = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Span");
            spanPar.Value = adjustedSpan;

            double freqOffset = AdjustCenterFreqOffset(_paramsAdapter.ChanPowerCenterFreq, _paramsAdapter.CarrierRefFreq.Value);
            Keysight.SA.Data.IFrequencyParameter freqOffsetPar = _paramsAdapter.CenterFreqOffset;
            freqOffsetPar.Value = freqOffset;
        }

        /// <summary>
        /// Widens the carrier span by half, so 20 MHz becomes 30 MHz.
        /// </summary>
        public static double AdjustSpan(double carriersSpan)
        {
            double newSpan = carriersSpan * 1.5;
            return newSpan;
        }

        /// <summary>
        /// The result is negative when the channel-power center lies below the carrier reference,
        /// for example 0.99 GHz minus 1 GHz gives −10 MHz.
        /// </summary>
        public static double AdjustCenterFreqOffset(double chpCenterFreq, double carrierRefFreq)
        {
            double newCenterFreqOffset = chpCenterFreq - carrierRefFreq;
            return newCenterFreqOffset;
        }

    }
}
