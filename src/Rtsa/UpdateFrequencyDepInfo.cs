/*
 * Recomputes the update interval and the traces per update from the effective sweep time. The
 * sweep time, the interval and the count each come from an RtsaCommon physics helper. FirstChange
 * and Adjust run the same calculation, and FirstChange first turns auto off. The superiors cover
 * limit, auto, view, PVT and main sweep time, and acquisitions-per-trigger dependencies, so a
 * change in any of them recomputes both values.
 */
using System;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

using Common.DR;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// This class control the updateFrequency dependency.
    /// </summary>
    public class UpdateFrequencyDepInfo : DataObjDepInfo
    {
        private IIntParameter m_updateFrequency;
        private ITimeParameter m_updateInterval;
        private ITimeParameter m_acqTime;
        private IBooleanParameter m_updateFrequencyAuto;
        
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="data">The data diction</param>
        public UpdateFrequencyDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("UpdateFrequency"), data, s_sups)
        {
            m_updateFrequency = _externalObj as IIntParameter;

            m_updateInterval = _data.SafeGet<ITimeParameter>("UpdateInterval");
            m_acqTime = _data.SafeGet<ITimeParameter>("Sweep Time");
            m_updateFrequencyAuto = _data.SafeGet<IBooleanParameter>("UpdateFrequencyAuto");
        }

        /// <summary>
        /// Virtual method
        /// </summary>
        public override void FirstChange()
        {
            // Auto is written only when it is on, so an already-manual setting is not set again.
            if (m_updateFrequencyAuto.Value)
            {
                m_updateFrequencyAuto.Value = false;
            }
            CalculateIntervalAndRate();
        }

        /// <summary>
        /// Virtual method
        /// </summary>
        public override void Adjust()
        {
            CalculateIntervalAndRate();
        }

        /// <summary>
        /// Get actual sweep time, update interval and update frequency
        /// </summary>
        protected void CalculateIntervalAndRate()
        {

            // The order is needed: the sweep time gives the interval, and the count then reads the
            // interval just stored. Computing the count first would use the old interval.
            double sweepTime = RtsaCommon.GetSweepTimeFromCorrectSource(_data, m_acqTime.Value);
            m_updateInterval.Value = RtsaCommon.GetActualUpdateInterval(_data, sweepTime);//the value from physics
            m_updateFrequency.Value = RtsaCommon.GetActualTracesPerUpdate(_data, m_updateInterval.Value, sweepTime);
        }
        /// <summary>
        /// The list includes this class's own type along with both sweep-time dependencies.
        /// </summary>
        private static Type[] s_sups = new Type[]{typeof(LimitSpectrogramUpdateDepInfo),
                                      typeof(UpdateFrequencyAutoDepInfo),
                                      typeof(UpdateFrequencyDepInfo),
                                      typeof(BriroDor.GPSA.Deps.LimitTraceStorageUpdateDepInfo),
                                      typeof(RtsaViewMenuDepInfo),
                                      typeof(PvtSweepTimeDepInfo),
                                      typeof(SweepTimeDepInfo),
                                      typeof(FmtAcqPerTriggerDepInfo)};
    }
}
