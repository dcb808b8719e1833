/*
 * Specializes the swept monitor spectrum for WLAN mode. It sets WLAN bandwidth and span defaults,
 * and adds the radio-standard, peak-to-mean and span dependency nodes. It turns off BTS/MS
 * external gain in the measurement config. It also replaces the external-gain nodes with a preamp
 * node followed by an abort-and-restart node. Radio-device restriction and preset are left empty,
 * so the base behavior for those does not run here.
 */
using System;

using BriroDor.Types;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.Measurements;
namespace BriroDor.Measurements.MonitorSpectrum
{
	public class WlanMonitorSpectrumMeasurement : MonitorSpecMeasurement
	{
		public WlanMonitorSpectrumMeasurement(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig)
			: base(parent, measConfig, MeasMode.WLAN)
		{
		}

		protected override void InitializeDataObjects()
		{
			base.InitializeDataObjects();
            // Res BW
            m_resBW.DefaultValue = 100e3;
            m_resBW.Value = m_resBW.DefaultValue;
            // Res BW Auto
            m_resBwAuto.DefaultValue = false;
            m_resBwAuto.Value = m_resBwAuto.DefaultValue;
            // Video BW
            m_videoBW.DefaultValue = 1e6;
            m_videoBW.Value = m_videoBW.DefaultValue;
            // Video BW Auto
            m_videoBwAuto.DefaultValue = false;
            m_videoBwAuto.Value = m_videoBwAuto.DefaultValue;
             #region [--- Span ---]
            // 25e6 matches the fallback span that WLAN_MonitorSpectrum_SpanDepInfo applies to any
            // standard it does not list.
            m_span.DefaultValue = 25e+6;
            m_span.Value = m_span.DefaultValue;
            #endregion
        }

		protected override void AddDependencyInfos()
		{
			base.AddDependencyInfos();
			// The radio-standard node is added here alongside the span node, which names it as its
			// superior.
			_dependencyResolver.Add(new WlanModeSetupRadioStdDepInfo(DataDictionary));
			_dependencyResolver.Add(new WlanPeakToMeanRatioDepInfo(DataDictionary));
			_dependencyResolver.Add(new WLAN_MonitorSpectrum_SpanDepInfo(DataDictionary));
		}

		protected override void SetMeasConfigTable()
		{
			base.SetMeasConfigTable();
			Xsa.Measurement.Core.MeasConfig measConfig = base.DataDictionary.SafeGet<Xsa.Measurement.Core.MeasConfig>("MeasConfig");
			// Applied after the base has filled in the table, so this WLAN setting takes
			// precedence over it.
			measConfig.UseExtGainBtsMs = false;
		}

		protected override void AddExternalGainDependencyInfo()
		{
			_dependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));
			// The abort-and-restart node lists the preamp node as its superior, so it is adjusted
			// after the preamp state.
			_dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, m_useExtGainBtsMs, new Type[] { typeof(ExtGainPreampDepInfo) }));
		}
        // Dynamic Range External Mixing Preamp Restriction does not apply for MC, WLAN, VSA Measurements
        protected override void AddRadioDeviceRestrictDepInfos()
        {
            
        }
        /// <summary>
        /// Left empty on purpose: this measurement applies no radio-device preset value.
        /// </summary>
        protected override void SetRadioDevicePresetValue()
        {
        }
	}
}
