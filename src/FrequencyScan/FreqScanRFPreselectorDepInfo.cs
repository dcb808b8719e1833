/*
 * Decides whether the preselector switch frequency falls inside the frequency scan span. The base
 * constructor receives the start and stop frequency dependency infos as superiors. CrossesSwitch
 * reads the current start and stop values from the measurement's data dictionary and compares them
 * with the inherited switch frequency.
 */
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using Keysight.SA.Data;
using BriroDor.Types;


namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// FreqScanRFPreselectorDepInfo, handle preselector switch
    /// </summary>
    public class FreqScanRFPreselectorDepInfo : RFPreselectorDepInfo
    {
        private IApplication m_app;
        private IMeasurement m_meas;

        /// <summary>
        /// Type names of the start and stop frequency dependencies, passed to the base constructor
        /// as superiors.
        /// </summary>
        private static string[] s_superiors = new string[]
        {
            typeof(StartFreqDepInfo).Name,
            typeof(StopFreqDepInfo).Name
        };

        public FreqScanRFPreselectorDepInfo(IMeasurement meas, IApplication app)
            : base(meas.DataDictionary, s_superiors)
        {
            m_meas = meas;
            m_app = app;            
        }

        /// <summary>
        /// CrossesSwitch, determine whether the scan crosses the preselector switch frequency
        /// </summary>
        protected override bool CrossesSwitch()
        {
            IFrequencyParameter fStart = (IFrequencyParameter)m_meas.DataDictionary["Start Frequency"];
            IFrequencyParameter fStop = (IFrequencyParameter)m_meas.DataDictionary["Stop Frequency"];

            // True only when this measurement is the application's current one and the switch
            // frequency lies strictly between start and stop, so a start equal to the switch
            // frequency gives false.
            return m_app.CurrentMeasurement.Name == m_meas.Name &&
                   fStart.Value < _cross && fStop.Value > _cross;
        }
    }
}
