/*
 * Builds the center frequency and capture time parameters of the timing measurement, reusing
 * parameters already in the data dictionary when present. Center frequency gets the same settings
 * either way: key, accuracy, format, limits from the platform's "FreqMin"/"FreqMax", and a 5.835
 * GHz default that also resets its value. A shared capture time is only re-keyed, while a new one
 * gets its own range and a 2 ms default. Initialize then registers the center frequency SCPI
 * command.
 */
using System.Linq;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System.Xml.Serialization;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.Measurements.EtcTiming.StateFactories;
using BriroDor.Measurements.EtcTiming.Enums;

namespace BriroDor.Measurements.EtcTiming.StateFactories
{
     //************* State Factory Base Spec ROOT  **************************************
     //****** This factory defines the states (i.e. parameters) ********************
     //****** These will be part of the publicly exposed device model ***********      
    /// <summary>
    /// Defines shared time-domain and frequency-domain parameters used by measurements
    /// derived from this base spec.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryTimeFreq : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// Platform table supplying the frequency limits.
        /// </summary>
        private System.Collections.Hashtable m_Platform; // Hardware specific

        #region state members

        // Frequency -- these are HW dependent
        private Keysight.SA.Data.IFrequencyParameter m_CenterFrequency; // Analyzer tuned frequency
        private Keysight.SA.Data.ITimeParameter m_CaptureTime; //From IqAnalyzer Custom Measurment
        #endregion
        #region constructor

        /// <summary>
        /// Constructor for the State Factory
        /// </summary>
        public StateFactoryTimeFreq(BriroDor.InstInterfaces.IDataDictionary data)
            : base("StateFactoryTimeFreq")
        {
            m_Platform = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

            // Direct casts, so a missing or non-double entry throws during construction.
            double minFreq = (double)m_Platform["FreqMin"];
            double maxFreq = (double)m_Platform["FreqMax"];

            // Frequency

            m_CenterFrequency = data.SafeGetIfExists<Keysight.SA.Data.IFrequencyParameter>("Center Frequency");
            // Creates a new parameter only when the dictionary has none under "Center Frequency".
            if (m_CenterFrequency == null)
            {
                m_CenterFrequency = new FrequencyParameter();
            }
            // Everything from here applies to a reused parameter too. Its limits are replaced and
            // its value is reset to 5.835e9 Hz on every construction.
            m_CenterFrequency.Key = "Center Frequency";
            //these are hardware invariant
            m_CenterFrequency.Accuracy = AccuracyFactory.Complex(11, 0);
            m_CenterFrequency.FormatString = "{0:A11}Hz";
            m_CenterFrequency.DisplayName = "Center Freq";
            m_CenterFrequency.FormattedValue = "10.000000000 GHz";
            m_CenterFrequency.MaxValue = maxFreq;
            m_CenterFrequency.MinValue = minFreq;
            m_CenterFrequency.DefaultValue = 5.835E9;
            m_CenterFrequency.Value = m_CenterFrequency.DefaultValue;
            m_CenterFrequency.SaveRecallType = SaveRecallType.DataSetSim;




            // Capture Time
            m_CaptureTime = data.SafeGetIfExists<Keysight.SA.Data.ITimeParameter>("IQCommon_CaptureTime");
            if (m_CaptureTime != null)
            {
                // A shared capture time is only re-keyed. Its limits, step provider and value stay
                // as found.
                m_CaptureTime.Key = "TIM_CaptureTime";
            }
            else
            {
                m_CaptureTime = new TimeParameter();
                m_CaptureTime.Key = "TIM_CaptureTime";
                m_CaptureTime.FormatString = "{0:A5}s";
                m_CaptureTime.DisplayName = "Meas Time";
                m_CaptureTime.FormattedValue = "0.0 s";
                // A new capture time ranges from 1e-6 s to 100 s and defaults to 2e-3 s (2 ms).
                m_CaptureTime.MaxValue = 100;
                m_CaptureTime.MinValue = 1e-6;
                m_CaptureTime.StepProvider = new SixPPDStepProvider();
                
                m_CaptureTime.DefaultValue = 2e-3;
                m_CaptureTime.Value = m_CaptureTime.DefaultValue;
                m_CaptureTime.SaveRecallType = SaveRecallType.DataSetSim;
            }

            Initialize();
        }
        #endregion constructor

        #region Initialization

        private void Initialize()
        {
            string node = "[:SENSe]:TIMing";
            SetupScpiCommand(node);

        }
        #endregion Initialization

        #region commands

        protected void SetupScpiCommand(string node)
        {
            // Registers the full literal path, so the command is ":FREQuency:CENTer" with an
            // optional ":SENSe" prefix.
            SetScpiCommand(m_CenterFrequency, "[:SENSe]:FREQuency:CENTer", true, true);
        }
        #endregion
    }
}
