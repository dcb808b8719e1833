using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;
namespace BriroDor.Measurements
{
    /// <summary>
    /// PeakThresholdOn Dependence Information
    /// </summary>
    public class PeakThresholdOnDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Re-adjusted after the line state so the two flags stay consistent.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(PeakThresholdLineStateDepInfo) };
        private IBooleanParameter m_peakThresholdOn;
        private IBooleanParameter m_peakThresholdLineState;

        /// <summary>
        /// PeakThresholdOn Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public PeakThresholdOnDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("PeakThresholdOn"), data, m_superiors)
        {
            m_peakThresholdOn = data.SafeGet<IBooleanParameter>("PeakThresholdOn");
            m_peakThresholdLineState = data.SafeGet<IBooleanParameter>("PeakThreshLineState");
        }

        /// <summary>
        /// First change dependency - occurs before any Adjust() methods, 
        /// to add any emergency values to affect Adjust()
        /// </summary>
        public override void FirstChange()
        {
            // Runs before any Adjust: switching threshold off clears the line state first, so
            // Adjust cannot turn threshold back on.
            if (!m_peakThresholdOn.Value)
                m_peakThresholdLineState.Value = false;
        }

        /// <summary>
        /// Make Automatic adjustments due to dependency checking
        /// </summary>
        public override void Adjust()
        {
            // A visible threshold line requires the threshold, so it is forced on.
            if (m_peakThresholdLineState.Value)
                m_peakThresholdOn.Value = true;
        }
    }
}
