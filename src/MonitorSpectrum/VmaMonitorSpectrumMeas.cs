/*
 * Sets up the monitor spectrum measurement for MeasMode.Vma with a 10 MHz span. It clears the
 * external BTS/MS gain flag in the measurement config table. Empty overrides keep the base class
 * from adding radio device restriction rules or setting radio device preset values.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MonitorSpectrum;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class VmaMonitorSpectrumMeas : MonitorSpecMeasurement
    {
        // Constructor
        public VmaMonitorSpectrumMeas(IApplication parent, IMeasConfig measConfig)
            : base(parent, measConfig, MeasMode.Vma)
        {
        }

        protected override void InitializeDataObjects()
        {
            base.InitializeDataObjects();

            // Both default and current value are set, so a preset returns the span to 10 MHz.
            this.m_span.DefaultValue = 1e7;
            this.m_span.Value = this.m_span.DefaultValue;
        }

        protected override void SetMeasConfigTable()
        {
            // The base fills the config table first, and the flag is cleared afterwards so that
            // the base cannot overwrite it.
            base.SetMeasConfigTable();

            MeasConfig MTableTemp = DataDictionary.SafeGet<MeasConfig>("MeasConfig");
            MTableTemp.UseExtGainBtsMs = false;
        }

        #region External gain stuff

        protected override void AddExternalGainDependencyInfo()
        {
            // m_useExtGainBtsMs is copied into the rule as a value when it is built.
            _dependencyResolver.Add(new ExtGainPreampDepInfo(this.DataDictionary));
            _dependencyResolver.Add(
                new ExtGainAbortAndRestartDepInfo(
                    this,
                    m_useExtGainBtsMs,
                    new Type[] { typeof(ExtGainPreampDepInfo) }));
        }

        #endregion

        #region Restrict RF/MW stuff

        /// <summary>
        /// The empty body makes no base call, so no restriction rules are added for this mode.
        /// </summary>
        protected override void AddRadioDeviceRestrictDepInfos()
        {
        }

        #endregion

        #region Radio Device "soft" default stuff

        /// <summary>
        /// Also empty, so no radio device preset value is applied.
        /// </summary>
        protected override void SetRadioDevicePresetValue()
        {
        }

        #endregion
    }
}
