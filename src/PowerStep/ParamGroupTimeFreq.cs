/*
 * Builds the PowerStep time and frequency parameters as one data group named TimeFreqGroup. The
 * constructor gives each parameter its key, format, limits and starting value. It takes the center
 * frequency limits and default from a platform hashtable passed in through the data dictionary.
 * NameStringTimeFreq supplies the keys for the time and sample parameters, so other code can find
 * them by the same strings. After construction, ConnectScpi binds center frequency, its step and
 * the step auto flag to remote commands. ConnectRecall marks those same three parameters as saved
 * and recalled with the measurement, and the time parameters get neither binding here.
 */
using System.Collections;

using BriroDor.Infrastructure;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;

using Keysight.Ccl.Api.UI;

using BriroDor.SmiTools;

using BriroDor.InstInterfaces;

using BriroDor.Measurements.PowerStep;

namespace BriroDor.Measurements.PowerStep
{
	/// <summary>
	/// Shared key strings, one per time or sample parameter, assigned to each parameter's Key in
	/// the constructor below.
	/// </summary>
	public class NameStringTimeFreq
	{
		public static readonly string SampleInterval = "SampleInterval";
		public static readonly string SampleRate = "SampleRate";
		public static readonly string CaptureTime = "CaptureTime";
		public static readonly string StartTime = "StartTime";
		public static readonly string StopTime = "StopTime";
		public static readonly string DeltaTime = "DeltaTime";
	}

    public class ParamGroupTimeFreq : DataGroup
    {
        #region Private data members

        private IFrequencyParameter m_centerFrequency;
        private IFrequencyParameter m_centerFrequencyStep;
        private IBooleanParameter m_centerFrequencyStepState;
        private ITimeParameter m_captureTime;
        private ITimeParameter m_startTime;
        private ITimeParameter m_stopTime;
        private ITimeParameter m_deltaTime;
        private ITimeParameter m_sampleInterval;
        private IDoubleParameter m_sampleRate;
        private ImmediateAction m_measPreset;

        /// <summary>
        /// Platform limits table read once in the constructor. Only the FreqMax, FreqMin and
        /// CFDefault entries are used.
        /// </summary>
        private Hashtable m_platformDb;
            
        #endregion // Private data member
        
        #region Public data members

        /// <summary>
        /// Only these five parameters and the preset action have accessors. The step, step state,
        /// sample rate and delta time parameters are reachable only inside this class.
        /// </summary>
        public IFrequencyParameter CenterFrequency
        {
            get
            {
                return m_centerFrequency;
            }
            set
            {
                m_centerFrequency = value;
            }
        }

        public ITimeParameter SampleInterval
        {
            get
            {
                return m_sampleInterval;
            }
            set
            {
                m_sampleInterval = value;
            }
        }

        public ITimeParameter CaptureTime
        {
            get
            {
                return m_captureTime;
            }
            set
            {
                m_captureTime = value;
            }
        }

        public ITimeParameter StartTime
        {
            get
            {
                return m_startTime;
            }
            set
            {
                m_startTime = value;
            }
        }

        public ITimeParameter StopTime
        {
            get
            {
                return m_stopTime;
            }
            set
            {
                m_stopTime = value;
            }
        }

        public ImmediateAction RestoreMeasDefaults
        {
            get
            {
                return m_measPreset;
            }
            set
            {
                m_measPreset = value;
            }
        }

        #endregion // Public date members

        #region constructor

		public ParamGroupTimeFreq(IDataDictionary data)
            : base("TimeFreqGroup")
		{
            // The entries read below must be boxed doubles. A missing key yields null, and
            // unboxing null or another numeric type to double throws during construction.
            m_platformDb = data.SafeGet<Hashtable>("PlatformDatabase");

            m_centerFrequency = new FrequencyParameter();
            m_centerFrequency.Accuracy = AccuracyFactory.Complex(11, 0);
            m_centerFrequency.Key = "Center Frequency";
            m_centerFrequency.FormatString = "{0:A11}Hz";
            m_centerFrequency.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CenterFreq;
            m_centerFrequency.FormattedValue = "10.000000000 GHz";
            // The limits keep a 5 Hz margin inside the platform range. For example, FreqMin 9000
            // and FreqMax 26.5e9 give a range of 9005 to 26499999995 Hz.
            m_centerFrequency.MaxValue = (double)m_platformDb["FreqMax"] - 5d;
            m_centerFrequency.MinValue = (double)m_platformDb["FreqMin"] + 5d;
            m_centerFrequency.DefaultValue = (double)m_platformDb["CFDefault"];
            // Starting Value equals the platform default, so a fresh group and a reset agree.
            m_centerFrequency.Value = m_centerFrequency.DefaultValue;

            m_centerFrequencyStep = new FrequencyParameter();
            m_centerFrequencyStep.Accuracy = AccuracyFactory.Complex(11, 0);
            m_centerFrequencyStep.Key = "Center Frequency Step";
            m_centerFrequencyStep.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CFStep;
            m_centerFrequencyStep.FormatString = "{0:A11}Hz";
            m_centerFrequencyStep.MaxValue = 2.6999999995e+10;
            m_centerFrequencyStep.MinValue = 100d;
            m_centerFrequencyStep.DefaultValue = 5e+06;
            m_centerFrequencyStep.Value = m_centerFrequencyStep.DefaultValue;

            // Starts on, and ConnectScpi exposes it through the STEP:AUTO command and query.
            m_centerFrequencyStepState = new BooleanParameter();
            m_centerFrequencyStepState.Key = "Center Frequency Step State";
            m_centerFrequencyStepState.FormattedValue = "On";
            m_centerFrequencyStepState.DefaultValue = true;
            m_centerFrequencyStepState.Value = m_centerFrequencyStepState.DefaultValue;

            m_sampleInterval = new TimeParameter();
            m_sampleInterval.Key = NameStringTimeFreq.SampleInterval;
            m_sampleInterval.FormatString = "{0:A5}s";
            m_sampleInterval.DisplayName = "@";
            m_sampleInterval.FormattedValue = "0.0 s";
            m_sampleInterval.MaxValue = 1e+10;
            m_sampleInterval.MinValue = 0d;
            m_sampleInterval.DefaultValue = 0d;
            m_sampleInterval.Value = m_sampleInterval.DefaultValue;

            // A bare double with no format string or display name, capped at 25 MHz and starting
            // at zero.
            m_sampleRate = new DoubleParameter();
            m_sampleRate.Key = NameStringTimeFreq.SampleRate;
            m_sampleRate.MaxValue = 2.5e+07;
            m_sampleRate.MinValue = 0d;
            m_sampleRate.DefaultValue = 0d;
            m_sampleRate.Value = m_sampleRate.DefaultValue;

            // Capture time is limited to 10 to 80 ms and starts at 40 ms.
            m_captureTime = new TimeParameter();
            m_captureTime.Key = NameStringTimeFreq.CaptureTime;
            m_captureTime.FormatString = "{0:A5}s";
            m_captureTime.FormattedValue = "0.0 s";
            m_captureTime.MaxValue = 0.08;
            m_captureTime.MinValue = 0.01;
            m_captureTime.DefaultValue = 0.04;
            m_captureTime.Value = m_captureTime.DefaultValue;

            m_startTime = new TimeParameter();
            m_startTime.Key = NameStringTimeFreq.StartTime;
            m_startTime.FormatString = "{0:A5}s";
            m_startTime.DisplayName = "Start Time";
            m_startTime.FormattedValue = "0.0 s";
            m_startTime.MaxValue = 1000d;
            // Both start and stop times accept -1 s to 1000 s.
            m_startTime.MinValue = -1d;
            m_startTime.DefaultValue = 0d;
            m_startTime.Value = m_startTime.DefaultValue;

            m_stopTime = new TimeParameter();
            m_stopTime.Key = NameStringTimeFreq.StopTime;
            m_stopTime.FormatString = "{0:A5}s";
            m_stopTime.DisplayName = "Stop Time";
            m_stopTime.FormattedValue = "0.0 s";
            m_stopTime.MaxValue = 1000d;
            m_stopTime.MinValue = -1d;
            m_stopTime.DefaultValue = 0d;
            // Stop time starts at the capture time's current value of 0.04 s, while its
            // DefaultValue stays 0. The capture time must be created before this line.
            m_stopTime.Value = m_captureTime.Value;

            m_deltaTime = new TimeParameter();
            m_deltaTime.Key = NameStringTimeFreq.DeltaTime;
            m_deltaTime.FormatString = "{0:A5}s";
            m_deltaTime.FormattedValue = "1.0000";
            // Only a lower bound of zero is set for delta time.
            m_deltaTime.MinValue = 0d;
            m_deltaTime.DefaultValue = 0d;
            m_deltaTime.Value = m_deltaTime.DefaultValue;

            // No handler is attached here. Callers reach the action through RestoreMeasDefaults.
            m_measPreset = new ImmediateAction();
        }
		#endregion

		#region SCPI

		/// <summary>
		/// Each parameter gets a command and a query on the same path. Bracketed nodes such as
		/// [:SENSe] and [:INCRement] are optional in SCPI, so the short and long forms both match.
		/// </summary>
		public override void ConnectScpi(ScpiExtender scpi)
		{
            // Center Frequency
            scpi.SetScpiCommand(m_centerFrequency, "[:SENSe]:FREQuency:CENTer");
            scpi.SetScpiQuery(m_centerFrequency, "[:SENSe]:FREQuency:CENTer");
            
            // Center Frequency Step
            scpi.SetScpiCommand(m_centerFrequencyStep, "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]");
            scpi.SetScpiQuery(m_centerFrequencyStep, "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]");
            scpi.SetScpiCommand(m_centerFrequencyStepState, "[:SENSe]:FREQuency:CENTer:STEP:AUTO");
            scpi.SetScpiQuery(m_centerFrequencyStepState, "[:SENSe]:FREQuency:CENTer:STEP:AUTO");
		}
		#endregion

		#region Recall

        /// <summary>
        /// Marks only the three remotely bound parameters as MeasOnly. The time and sample
        /// parameters keep whatever recall type their class gives by default.
        /// </summary>
        public override void ConnectRecall()
        {
            m_centerFrequency.SaveRecallType = SaveableType.MeasOnly;
            m_centerFrequencyStep.SaveRecallType = SaveableType.MeasOnly;
            m_centerFrequencyStepState.SaveRecallType = SaveableType.MeasOnly;
        }

		#endregion
	}
}
