/*
 * Channel power measurement for the ZigBee mode that maps a radio standard to a preset
 * configuration, and that preset to span, integration bandwidth and auto sweep time. A radio
 * standard change writes _presetTo; the _presetTo handler then applies the matching settings
 * inside one deferred resolve. A preset calls both handlers, standard first and preset second.
 * SetModeDependentDefaultValue writes the shared defaults, and PrepareResources and
 * ReleaseResources add and remove the two event handlers.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdv;
using BriroDor.Measurements.LteAdvCommon;
using static BriroDor.Names;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common;
using Keysight.SA.Data;
using SourceSettingsDataVariants = BriroDor.Names.SourceSettingsDataVariants;
using InstConfigurationKeys = BriroDor.Names.InstConfigurationKeys;
using SoftPanelDataVariants = BriroDor.Names.SoftPanelDataVariants;
using SanDataVariants = BriroDor.Measurements.sanxDataVariants;
using TrnpwrDataVariants = BriroDor.Measurements.TrnpwrMeasDataVariants;
using ObwDataVariants = BriroDor.Measurements.ObwMeasDataVariants;
using FreqDomDataVariants = BriroDor.Measurements.ObwMeasDataVariants;

namespace BriroDor.Measurements.ChannelPower
{
    public class ZigBeeChpMeasurement : ChpMeasurement
    {
        /// <summary>
        /// Holds the preset configuration enum; both handlers return early while it is null.
        /// </summary>
        private IEnumParameter _presetTo;

        public ZigBeeChpMeasurement(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode)
        {
        }

        protected override void BindModeSetupDataObjectsForEachMode()
        {
            m_radioStandard = DataDictionary.SafeGet<IEnumParameter>(DataDictionaryVariantConst.RadioStandard);
            _presetTo = DataDictionary.SafeGet<IEnumParameter>(DataDictionaryVariantConst.DigitalDemodPresetTo);
        }

        protected override void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, false, false, false);
        }

        protected override void SetModeDependentDefaultValue()
        {
            // Unlike the VMA variant, this mode applies the defaults below through
            // SetModeDependentDefaultValue.
            SetDefaultValues(DataDictionary);
        }

        /// <summary>
        /// Each DefaultValue is written before its Value with the same number, so defaults and
        /// current settings agree: for example span 10 MHz, integration bandwidth 5 MHz, RBW 3.9
        /// kHz with RBW auto off.
        /// </summary>
        private void SetDefaultValues(IDataDictionary dictionary)
        {
            dictionary.SafeGet<IIntParameter>("Average Number").DefaultValue = 10;
            dictionary.SafeGet<IIntParameter>("Average Number").Value = 10;

            dictionary.SafeGet<IFrequencyParameter>("Integ BW").DefaultValue = 5e6;
            dictionary.SafeGet<IFrequencyParameter>("Integ BW").Value = 5e6;

            dictionary.SafeGet<IFrequencyParameter>("Span").DefaultValue = 10e6;
            dictionary.SafeGet<IFrequencyParameter>("Span").Value = 10e6;

            dictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").DefaultValue = 3.9e3;
            dictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").Value = 3.9e3;

            dictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto").DefaultValue = false;
            dictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto").Value = false;

            dictionary.SafeGet<IFrequencyParameter>("Video Bandwidth").DefaultValue = 39000;
            dictionary.SafeGet<IFrequencyParameter>("Video Bandwidth").Value = 39000;
            dictionary.SafeGet<IBooleanParameter>("Video Bandwidth Auto").DefaultValue = true;
            dictionary.SafeGet<IBooleanParameter>("Video Bandwidth Auto").Value = true;

            dictionary.SafeGet<IFrequencyParameter>("RRC Filter BW").DefaultValue = 8e6;
            dictionary.SafeGet<IFrequencyParameter>("RRC Filter BW").Value = 8e6;
 
            dictionary.SafeGet<IDoubleParameter>("RRC Filter Alpha").DefaultValue = 0.15;
            dictionary.SafeGet<IDoubleParameter>("RRC Filter Alpha").Value = 0.15;

            dictionary.SafeGet<IBooleanParameter>("RRC Filter State").DefaultValue = false;
            dictionary.SafeGet<IBooleanParameter>("RRC Filter State").Value = false;

            dictionary.SafeGet<IIntParameter>("Sweep Points").DefaultValue = 2001;
            dictionary.SafeGet<IIntParameter>("Sweep Points").Value = 2001;

            dictionary.SafeGet<IBooleanParameter>("Detector Auto").DefaultValue = false;
            dictionary.SafeGet<IBooleanParameter>("Detector Auto").Value = false;
        }

        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);

            // Standard first: it may rewrite _presetTo, and the preset handler is then called
            // directly so the current preset's settings are applied even if no change event fires.
            RadioStandard_ValueChanged(this, EventArgs.Empty);
            RadioStandardPresetTo_ValueChanged(this, EventArgs.Empty);
        }

        public override void ReleaseResources()
        {
            base.ReleaseResources();

            if (m_radioStandard != null)
            {
                m_radioStandard.ValueChanged -= RadioStandard_ValueChanged;
            }

            // Unsubscribes the preset handler added in PrepareResources, guarded by the same null
            // check.
            if (_presetTo != null)
            {
                _presetTo.ValueChanged -= RadioStandardPresetTo_ValueChanged;
            }
        }

        public override void PrepareResources()
        {
            base.PrepareResources();

            if (DataDictionary.Contains("UnitConversionForYAxisUnit"))
            {
                IAmplitudeParameter var = DataDictionary.SafeGet<IAmplitudeParameter>("UnitConversionForYAxisUnit");
                var.FormatString = "{0:A4}" + var.AmplitudeUnit.ToString();
            }

            if (m_radioStandard != null)
            {
                // The standard handler is only subscribed here, not called; the preset handler at
                // the end is called, so preparing applies the current preset without re-deriving
                // it from the standard.
                m_radioStandard.ValueChanged += RadioStandard_ValueChanged;
            }
            if (_presetTo != null)
            {
                _presetTo.ValueChanged += RadioStandardPresetTo_ValueChanged;
                RadioStandardPresetTo_ValueChanged(this, EventArgs.Empty);
            }
        }

        public override void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            if ((MeasMode)m_measMode.Value != MeasMode.ZigBee)
            {
                return;
            }

            // Both parameters are needed, since this handler reads one and writes the other.
            if (m_radioStandard == null || _presetTo == null)
            {
                return;
            }

            // IEEE15_4_1A selects BleBs1 and IEEE15_4_1B selects ZigbeeAc1; any other standard
            // leaves _presetTo as it is. Once subscribed, writing _presetTo lets its change
            // handler apply the span and bandwidth settings.
            switch ((DigitalDemodRadioStandard)m_radioStandard.Value)
            {
                case DigitalDemodRadioStandard.IEEE15_4_1A:
                    _presetTo.Value = DigitalDemodMeasConfig.BleBs1;
                    break;
                case DigitalDemodRadioStandard.IEEE15_4_1B:
                    _presetTo.Value = DigitalDemodMeasConfig.ZigbeeAc1;
                    break;
            }
        }

        private void RadioStandardPresetTo_ValueChanged(object sender, EventArgs e)    
        {
            if ((MeasMode)m_measMode.Value != MeasMode.ZigBee)
            {
                return;
            }

            if (m_radioStandard == null || _presetTo == null)
            {
                return;
            }

            // Same deferral pattern as the VMA handler: the three writes in the chosen case are
            // collected and resolved together at the end, and nothing resolves here if a caller
            // already opened a deferral.
            bool shouldResume = !_dependencyResolver.IsDeferResolve;
            if (shouldResume)
            {
                _dependencyResolver.DeferResolve();
            }

            // A preset value not listed below changes no setting, but the resolve at the end still
            // runs when this call opened the deferral.
            switch ((DigitalDemodMeasConfig)_presetTo.Value)
            {
                //BLE
                case DigitalDemodMeasConfig.BleBs1:
                    // BleBs1: 10 MHz span with a 5 MHz integration bandwidth, half the span;
                    // BleBs2 uses 3 MHz and 2 MHz, BleBs3 1 MHz and 0.8 MHz.
                    Span.Value = 10e6;
                    m_IntegBW.Value = 5e6;
                    // Every listed preset sets sweep time auto to true.
                    m_SweepTimeAutoMan.Value = true;
                    break;
                case DigitalDemodMeasConfig.BleBs2:
                    Span.Value = 3e6;
                    m_IntegBW.Value = 2e6;
                    m_SweepTimeAutoMan.Value = true;
                    break;
                case DigitalDemodMeasConfig.BleBs3:
                    Span.Value = 1e6;
                    m_IntegBW.Value = 0.8e6;
                    m_SweepTimeAutoMan.Value = true;
                    break;
                //ZigBEE
                case DigitalDemodMeasConfig.ZigbeeAc1:
                    // ZigbeeAc1 and ZigbeeAc2 share the same 1 MHz span and 0.3 MHz integration
                    // bandwidth; only ZigbeeAc3 differs, with 0.4 MHz.
                    Span.Value = 1e6;
                    m_IntegBW.Value = 0.3e6;
                    m_SweepTimeAutoMan.Value = true;
                    break;
                case DigitalDemodMeasConfig.ZigbeeAc2:
                    Span.Value = 1e6;
                    m_IntegBW.Value = 0.3e6;
                    m_SweepTimeAutoMan.Value = true;
                    break;
                case DigitalDemodMeasConfig.ZigbeeAc3:
                    Span.Value = 1e6;
                    m_IntegBW.Value = 0.4e6;
                    m_SweepTimeAutoMan.Value = true;
                    break;
            }

            if (shouldResume)
            {
                _dependencyResolver.Resolve();
            }
        }
    }
}
