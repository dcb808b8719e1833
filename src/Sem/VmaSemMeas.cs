/*
 * Configures a spectrum emission mask measurement for Vma mode with a 10 MHz center-frequency step
 * and a single preset table. The radio-standard parameter is bound during setup, subscribed in
 * PrepareResources and unsubscribed in ReleaseResources. Its handler also runs on preparation and
 * after each preset. When the mode is Vma, it applies VmaStdHashtableNone inside a deferred
 * dependency resolution.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class VmaSemMeas : SemMeasurement
    {
        private IEnumParameter _radioStd;

        public VmaSemMeas(BriroDor.Application.IApplication app, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode, int numOfOffsets)
            : base(app, measConfig, measMode, numOfOffsets)
        {
        }

        public override void PrepareResources()
        {
            base.PrepareResources();

            if (_radioStd != null)
            {
                _radioStd.ValueChanged += VmaRadioStandard_ValueChanged;
                // Calling the handler right after subscribing applies the preset table without
                // waiting for the radio standard to change.
                VmaRadioStandard_ValueChanged(this, EventArgs.Empty);
            }
        }

        public override void ReleaseResources()
        {
            base.ReleaseResources();

            if (_radioStd != null)
            {
                _radioStd.ValueChanged -= VmaRadioStandard_ValueChanged;
            }
        }

        protected override void CreateMeasLocalDataObjects()
        {
            base.CreateMeasLocalDataObjects();
            m_centerFrequencyStep.DefaultValue = 10E6;
        }

        protected override void BindModeSetupDataObjectsForEachMode()
        {
            // Only the binding happens here; the event subscription waits for PrepareResources.
            _radioStd= DataDictionary.SafeGet<IEnumParameter>(Names.RadioStandard);
        }
        protected override void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, false, false, false);
        }

        protected override void OverrideDefaultValuesForEachMode()
        {
            SetRadioStdDependentPresetValues(RadioStandardOnSem.VmaStdHashtableNone, true);
        }

        void VmaRadioStandard_ValueChanged(object sender, EventArgs e)
        {
            if (MeasurementMode != MeasMode.Vma)
                return;

            if (_radioStd == null)
                return;

            Hashtable radioStdChange = null;

            // The table chosen does not depend on the radio-standard value, so each call in Vma
            // mode writes the same preset values.
            radioStdChange = RadioStandardOnSem.VmaStdHashtableNone;

            if (radioStdChange != null)
            {
                // Deferring only when not already deferred lets an outer caller keep one combined
                // Resolve.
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
            VmaRadioStandard_ValueChanged(this, EventArgs.Empty);
        }
    }
}
