/*
 * Builds the time and frequency parameters for the PvT measurement and binds the center frequency
 * group to SCPI commands. The constructor reads the platform database from the data dictionary and
 * uses its FreqMin, FreqMax and CFDefault entries to bound and default the center frequency and
 * its step. The other parameters get fixed limits and defaults, and each one starts at its default
 * value. Order matters: m_CFStep must exist before m_CenterFrequency, whose step provider takes
 * the step default. m_BurstWidthUI must exist before the measured start and stop times, whose
 * limits and defaults derive from it. SetupScpiCommand runs last, once all three bound parameters
 * exist.
 */
using System.Collections;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT1xev
{
	[DesignerCategory("")]
	public class StateFactoryTimeFreq : BriroDor.Application.StateFactoryBase
	{
        private IFrequencyParameter m_CenterFrequency;
        private IFrequencyParameter m_CFStep;
        private IBooleanParameter m_CFStepAutoMan;

        private ITimeParameter m_BurstWidthUI;
        private ITimeParameter m_MeasuredBurstStartTime;
        private ITimeParameter m_MeasuredBurstStopTime;
        private IBooleanParameter m_BurstWidthAuto;

        private ITimeParameter m_StartTime;
        private ITimeParameter m_StopTime;
        private ITimeParameter m_DeltaTime;

        private ITimeParameter m_SampleInterval;
        private IDoubleParameter m_SampleRate;

        /// <summary>
        /// Hashtable entries are unboxed straight to double. A missing key gives null and throws
        /// NullReferenceException, and a boxed int throws InvalidCastException.
        /// </summary>
        private Hashtable m_Platform;

		public StateFactoryTimeFreq (IDataDictionary data, PvTMeasurement theMeas): base ("StateFactoryTimeFreq")
		{
            m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");
            double CenterFreqMinTest = (double)m_Platform["FreqMin"];
            double CenterFreqMaxTest = (double)m_Platform["FreqMax"];

            m_CFStep = new FrequencyParameter();
            // Both limits sit 5 Hz inside the platform range. For example, FreqMin 2 and FreqMax
            // 3.6e9 give MinValue 7 and MaxValue 3.6e9 - 5. The center frequency reuses these same
            // bounds.
            m_CFStep.MaxValue = CenterFreqMaxTest-5;
            m_CFStep.MinValue = CenterFreqMinTest+5;
            m_CFStep.Key = "Center Frequency Step";
            m_CFStep.FormatString = "{0:A5}Hz";
            m_CFStep.DisplayName = "Step Freq";
            m_CFStep.FormattedValue = "1.0000 GHz";
            m_CFStep.StepProvider = new ThreePPDStepProvider();
            // The default step is 3 MHz, and the value starts at that default.
            m_CFStep.DefaultValue = 3e6;
            m_CFStep.Value = m_CFStep.DefaultValue;
            m_CFStep.SaveRecallType = Keysight.SA.Data.DataSaveRecall.UseCaption;

            m_CFStepAutoMan = new BooleanParameter();
            m_CFStepAutoMan.Key = "Center Frequency Step State";
            m_CFStepAutoMan.DisplayName = "CF Step Auto";
            m_CFStepAutoMan.DefaultValue = true;
            m_CFStepAutoMan.Value = m_CFStepAutoMan.DefaultValue;
            m_CFStepAutoMan.SaveRecallType = Keysight.SA.Data.DataSaveRecall.UseCaption;

            // A center frequency parameter already registered under "Center Frequency" is reused,
            // and a new one with that Key is built only when none exists. In both cases the
            // limits, format, default and value below are overwritten, so a reused parameter's
            // earlier value is replaced by CFDefault.
            m_CenterFrequency = data.SafeGetIfExists<IFrequencyParameter>("Center Frequency");
            if (m_CenterFrequency == null)
            {
                m_CenterFrequency = new FrequencyParameter();
                m_CenterFrequency.Key = "Center Frequency";
            }
            m_CenterFrequency.MaxValue = CenterFreqMaxTest-5;
            m_CenterFrequency.MinValue = CenterFreqMinTest+5;
            m_CenterFrequency.FormatString = "{0:A11}Hz";
            m_CenterFrequency.DisplayName = Application.ResourceCatalog.SoftpanelResources.CenterFreq;
            m_CenterFrequency.FormattedValue = "10.000000000 GHz";
            m_CenterFrequency.Accuracy = AccuracyFactory.Complex(11, 0);
            // Only the number 3e6 is passed here, not m_CFStep. Later changes to the step
            // parameter's value do not reach this provider through this call.
            m_CenterFrequency.StepProvider = new ConstantStepProvider(m_CFStep.DefaultValue);
            m_CenterFrequency.DefaultValue = (double)m_Platform["CFDefault"];
            m_CenterFrequency.Value = m_CenterFrequency.DefaultValue;
            m_CenterFrequency.SaveRecallType = Keysight.SA.Data.DataSaveRecall.UseCaption;

            m_BurstWidthUI = new TimeParameter();			    
            m_BurstWidthUI.Key = "PVT_BurstWidth";
            m_BurstWidthUI.FormatString = "{0:A5}s";
            m_BurstWidthUI.DisplayName = "@";
            m_BurstWidthUI.FormattedValue = "0.0 s";
            m_BurstWidthUI.MaxValue = 50.0;
            m_BurstWidthUI.MinValue = 0.1e-6;
            // The default is 255.6 µs, within a range of 0.1 µs to 50 s.
            m_BurstWidthUI.DefaultValue = 0.0002556;
            m_BurstWidthUI.Value = m_BurstWidthUI.DefaultValue;
            m_BurstWidthUI.SaveRecallType = Keysight.SA.Data.DataSaveRecall.UseCaption;

            m_MeasuredBurstStartTime = new TimeParameter();			    
            m_MeasuredBurstStartTime.Key = "PVT_BurstStartTime";
            m_MeasuredBurstStartTime.FormatString = "{0:A5}s";
            m_MeasuredBurstStartTime.DisplayName = "@";
            m_MeasuredBurstStartTime.FormattedValue = "0.0 s";
            // The range is plus or minus twice the largest burst width, which is 100 s.
            m_MeasuredBurstStartTime.MaxValue = m_BurstWidthUI.MaxValue * 2;
            m_MeasuredBurstStartTime.MinValue = -m_MeasuredBurstStartTime.MaxValue;
            m_MeasuredBurstStartTime.DefaultValue = 0.0;
            m_MeasuredBurstStartTime.Value = m_MeasuredBurstStartTime.DefaultValue;
            // Measured times are marked Never for save and recall, unlike the UseCaption settings
            // above.
            m_MeasuredBurstStartTime.SaveRecallType = Keysight.SA.Data.DataSaveRecall.Never;

            m_MeasuredBurstStopTime = new TimeParameter();			    
            m_MeasuredBurstStopTime.Key = "PVT_BurstStopTime";
            m_MeasuredBurstStopTime.FormatString = "{0:A5}s";
            m_MeasuredBurstStopTime.DisplayName = "@";
            m_MeasuredBurstStopTime.FormattedValue = "0.0 s";
            m_MeasuredBurstStopTime.MaxValue = m_BurstWidthUI.MaxValue * 2;
            // This takes the start time's MaxValue, which is also 100 s, so the stop range matches
            // the start range.
            m_MeasuredBurstStopTime.MinValue = -m_MeasuredBurstStartTime.MaxValue;
            // The default is 0 + 0.0002556 s, so the default start and stop span exactly the
            // default burst width.
            m_MeasuredBurstStopTime.DefaultValue = m_MeasuredBurstStartTime.DefaultValue + m_BurstWidthUI.DefaultValue;
            m_MeasuredBurstStopTime.Value = m_MeasuredBurstStopTime.DefaultValue;
            m_MeasuredBurstStopTime.SaveRecallType = Keysight.SA.Data.DataSaveRecall.Never;

            m_BurstWidthAuto = new BooleanParameter();
            m_BurstWidthAuto.Key = "PVT_BurstWidthAuto";
            m_BurstWidthAuto.FormattedValue = "On";
            m_BurstWidthAuto.DefaultValue = true;
            m_BurstWidthAuto.Value = m_BurstWidthAuto.DefaultValue;
            m_BurstWidthAuto.SaveRecallType = Keysight.SA.Data.DataSaveRecall.UseCaption;

            m_SampleInterval = new TimeParameter();
            m_SampleInterval.Key = "PVT_SampleInterval";
            m_SampleInterval.FormatString = "{0:A5}s";
            m_SampleInterval.DisplayName = "@";
            m_SampleInterval.FormattedValue = "0.0 s";
            // The sample interval and sample rate are excluded from save and recall. Each starts
            // at 0.
            m_SampleInterval.MaxValue = 10000000000.0;
            m_SampleInterval.MinValue = 0.0;
            m_SampleInterval.DefaultValue = 0.0;
            m_SampleInterval.Value = 0.0;
            m_SampleInterval.SaveRecallType = Keysight.SA.Data.DataSaveRecall.Never;

            m_SampleRate = new DoubleParameter();
            m_SampleRate.Key = "PVT_SampleRate";
            // This is a plain double parameter with no format string, capped at 25e6.
            m_SampleRate.MaxValue = 25000000;
            m_SampleRate.MinValue = 0.0;
            m_SampleRate.DefaultValue = 0.0;
            m_SampleRate.Value = 0.0;
            m_SampleRate.SaveRecallType = Keysight.SA.Data.DataSaveRecall.Never;

            m_StartTime = new TimeParameter();
            // The stored Key is "Start Frequency", while the displayed name is "Start Time". The
            // same applies to stop below. Lookups by key must use the Key string. The range for
            // both is -1 to 1000 s.
            m_StartTime.Key = "Start Frequency";
            m_StartTime.FormatString = "{0:A5}s";
            m_StartTime.DisplayName = "Start Time";
            m_StartTime.FormattedValue = "0.0 s";
            m_StartTime.MaxValue = 1000;
            m_StartTime.MinValue = -1; 
            m_StartTime.DefaultValue = 0;
            m_StartTime.Value = m_StartTime.DefaultValue;
            m_StartTime.SaveRecallType = Keysight.SA.Data.DataSaveRecall.Never;

            m_StopTime = new TimeParameter();
            m_StopTime.Key = "Stop Frequency";
            m_StopTime.FormatString = "{0:A5}s";
            m_StopTime.DisplayName = "Stop Time";
            m_StopTime.FormattedValue = "0.0 s";
            m_StopTime.MaxValue = 1000;
            m_StopTime.MinValue = -1;
            m_StopTime.DefaultValue = 0;
            m_StopTime.Value = m_StopTime.DefaultValue;
            m_StopTime.SaveRecallType = Keysight.SA.Data.DataSaveRecall.Never; ;

            m_DeltaTime = new TimeParameter();
            m_DeltaTime.Key = "PVT_DeltaTime";
            m_DeltaTime.FormatString = "{0:A5}s";
            m_DeltaTime.FormattedValue = "1.0000";
            // Only a lower bound of 0 is set here, and the default and value are both 0.
            m_DeltaTime.MinValue = 0;
            m_DeltaTime.DefaultValue = 0.0;
            m_DeltaTime.Value = 0.0;
            m_DeltaTime.SaveRecallType = Keysight.SA.Data.DataSaveRecall.Never;

		    // This runs after every parameter is built, because SetupScpiCommand reads
		    // m_CenterFrequency, m_CFStep and m_CFStepAutoMan.
		    SetupScpiCommand(theMeas.ScpiName);
		}

        /// <summary>
        /// Binds the center frequency, its step and its step auto state to SCPI paths. In SCPI
        /// syntax, the bracketed [:SENSe] and [:INCRement] nodes are optional when the command is
        /// sent.
        /// </summary>
        protected void SetupScpiCommand(string measNode)
        {
            SetScpiCommand(m_CenterFrequency, "[:SENSe]:FREQuency:CENTer", true, true);
            SetScpiCommand(m_CFStep, "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]", true, true);
            SetScpiCommand(m_CFStepAutoMan, "[:SENSe]:FREQuency:CENTer:STEP:AUTO", true, true);
        }
    }
}
