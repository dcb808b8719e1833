/*
 * Configures the LTE-Advanced variant of the multi-carrier monitor spectrum. It registers a
 * shared-carrier state factory on top of the base factories. After the base data objects exist, it
 * replaces the bandwidth defaults and derives the center-frequency step limits from the platform's
 * maximum frequency. The RPG step provider is adjusted last, once those step values are in place.
 */
using BriroDor.Application;
using BriroDor.Utils;

using Xsa.Measurement.Core;
using BriroDor.Measurements;
using BriroDor.Measurements.LteAdvCommon;
using System.Collections;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class LteAdvMonitorSpectrum : McMonitorSpectrum
    {
        public LteAdvMonitorSpectrum(IApplication parent, IMeasConfig measConfig)
            : base(parent, measConfig)
        {
        }

		protected override void AddStateFactories(StateFactoryManager manager)
		{
			base.AddStateFactories(manager);
			// Base factories are added first, so the LTE-Advanced shared carrier parameters join
			// the ones the base already registered.
			manager.Add(new LteAdvSharedCarrierParamsStateFactory(this, false, false), true);
			return;
		}

		protected override void InitializeDataObjects()
        {
            base.InitializeDataObjects();
            // Set Default Values as per UI Guide
            SetDefaultValues();
            m_centerFrequency.StepProvider = new CenterFrequencyStepProvider(DataDictionary);
            Hashtable platformDataBase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // The minimum step is the negated FreqMax only when that is at least 1e9; for a
            // FreqMax of 26.5e9 the negation is -26.5e9, so the minimum becomes 1.
            if (((-1.0) * (double)platformDataBase["FreqMax"]) >= 1e9)
                m_centerFreqStep.MinValue = (-1.0) * (double)platformDataBase["FreqMax"];
            else
                m_centerFreqStep.MinValue = 1;

            m_centerFreqStep.DefaultValue = 5e6;
            m_centerFreqStep.Value = 5e6;

            // The maximum step is capped at 1e9, or at FreqMax if that is smaller; for example, a
            // FreqMax of 3.6e9 gives 1e9.
            if ((double)platformDataBase["FreqMax"] <= 1e9)
                m_centerFreqStep.MaxValue = (double)platformDataBase["FreqMax"];
            else
                m_centerFreqStep.MaxValue = 1e9;

            m_centerFreqStepAuto.DefaultValue = true;
            m_centerFreqStepAuto.Value = m_centerFreqStepAuto.DefaultValue;

			// Runs after the step's limits and value are set, so the provider adjustment sees the
			// final step configuration.
			CenterFrequencyRpgStepProvider.AdjustCenterFrequencyRpgStepProvider(_dataDictionary);
        }

        /// <summary>
        /// Each value is assigned from its own default so that the current value and the preset
        /// value stay equal right after initialization.
        /// </summary>
        private void SetDefaultValues()
        {
            // As per UI Guide
            // Setting Res BW Auto to OFF
            m_resBwAuto.DefaultValue = false;
            m_resBwAuto.Value = m_resBwAuto.DefaultValue;
            // Setting Resolution Bandwidth to 100 KHz
            m_resBW.DefaultValue = 100000;
            m_resBW.Value = m_resBW.DefaultValue;
            // Setting Video Bandwidth to 1MHz
            m_videoBW.DefaultValue = 1000000;
            m_videoBW.Value = m_videoBW.DefaultValue;
            // Setting Video Bw Auto to OFF 
            m_videoBwAuto.DefaultValue = false;
            m_videoBwAuto.Value = m_videoBwAuto.DefaultValue;
        }
    }
}
