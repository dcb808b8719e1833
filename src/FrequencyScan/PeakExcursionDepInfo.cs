/*
 * Ties the PeakExcursion value to its on state. The first change of the excursion turns
 * PeakExcursionOn on, and it also switches the threshold line on when the threshold is on but its
 * line is off.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Dependency Info class to control constraint on Peak Excursion
    /// All dependencies and constraints go here.
    /// </summary>
    public class PeakExcursionDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The superiors array is empty, so no other dependency info type is passed to the base as
        /// a trigger for this one.
        /// </summary>
        private static Type[] m_superiors = { };
        private IRelativeAmplitudeParameter m_pkExcursion;
        private IBooleanParameter m_excState;
        private IBooleanParameter m_lineState;
        private IBooleanParameter m_threshState;

        /// <summary>
        /// Constructor.
        /// </summary>
        public PeakExcursionDepInfo(IDataDictionary info)
            : base(info["PeakExcursion"], info, m_superiors, null)
        {
            m_pkExcursion = (IRelativeAmplitudeParameter)_externalObj;
            m_excState = _data.SafeGet<IBooleanParameter>("PeakExcursionOn");
            m_lineState = _data.SafeGet<IBooleanParameter>("PeakThreshLineState");
            m_threshState = _data.SafeGet<IBooleanParameter>("PeakThresholdOn");
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Base handling runs first. The line is only ever forced on, never off, so a threshold
            // that is off leaves the line as it was.
            m_excState.Value = true;
            if (m_threshState.Value && !m_lineState.Value)
                m_lineState.Value = true;
        }
    }
}
