/*
 * Configures a spectrum emission mask measurement for ZigBee mode, driven by two enum parameters:
 * the radio standard and a preset-to profile. A radio-standard change sets the preset-to value to
 * profile 1 of that standard. A preset-to change selects one of three ZigBee preset tables and
 * applies it inside a deferred dependency resolution. Handlers are attached in PrepareResources
 * and detached in ReleaseResources; each returns unless the mode is ZigBee and both parameters are
 * bound. After a preset the two handlers run in that order, so the profile is set before its table
 * is chosen.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class ZigBeeSemMeasurement : SemMeasurement
    {
        private IEnumParameter _radioStd;
        private IEnumParameter _presetTo;

        public ZigBeeSemMeasurement(BriroDor.Application.IApplication app, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode, int numOfOffsets)
            : base(app, measConfig, measMode, numOfOffsets)
        {
        }

        public override void PrepareResources()
        {
            base.PrepareResources();

            if (_radioStd != null)
            {
                _radioStd.ValueChanged += ZigBeeRadioStandard_ValueChanged;
            }

            if (_presetTo != null)
            {
                _presetTo.ValueChanged += RadioStandardPresetTo_ValueChanged;
                // Only the preset-to handler runs immediately, applying the table for the current
                // profile; the radio-standard value is not pushed into the profile here.
                RadioStandardPresetTo_ValueChanged(this, EventArgs.Empty);
            }

        }

        public override void ReleaseResources()
        {
            base.ReleaseResources();

            if (_radioStd != null)
            {
                _radioStd.ValueChanged -= ZigBeeRadioStandard_ValueChanged;
            }

            if (_presetTo != null)
            {
                _presetTo.ValueChanged -= RadioStandardPresetTo_ValueChanged;
            }
        }

        protected override void CreateMeasLocalDataObjects()
        {
            base.CreateMeasLocalDataObjects();
            m_centerFrequencyStep.DefaultValue = 10E6;
        }

        protected override void BindModeSetupDataObjectsForEachMode()
        {
            _radioStd = DataDictionary.SafeGet<IEnumParameter>(Names.RadioStandard);
            _presetTo = DataDictionary.SafeGet<IEnumParameter>(Names.DigitalDemodPresetTo);
        }

        protected override void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, false, false, false);
        }

        protected override void OverrideDefaultValuesForEachMode()
        {
            SetRadioStdDependentPresetValues(RadioStandardOnSem.RadioStdHashtableZigBeeProfile1, true);
        }

        void ZigBeeRadioStandard_ValueChanged(object sender, EventArgs e)
        {
            if (MeasurementMode != MeasMode.ZigBee)
                return;

            // Both parameters are checked even though only _presetTo is written, so the handler
            // does nothing unless both were bound.
            if (_radioStd == null || _presetTo == null)
                return;

            // Example: ZigBee sets the profile to ZigBeeProfile1 and IEEE80215Dot4 sets it to
            // IEEE802_15_4Profile1; any other standard leaves the profile unchanged.
            switch ((DigitalDemodRadioStandard)_radioStd.Value)
            {
                case DigitalDemodRadioStandard.IEEE80215Dot4:
                    _presetTo.Value = DigitalDemodMeasConfig.IEEE802_15_4Profile1;
                    break;
                case DigitalDemodRadioStandard.ZigBee:
                    _presetTo.Value = DigitalDemodMeasConfig.ZigBeeProfile1;
                    break;
                default:
                    break;
            }
        }

        void RadioStandardPresetTo_ValueChanged(object sender, EventArgs e)
        {
            if (MeasurementMode != MeasMode.ZigBee)
                return;

            if (_radioStd == null || _presetTo == null)
                return;

            Hashtable radioStdChange = null;

            // The three IEEE 802.15.4 profiles map to tables 1 to 3, but all three ZigBee profiles
            // map to table 1. A profile outside these six cases leaves the table null, and nothing
            // is written.
            switch ((DigitalDemodMeasConfig)_presetTo.Value)
            {
                case DigitalDemodMeasConfig.IEEE802_15_4Profile1:
                    radioStdChange = RadioStandardOnSem.RadioStdHashtableZigBeeProfile1;
                    break;

                case DigitalDemodMeasConfig.IEEE802_15_4Profile2:
                    radioStdChange = RadioStandardOnSem.RadioStdHashtableZigBeeProfile2;
                    break;
                
                case DigitalDemodMeasConfig.IEEE802_15_4Profile3:
                    radioStdChange = RadioStandardOnSem.RadioStdHashtableZigBeeProfile3;
                    break;

                case DigitalDemodMeasConfig.ZigBeeProfile1:
                    radioStdChange = RadioStandardOnSem.RadioStdHashtableZigBeeProfile1;
                    break;

                case DigitalDemodMeasConfig.ZigBeeProfile2:
                    radioStdChange = RadioStandardOnSem.RadioStdHashtableZigBeeProfile1;
                    break;
                
                case DigitalDemodMeasConfig.ZigBeeProfile3:
                    radioStdChange = RadioStandardOnSem.RadioStdHashtableZigBeeProfile1;
                    break;
            }

            if (radioStdChange != null)
            {
                // As in the other handlers, resolution is deferred only if no caller already
                // deferred it, so nested calls leave a single Resolve to the outermost caller.
                bool resolve = !_dependencyResolver.IsDeferResolve;
                if (resolve)
                    _dependencyResolver.DeferResolve();
                SetRadioStdDependentPresetValues(radioStdChange, false);
                if (resolve)
                    _dependencyResolver.Resolve();
            }
        }

        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            // The radio standard runs first, so the profile it writes is already in place when the
            // preset-to handler picks the table.
            ZigBeeRadioStandard_ValueChanged(this, EventArgs.Empty);
            RadioStandardPresetTo_ValueChanged(this, EventArgs.Empty);
        }
    }
}
