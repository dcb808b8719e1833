namespace BriroDor.Measurements.PvT
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using Keysight.Ccl.Api.UI;
    using ResourceCatalog = BriroDor.Application.ResourceCatalog;
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Contains global (explicit) states.
    /// Create a global state for a parameter (setting) if it has to be referenced globally.
    /// This includes states that are recalled and saved.
    /// </summary>
    [DesignerCategory("")]
    public class StateFactoryTimeFreq : StateFactoryBase
    {
        #region Private members

        /// <summary>
        /// CenterFrequency
        /// </summary>
        private IFrequencyParameter m_CenterFrequency;
        
        /// <summary>
        /// Sweep CF step size.
        /// </summary>
        private IFrequencyParameter m_CFStep; // center frequency step (hertz) - powers of ten (3 PPD) stepping

        /// <summary>
        /// Sweep CF step size auto/man.
        /// </summary>
        private IBooleanParameter m_CFStepAutoMan; // center frequency step state (true = auto, false = man)
        
        private ITimeParameter m_BurstWidthUI; // burst width used by measurement; user can adjust
        private ITimeParameter m_MeasuredBurstStartTime; //Start of the burst measured by measurement, UI can adjust this
        private ITimeParameter m_MeasuredBurstStopTime; //Stop of the burst measured by measurement, UI can adjust this
        private IBooleanParameter m_BurstWidthAuto; // burst width auto (default) or man (manual)

        /// <summary>
        /// Time range of the capture to plot
        /// </summary>
        private ITimeParameter m_StartTime, m_StopTime, m_DeltaTime;
        
        private ITimeParameter m_SampleInterval;
        private IDoubleParameter m_SampleRate;
        /// <summary>
        /// A subset of the platform properties saved in a dictionary. 
        /// </summary>
        private Hashtable m_Platform;
        private MeasMode m_MeasMode;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">The data dictionary</param>
        /// <param name="theMeas">The Measurement Object</param>
        public StateFactoryTimeFreq(
            IDataDictionary data, 
            PvTMeasurement theMeas) : base("StateFactoryTimeFreq")
        {
            // The constructor reads FreqMin, FreqMax and CFDefault from this table and casts each
            // to double, so each must exist and be boxed as a double or the cast throws.
            m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");
            m_MeasMode = theMeas.m_MeasMode;

            // Precalculate some values based on the platform
            double freqMin = (double) m_Platform["FreqMin"];
            double freqMax = (double) m_Platform["FreqMax"];
            #region CF Step Setup

            // Sweep CF step size.
            m_CFStep = new FrequencyParameter();
            // The 5 Hz margin on each side is shared with the center frequency limits below, so
            // both settings cover the same span.
            m_CFStep.MaxValue = freqMax - 5.0;
            m_CFStep.MinValue = freqMin + 5.0;
            m_CFStep.Key = "Center Frequency Step";
            m_CFStep.FormatString = "{0:A5}Hz";
            m_CFStep.DisplayName = "Step Freq";
            // This formatted value is only a display template; the value itself defaults to 3 MHz
            // below.
            m_CFStep.FormattedValue = "1.0000 GHz";
            // Note stepping is only used in the softkey menu style
            m_CFStep.StepProvider = new ThreePPDStepProvider();
            m_CFStep.DefaultValue = 3.0e6;
            m_CFStep.Value = m_CFStep.DefaultValue;
            m_CFStep.SaveRecallType = SaveRecallType.OneBigFileWithDefault;

            // Sweep CF step size auto/man.
            m_CFStepAutoMan = new BooleanParameter();
            m_CFStepAutoMan.Key = "Center Frequency Step State";
            m_CFStepAutoMan.DisplayName = "CF Step Auto";
            m_CFStepAutoMan.DefaultValue = true;
            // The value is set from the default, so a new instance starts in auto step mode.
            m_CFStepAutoMan.Value = m_CFStepAutoMan.DefaultValue;                        
            m_CFStepAutoMan.SaveRecallType = SaveRecallType.OneBigFileWithDefault;    

            #endregion
            #region Center Frequency Setup

            // An existing "Center Frequency" entry is reused, so its limits, format, step and
            // value are overwritten below, and this measurement shares that one object with every
            // other holder of it.
            m_CenterFrequency = data.SafeGetIfExists<IFrequencyParameter>("Center Frequency");
            if (m_CenterFrequency == null)
            {
                m_CenterFrequency = new FrequencyParameter();
                m_CenterFrequency.Key = "Center Frequency";
            }
            // Example: with FreqMin 0 and FreqMax 26.5e9, the allowed range is 5 Hz to 26.5e9
            // minus 5 Hz.
            m_CenterFrequency.MinValue = freqMin + 5.0;
            m_CenterFrequency.MaxValue = freqMax - 5.0;
            m_CenterFrequency.FormatString = "{0:A11}Hz";
            m_CenterFrequency.DisplayName = ResourceCatalog.SoftpanelResources.CenterFreq;
            m_CenterFrequency.FormattedValue = "10.000000000 GHz"; // do not localize
            m_CenterFrequency.Accuracy = AccuracyFactory.Complex(11);
            // The step is fixed at the step parameter's default of 3 MHz and does not follow later
            // changes to the step value.
            m_CenterFrequency.StepProvider = new ConstantStepProvider(m_CFStep.DefaultValue);
            // This resets the value to the platform default even when the object was reused from
            // the data dictionary.
            m_CenterFrequency.DefaultValue = (double) m_Platform["CFDefault"];
            m_CenterFrequency.Value = m_CenterFrequency.DefaultValue;
            m_CenterFrequency.SaveRecallType = SaveRecallType.OneBigFileWithDefault;
            #endregion
            #region Time/Frequency Setup
            // Burst Width.
            m_BurstWidthUI = new TimeParameter();
             m_BurstWidthUI.Key = NameStringTimeFreq.BurstWidthUI;
            m_BurstWidthUI.FormatString = "{0:A5}s";
            m_BurstWidthUI.DisplayName = "@";
            m_BurstWidthUI.FormattedValue = "0.0 s";

            // The start and stop limits below are derived from this maximum, so it must be set
            // before them.
            m_BurstWidthUI.MaxValue = 50;
            m_BurstWidthUI.MinValue = 1.0e-7;         
            m_BurstWidthUI.DefaultValue = 255.6e-6;
            m_BurstWidthUI.Value = m_BurstWidthUI.DefaultValue;
            m_BurstWidthUI.SaveRecallType = SaveRecallType.OneBigFileWithDefault;

            //Start of the burst
            m_MeasuredBurstStartTime = new TimeParameter();
            m_MeasuredBurstStartTime.Key = NameStringTimeFreq.MeasuredBurstStartTime;
            m_MeasuredBurstStartTime.FormatString = "{0:A5}s";
            m_MeasuredBurstStartTime.DisplayName = "@";
            m_MeasuredBurstStartTime.FormattedValue = "0.0 s";

            // The edge times may fall before or after the capture reference, so they range
            // symmetrically from -100 s to 100 s when the width maximum is 50 s.
            m_MeasuredBurstStartTime.MaxValue = m_BurstWidthUI.MaxValue * 2.0;
            m_MeasuredBurstStartTime.MinValue = -m_MeasuredBurstStartTime.MaxValue;
            m_MeasuredBurstStartTime.DefaultValue = 0.0;
            m_MeasuredBurstStartTime.Value = m_MeasuredBurstStartTime.DefaultValue;
            // Light-weight save and recall is used for the measured edges and the time range,
            // whereas the user burst width and auto state are saved with the full state file.
            m_MeasuredBurstStartTime.SaveRecallType = SaveRecallType.LightWeightDefault;

            //End of the burst
            m_MeasuredBurstStopTime = new TimeParameter();
            m_MeasuredBurstStopTime.Key = NameStringTimeFreq.MeasuredBurstStopTime;
            m_MeasuredBurstStopTime.FormatString = "{0:A5}s";
            m_MeasuredBurstStopTime.DisplayName = "@";
            m_MeasuredBurstStopTime.FormattedValue = "0.0 s";

            m_MeasuredBurstStopTime.MaxValue = m_BurstWidthUI.MaxValue * 2.0;
            // The lower limit comes from the start time's maximum, which equals the stop time's
            // own maximum, so it is also -100 s.
            m_MeasuredBurstStopTime.MinValue = - m_MeasuredBurstStartTime.MaxValue;
            // The default stop time is the default start plus the default width: 0 + 255.6e-6
            // gives 255.6 microseconds.
            m_MeasuredBurstStopTime.DefaultValue = m_MeasuredBurstStartTime.DefaultValue + m_BurstWidthUI.DefaultValue;
            m_MeasuredBurstStopTime.Value = m_MeasuredBurstStopTime.DefaultValue;
            m_MeasuredBurstStopTime.SaveRecallType = SaveRecallType.LightWeightDefault;

            // Burst Width Auto/Man setting.
            m_BurstWidthAuto = new BooleanParameter();
            m_BurstWidthAuto.Key = NameStringTimeFreq.BurstWidthAuto; 
            m_BurstWidthAuto.FormattedValue = "On";
            m_BurstWidthAuto.DefaultValue = true;
            m_BurstWidthAuto.Value = m_BurstWidthAuto.DefaultValue;
            m_BurstWidthAuto.SaveRecallType = SaveRecallType.OneBigFileWithDefault;

            // Sample interval and rate.
            m_SampleInterval = new TimeParameter();
            m_SampleInterval.Key = NameStringTimeFreq.SampleInterval;
            m_SampleInterval.FormatString = "{0:A5}s";
            m_SampleInterval.DisplayName = "@";
            m_SampleInterval.FormattedValue = "0.0 s";
            // Zero is both the minimum and the default, so a zero interval has to be handled by
            // whoever reads it.
            m_SampleInterval.MaxValue = 1.0e10;

            m_SampleInterval.MinValue = 0;
            m_SampleInterval.DefaultValue = 0;
            m_SampleInterval.Value = 0;
            m_SampleInterval.SaveRecallType = SaveRecallType.LightWeightDefault;

            m_SampleRate = new DoubleParameter();
            m_SampleRate.Key = NameStringTimeFreq.SampleRate;
            // This is an upper limit of 25e6 samples per second.
            m_SampleRate.MaxValue = 1.0e+07 * 2.5;

            m_SampleRate.MinValue = 0;
            m_SampleRate.DefaultValue = 0;
            m_SampleRate.Value = 0;
            m_SampleRate.SaveRecallType = SaveRecallType.LightWeightDefault;

            // Time Range parameters
            m_StartTime = new TimeParameter();
            m_StartTime.Key = NameStringTimeFreq.StartTime;
            m_StartTime.FormatString = "{0:A5}s";
            m_StartTime.DisplayName = "Start Time";
            m_StartTime.FormattedValue = "0.0 s";
            m_StartTime.MaxValue = 1000.0;
            // Start and stop share the range -1 s to 1000 s, and nothing here makes the stop time
            // later than the start time.
            m_StartTime.MinValue = -1.0;
            m_StartTime.DefaultValue = 0;
            m_StartTime.Value = m_StartTime.DefaultValue;
            m_StartTime.SaveRecallType = SaveRecallType.LightWeightDefault;

            m_StopTime = new TimeParameter();
            m_StopTime.Key = NameStringTimeFreq.StopTime;
            m_StopTime.FormatString = "{0:A5}s";
            m_StopTime.DisplayName = "Stop Time";
            m_StopTime.FormattedValue = "0.0 s";
            m_StopTime.MaxValue = 1000.0;
            m_StopTime.MinValue = -1.0;
            m_StopTime.DefaultValue = 0;
            m_StopTime.Value = m_StopTime.DefaultValue;
            m_StopTime.SaveRecallType = SaveRecallType.LightWeightDefault;
            
            m_DeltaTime = new TimeParameter();
            m_DeltaTime.Key = NameStringTimeFreq.DeltaTime;
            m_DeltaTime.FormatString = "{0:A5}s";
            // The delta time has no maximum set here, only a lower limit of zero.
            m_DeltaTime.FormattedValue = "1.0000"; // do not localize
            m_DeltaTime.MinValue = 0;
            m_DeltaTime.DefaultValue = 0;
            m_DeltaTime.Value = 0;
            m_DeltaTime.SaveRecallType = SaveRecallType.LightWeightDefault;
            #endregion
            // This must run last, after every parameter it registers has been created.
            SetupScpiCommand(theMeas.ScpiName);
        } // Constructor
    
        
        /// <summary>
        /// Passes all of the parameter objects to the state base object.
        /// </summary>
        protected void SetupScpiCommand(string measNode)
        {
            // The square brackets mark the SENSe node as optional in the command, so a command
            // sent without it reaches the same setting.
            string measSubsystemNodeName = "[:SENSe]:" + measNode;

            // The final two arguments are the same true, true for every command registered here.
            SetScpiCommand(m_CenterFrequency, "[:SENSe]:FREQuency:CENTer", true, true);
            // Sweep CF step size.
            SetScpiCommand(m_CFStep, "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]", true, true);

            // Sweep CF step size auto/man.
            SetScpiCommand(m_CFStepAutoMan, "[:SENSe]:FREQuency:CENTer:STEP:AUTO", true, true);

            //Time/Freqency SCPI Aliases
            switch (m_MeasMode)
            {
                // Burst width and its auto state get commands only in this mode; in every other
                // mode they have no remote commands, while the other time settings have none in
                // any mode.
                case MeasMode.WiMAXOFDMA:
                    SetScpiCommand(m_BurstWidthUI, measSubsystemNodeName + ":BURSt:WIDTh", true, true);
                    SetScpiCommand(m_BurstWidthAuto, measSubsystemNodeName + ":BURSt:AUTO", true, true);
                    break;
                default:
                    break;
            }
        }
    }
}
