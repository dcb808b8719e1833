/*
 * Channel power measurement for the VMA mode, built on ChpMeasurement. It binds the radio standard
 * parameter, adds trigger dependencies through TriggerDepFactory, subscribes to radio standard
 * changes in PrepareResources and unsubscribes in ReleaseResources. The change handler only acts
 * in VMA mode. It opens a deferral on the dependency resolver and closes it with nothing in
 * between, so a call only forces one resolve pass, and only when no deferral was already open.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.ChannelPower;
using BriroDor.Measurements.LteAdv;
using BriroDor.Measurements.LteAdvCommon;
using static BriroDor.Names;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Keysight.SA.Data;
using InstConfigurationKeys = BriroDor.Names.InstConfigurationKeys;
using SoftPanelDataVariants = BriroDor.Names.SoftPanelDataVariants;
using SourceSettingsDataVariants = BriroDor.Names.SourceSettingsDataVariants;
using ObwDataVariants = BriroDor.Measurements.ObwMeasDataVariants;
using FreqDomDataVariants = BriroDor.Measurements.ObwMeasDataVariants;
using TrnpwrDataVariants = BriroDor.Measurements.TrnpwrMeasDataVariants;
using SanDataVariants = BriroDor.Measurements.sanxDataVariants;

namespace BriroDor.Measurements.ChannelPower
{
    public class VmaChpMeas : ChpMeasurement
    {
        public VmaChpMeas(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode)
        {
        }

        protected override void BindModeSetupDataObjectsForEachMode()
        {
            // PrepareResources, ReleaseResources and the change handler each check this field for
            // null before using it.
            m_radioStandard = DataDictionary.SafeGet<IEnumParameter>(DataDictionaryVariantConst.RadioStandard);     
        }

        protected override void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, false, false, false);
        }

        protected override void SetModeDependentDefaultValue()
        {
        }

        /// <summary>
        /// Each parameter gets its DefaultValue and then its Value set to the same number, so a
        /// later reset to defaults lands on the same setting. With these numbers the span is 10
        /// MHz, the integration bandwidth 5 MHz and the RBW 3.9 kHz with RBW auto off.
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

            // 39000 Hz is ten times the 3.9 kHz RBW set above.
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
            // The base preset runs first so the handler below sees the presetted values.
            base.OnPresetted(sender, e);

            // Runs the handler once after the preset so a resolve pass happens even when the
            // preset raised no radio standard change.
            RadioStandard_ValueChanged(this, EventArgs.Empty);
        }

        public override void ReleaseResources()
        {
            base.ReleaseResources();

            // Same null guard as in PrepareResources, so the -= only runs when a handler can have
            // been attached.
            if (m_radioStandard != null)
            {
                m_radioStandard.ValueChanged -= RadioStandard_ValueChanged;
            }
        }

        public override void PrepareResources()
        {
            base.PrepareResources();

            // SafeGet is only reached when the key exists, so a dictionary without this entry
            // skips the format update.
            if (DataDictionary.Contains("UnitConversionForYAxisUnit"))
            {
                IAmplitudeParameter var = DataDictionary.SafeGet<IAmplitudeParameter>("UnitConversionForYAxisUnit"); 
                // The unit's ToString is appended once, here, so the formatted text carries the
                // unit in effect when resources are prepared.
                var.FormatString = "{0:A4}" + var.AmplitudeUnit.ToString();
            }

            if (m_radioStandard != null)
            {
                // Subscribing and then calling the handler directly applies the current standard
                // at once instead of waiting for the next change.
                m_radioStandard.ValueChanged += RadioStandard_ValueChanged;
                RadioStandard_ValueChanged(this, EventArgs.Empty);
            }
        }

        public override void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            // In any other mode the handler returns without touching the resolver.
            if ((MeasMode)m_measMode.Value != MeasMode.Vma)
            {
                return;
            }

            if (m_radioStandard == null)
            {
                return;
            }
            // shouldResume is true only when no deferral is open yet; if a caller already
            // deferred, that caller owns the final Resolve and this call must not resolve early.
            bool shouldResume = !_dependencyResolver.IsDeferResolve;
            if (shouldResume)
            {
                _dependencyResolver.DeferResolve();
            }
            if (shouldResume)
            {
                // Closes the deferral opened above; this pair is where per-standard settings would
                // have to go to be resolved together.
                _dependencyResolver.Resolve();
            }
        }
    }
}
