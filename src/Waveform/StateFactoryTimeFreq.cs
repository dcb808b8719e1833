/*
 * Builds the time-domain parameters of the waveform measurement: sample interval, sample rate, a
 * sample-rate priority flag, capture time with a "used" copy, and start, stop and delta times. The
 * constructor reads limits from the active IF database in the data dictionary. Sample-rate limits
 * either scale the already registered WAV_InfoBw parameter by the path's over-sample ratio or fall
 * back to fixed values. A shared IQCommon_CaptureTime parameter is reused when one exists. The
 * capture-time maximum is taken from the instrument configuration once per process, and the used
 * capture time and stop time copy the capture time's resulting range. SCPI commands are bound
 * last, once every parameter exists.
 */
using System.Collections;
using System.Globalization;
using System.Linq;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Xsa.InstConfiguration;


namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Holds the keys under which this factory's parameters are stored in the data dictionary, so
    /// other code can look them up.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringTimeFreq
    {
        public const string SampleInterval = "WAV_SampleInterval";
        public const string SampleRate = "WAV_SampleRate";
        public const string PrioritizeSampleRate = "WAV_PrioritizeSampleRate";
        public const string CaptureTime = "WAV_CaptureTime";
        /// <summary>
        /// Key of a separate parameter that starts with the capture time's range, default and
        /// value, but is its own object.
        /// </summary>
        public const string Used_CaptureTime = "WAV_Used_CaptureTime";
        public const string StartTime = "WAV_StartTime";
        public const string StopTime = "WAV_StopTime";
        public const string DeltaTime = "WAV_DeltaTime";
    }

    /// <summary>
    /// Adds the waveform time parameters on top of the shared frequency state, passing the base an
    /// exclude list so it skips some default center-frequency parameters.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryTimeFreq : SharedFreqStateFactory
    {
        // If the rpg step size is decreased to less than what the hardware supports, it is difficult to adjust the value
        // (for example, it takes more than 200 rpg ticks to move one pixel in the display).
        private static int m_RpgRate = 24;

        // Upper limit for the capture time, read once from the instrument configuration.
        private static double? _captureTimeMax;

        private IBooleanParameter m_firstStart;
        private ITimeParameter m_CaptureTime;
        private ITimeParameter m_UsedCaptureTime;
        private ITimeParameter m_StartTime;
        private ITimeParameter m_StopTime;
        private ITimeParameter m_DeltaTime;
        private ITimeParameter m_SampleInterval;
        private IFrequencyParameter m_SampleRate;
        private IBooleanParameter m_PrioritizeSampleRate;

        #region IDataDictionary Construction
        // Build excludeList for base constructor
        private static Hashtable BuildExcludeList(bool useCFStep)
        {
            // The method is static because it runs inside the base constructor call. With
            // useCFStep true the table holds 2 names; with false it also excludes both step
            // entries, giving 4.
            Hashtable excludeList = new Hashtable();

            excludeList.Add("Center Frequency UI", true);
            excludeList.Add("Frequency Offset", true);
            if (!useCFStep)
            {
                excludeList.Add("Center Frequency Step", true);
                excludeList.Add("Center Frequency Step State", true);
            }

            return excludeList;
        }

        public StateFactoryTimeFreq(
           IDataDictionary  data,
           IApplication     parentApp,
           bool             supportBBIQ,
           bool             supportExtMixing,
           bool             useCFStep)
            : base(data, parentApp,
                   BuildExcludeList(useCFStep),   // to exclude default CF classes
                   supportBBIQ,
                   supportExtMixing,              // extMixingSupported
                   true                           // do span check
                  )
        {
            // SafeGet reads the active IF database from the dictionary; its PDB and path tables
            // supply the limits used below.
            ActiveIFDatabase ifdb = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            double Freq_MIN = (double)ifdb.PDB["FreqMin"];
            double Freq_MAX = (double)ifdb.PDB["FreqMax"];
            double BbiqCFDefault = (double)ifdb.PDB["BbiqCFDefault"];

            m_firstStart = new BooleanParameter();
            m_firstStart.Key = "IQWaveFormFirstRun";
            m_firstStart.DefaultValue = false;
            m_firstStart.Value = m_firstStart.DefaultValue;
            m_firstStart.SaveRecallType = MeasRecallRestoreBehavior.UserPreset;

            m_SampleInterval = new TimeParameter();
            m_SampleInterval.Key = NameStringTimeFreq.SampleInterval;
            m_SampleInterval.FormatString = "{0:A5}s";
            m_SampleInterval.DisplayName = "@";
            m_SampleInterval.FormattedValue = "0.0 s";
            m_SampleInterval.MaxValue = 1.0E+10;
            m_SampleInterval.MinValue = 0.0;
            m_SampleInterval.DefaultValue = 0.0;
            m_SampleInterval.Value = 0.0;
            m_SampleInterval.SaveRecallType = MeasRecallRestoreBehavior.UserPreset;

            // The arbitrary-rate branch reads MinValue, DefaultValue and Value from this
            // parameter, so StateFactoryIF must register WAV_InfoBw in the same dictionary before
            // this constructor runs.
            const string failExp = "Sample Rate default value depends on InfoBw default value. Need to instantiate StateFactoryIF BEFORE StateFactoryTimeFreq!";
            IFrequencyParameter ibwDefaultParm = data["WAV_InfoBw"] as IFrequencyParameter;
            AssertUtil.DebugAssert(failExp, ibwDefaultParm != null);

            m_SampleRate = new FrequencyParameter();
            m_SampleRate.Key = NameStringTimeFreq.SampleRate;
            m_SampleRate.FormatString = "{0:A6}Hz";
            m_SampleRate.DisplayName = "Sample Rate";
            // The over-sample ratio is only used in the arbitrary-rate branch.
            double overSampleRatio = (double)ifdb.CurrentPath["OverSampleRatio"];

            // Sample rate tracks information bandwidth times the over-sample ratio. For example,
            // an info bandwidth default of 1 MHz with a ratio of 1.25 gives a default rate of 1.25
            // MHz. The value is scaled from the bandwidth's current value, so it can differ from
            // the default.
            if(IFPathStateHelpers.IsArbitrarySampleRateAvailable)
            {
                AssertUtil.DebugAssert("Default WBDIF OverSampleRate not supported", 
                    (string)ifdb.CurrentPath["Name"] != "WBDIF");

                m_SampleRate.MinValue = ibwDefaultParm.MinValue * overSampleRatio;
                m_SampleRate.MaxValue = InfoBwUtils.GetAbsMaxSampleRate(data);
                m_SampleRate.DefaultValue = ibwDefaultParm.DefaultValue * overSampleRatio;
                m_SampleRate.Value = ibwDefaultParm.Value * overSampleRatio;                   // (Could differ from DefaultValue)
            }

            else
            {
                // Without arbitrary rates, the maximum comes from the widest path, and the range
                // starts at 12.5 Hz with a 125 kHz default.
                m_SampleRate.MaxValue = (double)ifdb.MaxBwPath["MaxSampleRate"];
                m_SampleRate.MinValue = 12.5;   // Minimum sample rate
                m_SampleRate.DefaultValue = 125 * 1000;
                m_SampleRate.Value = m_SampleRate.DefaultValue;
            }
            
            // Key steps use six points per decade, and knob steps use 24 points per decade with
            // m_RpgRate ticks per revolution.
            m_SampleRate.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
            m_SampleRate.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
            m_SampleRate.RpgTicksPerRevolution = m_RpgRate;
            m_SampleRate.SaveRecallType = MeasRecallRestoreBehavior.UserPreset;

            m_PrioritizeSampleRate = new BooleanParameter();
            m_PrioritizeSampleRate.Key = NameStringTimeFreq.PrioritizeSampleRate;
            m_PrioritizeSampleRate.DefaultValue = false;
            m_PrioritizeSampleRate.Value = m_PrioritizeSampleRate.DefaultValue;

            // When the shared parameter exists, only its Key is changed, so it keeps its own
            // format, minimum, step and value. Otherwise a new parameter is built with a 1 µs
            // minimum and a 2 ms default.
            m_CaptureTime = data["IQCommon_CaptureTime"] as ITimeParameter;

            if (m_CaptureTime == null)
            {
                m_CaptureTime = new TimeParameter();
                m_CaptureTime.Key = NameStringTimeFreq.CaptureTime;
                m_CaptureTime.FormatString = "{0:A5}s";
                m_CaptureTime.DisplayName = "Meas Time";
                m_CaptureTime.FormattedValue = "0.0 s";
                m_CaptureTime.MinValue = 1E-6;
                m_CaptureTime.StepProvider = new SixPPDStepProvider();
                m_CaptureTime.DefaultValue = 0.002;
                m_CaptureTime.Value = m_CaptureTime.DefaultValue;
                m_CaptureTime.SaveRecallType = MeasRecallRestoreBehavior.UserPreset;
            }
            else
            {
                m_CaptureTime.Key = NameStringTimeFreq.CaptureTime;
            }

            // Both paths get a 3200 s ceiling, which OverwriteCaptureTimeMax may raise or lower
            // from the configuration.
            m_CaptureTime.MaxValue = 3200;
            OverwriteCaptureTimeMax(m_CaptureTime);

            m_UsedCaptureTime = new TimeParameter();
            m_UsedCaptureTime.Key = NameStringTimeFreq.Used_CaptureTime;
            m_UsedCaptureTime.FormatString = "{0:A5}s";
            m_UsedCaptureTime.DisplayName = "Meas Time";
            m_UsedCaptureTime.FormattedValue = "0.0 s";
            // Copied once after the capture-time maximum is final, so both parameters start with
            // the same range and value.
            m_UsedCaptureTime.MaxValue = m_CaptureTime.MaxValue;
            m_UsedCaptureTime.MinValue = m_CaptureTime.MinValue;
            m_UsedCaptureTime.DefaultValue = m_CaptureTime.DefaultValue;
            m_UsedCaptureTime.Value = m_CaptureTime.Value;
            m_UsedCaptureTime.SaveRecallType = MeasRecallRestoreBehavior.UserPreset;

            m_StartTime = new TimeParameter();
            m_StartTime.Key = NameStringTimeFreq.StartTime;
            m_StartTime.FormatString = "{0:A5}s";
            m_StartTime.DisplayName = "Start Time";
            m_StartTime.FormattedValue = "0.0 s";
            // Start time has a fixed range from -1 s to 1000 s that does not follow the capture
            // time.
            m_StartTime.MaxValue = 1000;
            m_StartTime.MinValue = -1;
            m_StartTime.DefaultValue = 0;
            m_StartTime.Value = 0;
            m_StartTime.SaveRecallType = MeasRecallRestoreBehavior.UserPreset;

            m_StopTime = new TimeParameter();
            m_StopTime.Key = NameStringTimeFreq.StopTime;
            m_StopTime.FormatString = "{0:A5}s";
            m_StopTime.DisplayName = "Stop Time";
            m_StopTime.FormattedValue = "0.0 s";
            // Stop time mirrors the capture time's range and starts at its current value.
            m_StopTime.MaxValue = m_CaptureTime.MaxValue;
            m_StopTime.MinValue = m_CaptureTime.MinValue;
            m_StopTime.DefaultValue = m_CaptureTime.DefaultValue;
            m_StopTime.Value = m_CaptureTime.Value;
            m_StopTime.SaveRecallType = MeasRecallRestoreBehavior.UserPreset;

            m_DeltaTime = new TimeParameter();
            m_DeltaTime.Key = NameStringTimeFreq.DeltaTime;
            m_DeltaTime.FormatString = "{0:A5}s";
            m_DeltaTime.FormattedValue = "1.0000";
            // No maximum is set here for delta time, only a zero minimum and default.
            m_DeltaTime.MinValue = 0.0;
            m_DeltaTime.DefaultValue = 0.0;
            m_DeltaTime.Value = 0.0;
            m_DeltaTime.SaveRecallType = MeasRecallRestoreBehavior.UserPreset;

            // The same node prefix is used for every command bound in SetupScpiCommand.
            SetupScpiCommand("[:SENSe]:WAVeform", data);        // "SPECtrum", "ADEMod" or "WAVeform"
        }
        #endregion


        #region Scpi Construction
        protected void SetupScpiCommand(string node, IDataDictionary data)
        {
            // Capture time and sample interval are bound under the given node with different
            // flags.
            SetScpiCommand(m_CaptureTime, node + ":SWEep:TIME", true, true);
            SetScpiCommand(m_SampleInterval, node + ":APERture", false, true);

            // Only the sample rate's first flag depends on whether arbitrary sample rates are
            // available.
            if(IFPathStateHelpers.IsArbitrarySampleRateAvailable)
            {
                SetScpiCommand(m_SampleRate, node + ":SRATe", true, true);
            }
            else
            {
                SetScpiCommand(m_SampleRate, node + ":SRATe", false, true);
            }
        }

        // Applies the configured capture time maximum, if one is set above the minimum.
        private static void OverwriteCaptureTimeMax(ITimeParameter captureTime)
        {
            // The value is loaded lazily and cached. A -1 result is also cached, so the
            // configuration is read at most once per process.
            if (!_captureTimeMax.HasValue)
            {
                _captureTimeMax = GetCaptureTimeMax();
            }
            // The configured value is applied only when it is above the parameter's minimum. A
            // missing entry (-1) therefore leaves the 3200 s limit in place, while an entry of
            // "10000" sets the maximum to 10000 s.
            if (_captureTimeMax.Value > captureTime.MinValue)
            {
                captureTime.MaxValue = _captureTimeMax.Value;
            }
        }

        private static double GetCaptureTimeMax()
        {
            // Looks up IQWaveformCaptureTimeMax under the measurement configuration key. Parsing
            // is culture-invariant and allows exponents and thousands separators, so "1,000" gives
            // 1000 and "1e4" gives 10000. An absent or unparsable entry returns -1.
            string captureTimeValue;
            double captureTime;
            if (RegHelper.TryGetKeyValue(RegistryKeys.MeasInstrConfiguration,
                "IQWaveformCaptureTimeMax", out captureTimeValue)
                && (double.TryParse(captureTimeValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out captureTime)))
            {
                return captureTime;
            }

            return -1;
        }
        #endregion

    }
}
