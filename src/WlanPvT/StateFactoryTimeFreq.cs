/*
 * Builds the measurement's frequency and time settings as parameter objects: center frequency and
 * its step, burst width and measured burst edges, sample interval and rate, and start, stop and
 * delta time. The constructor reads frequency limits and the default center frequency from the
 * platform database, gives each parameter its bounds, format and default, then binds a subset to
 * SCPI commands through SetupScpiCommand. Several parameters take their limits or defaults from
 * ones built earlier, so construction order matters. User settings are saved to state files, while
 * measured and derived values use SaveRecallType.None.
 */
using System;
using System.Collections;
using System.ComponentModel;

using Keysight.Ccl.Api.UI;

using Keysight.SA.Data;
using Keysight.SA.Hooks;

using Keysight.SA.InstConfInterfaces;
using BriroDor.InstInterfaces;

using BriroDor.Application;
using BriroDor.Graph.DrawEngine;


namespace BriroDor.Measurements.WlanPvT
{
    [DesignerCategory("")]
    public class StateFactoryTimeFreq : StateFactoryBase
    {
        //Data Members
        IFrequencyParameter m_CenterFrequency;

        IFrequencyParameter m_CFStep;
        IBooleanParameter m_CFStepAutoMan;

        //Time Control Parameters

        ITimeParameter m_BurstWidthUI;

        ITimeParameter m_MeasuredBurstStartTime;
        ITimeParameter m_MeasuredBurstStopTime;

        IBooleanParameter m_BurstWidthAuto;

        ITimeParameter m_StartTime;
        ITimeParameter m_StopTime;
        ITimeParameter m_DeltaTime;

        ITimeParameter m_SampleInterval;
        IDoubleParameter m_SampleRate;
        ITimeParameter m_ActualSampleInterval;

        ImmediateAction m_RestoreMeasDefaults;

        // platform database
        private Hashtable m_Platform;

        /// <summary>
        /// Requires a "PlatformDatabase" Hashtable in the data dictionary holding "FreqMin",
        /// "FreqMax" and "CFDefault" as boxed doubles; a missing key unboxes null and throws
        /// NullReferenceException, and any other boxed type throws InvalidCastException.
        /// </summary>
        public StateFactoryTimeFreq(IDataDictionary data, WlanPvTMeasurement theMeas)
            : base("StateFactoryTimeFreq")
        {
            //setup Platform database
            m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");

            double freqMin = (double)m_Platform["FreqMin"];
            double freqMax = (double)m_Platform["FreqMax"];
            
            // Step limits sit 5.0 inside each platform frequency limit, the same margin the center
            // frequency gets below.
            m_CFStep = new FrequencyParameter();
            m_CFStep.MaxValue = freqMax - 5.0;
            m_CFStep.MinValue = freqMin + 5.0;
            m_CFStep.Key = "Center Frequency Step";
            m_CFStep.FormatString = "{0:A11}Hz";
            m_CFStep.DisplayName = "Step Freq";
            m_CFStep.FormattedValue = "1.0000 GHz";
            m_CFStep.StepProvider = new ThreePPDStepProvider();
            m_CFStep.DefaultValue = 1.6e6;
            m_CFStep.Value = m_CFStep.DefaultValue;
            m_CFStep.SaveRecallType = SaveRecallType.StateFile;
            m_CFStep.Accuracy = AccuracyFactory.Complex(11, 0);

            m_CFStepAutoMan = new BooleanParameter();
            m_CFStepAutoMan.Key = "Center Frequency Step State";
            m_CFStepAutoMan.DisplayName = "CF Step Auto";
            m_CFStepAutoMan.DefaultValue = true;
            m_CFStepAutoMan.Value = m_CFStepAutoMan.DefaultValue;
            m_CFStepAutoMan.SaveRecallType = SaveRecallType.StateFile;

            // An existing "Center Frequency" entry in the data dictionary is reused, so this
            // factory and any other holder of that entry share one object; a new parameter with
            // that key is created only when the entry is absent.
            m_CenterFrequency = data.SafeGetIfExists<IFrequencyParameter>("Center Frequency");
            if (m_CenterFrequency == null)
            {
                m_CenterFrequency = new FrequencyParameter();
                m_CenterFrequency.Key = "Center Frequency";
            }

            // Limits, format, default and current value are overwritten even for a reused
            // parameter, so building this factory resets the shared center frequency to CFDefault.
            m_CenterFrequency.MaxValue = freqMax-5.0;
            m_CenterFrequency.MinValue = freqMin+5.0;
            m_CenterFrequency.FormatString = "{0:A11}Hz";
            m_CenterFrequency.DisplayName = Application.ResourceCatalog.SoftpanelResources.CenterFreq;
            m_CenterFrequency.FormattedValue = "10.000000000 GHz";
            m_CenterFrequency.Accuracy = AccuracyFactory.Complex(11, 0);
            // The step provider captures m_CFStep.DefaultValue (1.6e6) once, so m_CFStep must be
            // built first, and later changes to the step value do not alter this provider.
            m_CenterFrequency.StepProvider = new ConstantStepProvider(m_CFStep.DefaultValue);
            m_CenterFrequency.DefaultValue = (double)m_Platform["CFDefault"];
            m_CenterFrequency.Value = m_CenterFrequency.DefaultValue;
            m_CenterFrequency.SaveRecallType = SaveRecallType.StateFile;

            // Must be built before the measured burst edges, whose limits and stop default derive
            // from its MaxValue and DefaultValue.
            m_BurstWidthUI = new TimeParameter();
            m_BurstWidthUI.Key = NameStringTimeFreq.BurstWidthUI;
            m_BurstWidthUI.FormatString = "{0:A5}s";
            m_BurstWidthUI.DisplayName = "@";
            m_BurstWidthUI.FormattedValue = "0.0 s";
            m_BurstWidthUI.MaxValue = 50.0;
            m_BurstWidthUI.MinValue = 0.1e-6;
            m_BurstWidthUI.DefaultValue = 0.0002556;
            m_BurstWidthUI.Value = m_BurstWidthUI.DefaultValue;
            m_BurstWidthUI.SaveRecallType = SaveRecallType.StateFile;

            m_MeasuredBurstStartTime = new TimeParameter();
            m_MeasuredBurstStartTime.Key = NameStringTimeFreq.MeasuredBurstStartTime;
            m_MeasuredBurstStartTime.FormatString = "{0:A5}s";
            m_MeasuredBurstStartTime.DisplayName = "@";
            m_MeasuredBurstStartTime.FormattedValue = "0.0 s";
            // Edge limits are twice the widest burst width in both directions: 50.0 × 2 gives a
            // range of -100.0 to 100.0.
            m_MeasuredBurstStartTime.MaxValue = m_BurstWidthUI.MaxValue * 2.0;
            m_MeasuredBurstStartTime.MinValue = -m_MeasuredBurstStartTime.MaxValue;
            m_MeasuredBurstStartTime.DefaultValue = 0;
            m_MeasuredBurstStartTime.Value = m_MeasuredBurstStartTime.DefaultValue;
            m_MeasuredBurstStartTime.SaveRecallType = SaveRecallType.None;

            m_MeasuredBurstStopTime = new TimeParameter();
            m_MeasuredBurstStopTime.Key = NameStringTimeFreq.MeasuredBurstStopTime;
            m_MeasuredBurstStopTime.FormatString = "{0:A5}s";
            m_MeasuredBurstStopTime.DisplayName = "@";
            m_MeasuredBurstStopTime.FormattedValue = "0.0 s";
            m_MeasuredBurstStopTime.MaxValue = m_BurstWidthUI.MaxValue * 2.0;
            m_MeasuredBurstStopTime.MinValue = -m_MeasuredBurstStartTime.MaxValue;
            // Default stop = default start 0 + default width 0.0002556 = 0.0002556, so the default
            // edges span exactly one default burst width.
            m_MeasuredBurstStopTime.DefaultValue = m_MeasuredBurstStartTime.DefaultValue + m_BurstWidthUI.DefaultValue;
            m_MeasuredBurstStopTime.Value = m_MeasuredBurstStopTime.DefaultValue;
            m_MeasuredBurstStopTime.SaveRecallType = SaveRecallType.None;

            m_BurstWidthAuto = new BooleanParameter();
            m_BurstWidthAuto.Key = NameStringTimeFreq.BurstWidthAuto;
            m_BurstWidthAuto.FormattedValue = "On";
            m_BurstWidthAuto.DefaultValue = true;
            m_BurstWidthAuto.Value = m_BurstWidthAuto.DefaultValue;
            m_BurstWidthAuto.SaveRecallType = SaveRecallType.StateFile;

            m_SampleInterval = new TimeParameter();
            m_SampleInterval.Key = NameStringTimeFreq.SampleInterval;
            m_SampleInterval.FormatString = "{0:A5}s";
            m_SampleInterval.DisplayName = "@";
            m_SampleInterval.FormattedValue = "0.0 s";
            // 10.0 × 1e9 gives an upper limit of 1e10 for both sample interval parameters; both
            // start at 0, their lower limit.
            m_SampleInterval.MaxValue = 10.0 * 1000000000.0;
            m_SampleInterval.MinValue = 0;
            m_SampleInterval.DefaultValue = 0;
            m_SampleInterval.Value = 0;
            m_SampleInterval.SaveRecallType = SaveRecallType.None;

            m_ActualSampleInterval = new TimeParameter();
            m_ActualSampleInterval.Key = NameStringTimeFreq.ActualSampleInterval;
            m_ActualSampleInterval.FormatString = "{0:A5}s";
            m_ActualSampleInterval.DisplayName = "@";
            m_ActualSampleInterval.FormattedValue = "0.0 s";
            m_ActualSampleInterval.MaxValue = 10.0 * 1000000000.0;
            m_ActualSampleInterval.MinValue = 0;
            m_ActualSampleInterval.DefaultValue = 0;
            m_ActualSampleInterval.Value = 0;
            m_ActualSampleInterval.SaveRecallType = SaveRecallType.None;

            m_SampleRate = new DoubleParameter();
            m_SampleRate.Key = NameStringTimeFreq.SampleRate;
            // Sample rate is bounded to 0..25e6 and starts at 0, like the sample intervals.
            m_SampleRate.MaxValue = 25e6;
            m_SampleRate.MinValue = 0;
            m_SampleRate.DefaultValue = 0;
            m_SampleRate.Value = 0;
            m_SampleRate.SaveRecallType = SaveRecallType.None;

            m_StartTime = new TimeParameter();
            m_StartTime.Key = "Start Frequency";
            m_StartTime.FormatString = "{0:A5}s";
            m_StartTime.DisplayName = "Start Time";
            m_StartTime.FormattedValue = "0.0 s";
            // Start and stop time share the range -1.0 to 1000.0 and both default to 0.0.
            m_StartTime.MaxValue = 1000.0;
            m_StartTime.MinValue = -1.0;
            m_StartTime.DefaultValue = 0.0;
            m_StartTime.Value = m_StartTime.DefaultValue;
            m_StartTime.SaveRecallType = SaveRecallType.None;

            m_StopTime = new TimeParameter();
            m_StopTime.Key = "Stop Frequency";
            m_StopTime.FormatString = "{0:A5}s";
            m_StopTime.DisplayName = "Stop Time";
            m_StopTime.FormattedValue = "0.0 s";
            m_StopTime.MaxValue = 1000.0;
            m_StopTime.MinValue = -1.0;
            m_StopTime.DefaultValue = 0.0;
            m_StopTime.Value = m_StopTime.DefaultValue;
            m_StopTime.SaveRecallType = SaveRecallType.None;

            m_DeltaTime = new TimeParameter();
            m_DeltaTime.Key = NameStringTimeFreq.DeltaTime;
            m_DeltaTime.FormatString = "{0:A5}s";
            m_DeltaTime.FormattedValue = "1.0000";
            // Delta time is bounded below at 0, so it cannot be set negative.
            m_DeltaTime.MinValue = 0;
            m_DeltaTime.DefaultValue = 0.0;
            m_DeltaTime.Value = 0.0;
            m_DeltaTime.SaveRecallType = SaveRecallType.None;

            m_RestoreMeasDefaults = new ImmediateAction();

            // Called last, after every parameter it binds has been created, so none of the bound
            // fields is null.
            SetupScpiCommand(theMeas.ScpiName);
        }

        /// <summary>
        /// Binds four parameters to SCPI commands: the three center frequency commands use fixed
        /// SENSe paths, while burst width auto sits under the measurement's own node. Square
        /// brackets mark optional SCPI nodes, so FREQuency:CENTer also answers without the SENSe
        /// prefix.
        /// </summary>
        protected void SetupScpiCommand(string measNode)
        {
            // For a node name such as XYZ the burst command becomes "[:SENSe]:XYZ:BURSt:AUTO".
            String prefix = "[:SENSe]:" + measNode;

            SetScpiCommand(m_CenterFrequency, "[:SENSe]:FREQuency:CENTer", true, true);
            SetScpiCommand(m_CFStep, "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]", true, true);
            SetScpiCommand(m_CFStepAutoMan, "[:SENSe]:FREQuency:CENTer:STEP:AUTO", true, true);
            SetScpiCommand(m_BurstWidthAuto, prefix + ":BURSt:AUTO", true, true);
        }
    }
}
