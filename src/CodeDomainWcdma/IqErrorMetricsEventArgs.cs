/*
 * Carries one set of IQ error results as a read-only event argument: a modulation label, evmRms
 * and evmPeak, magnitude and phase error, total and channel power, and the integer tDpch, all set
 * once in its constructor.
 */
using System;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    public class IqErrorMetricsEventArgs : EventArgs 
    {
        /// <summary>
        /// Kept as text, so any label string is stored exactly as given.
        /// </summary>
        private string m_modScheme;
        private double m_evmRms;
        private double m_evmPeak;
        private double m_magError;
        private double m_phaseError;
        private double m_totalPower;
        private double m_channelPower;
        private int m_tDpch;

        public string modScheme
        {
            get { return m_modScheme; }
        }

        public double evmRms
        {
            get { return m_evmRms; }
        }

        public double evmPeak
        {
            get { return m_evmPeak; }
        }

        public double magError
        {
            get { return m_magError; }
        }

        public double phaseError
        {
            get { return m_phaseError; }
        }

        public double totalPower
        {
            get { return m_totalPower; }
        }

        public double channelPower
        {
            get { return m_channelPower; }
        }

        public int tDpch
        {
            get { return m_tDpch; }
        }

        /// <summary>
        /// Positional arguments with six doubles in a row. Swapping two of them, such as evmRms and
        /// evmPeak, still compiles, so callers must keep this order.
        /// </summary>
        public IqErrorMetricsEventArgs(string modScheme,
                                       double evmRms,
                                       double evmPeak, 
                                       double magError,
                                       double phaseError,
                                       double totalPower,
                                       double channelPower,
                                       int tDpch
                              )
        {
            m_modScheme = modScheme;
            m_evmRms = evmRms;
            m_evmPeak = evmPeak;
            m_magError = magError;
            m_phaseError = phaseError;
            m_totalPower = totalPower;
            m_channelPower = channelPower;
            m_tDpch = tDpch;
        }
    }
    // end of class
}
// end of namespace
