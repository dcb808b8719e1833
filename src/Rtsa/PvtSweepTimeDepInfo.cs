/*
 * Keeps the PVT sweep time consistent with the main sweep time, the span and which results are
 * shown, and always applies the chosen time through RtsaCommon.SetTimeFromPreview. The constructor
 * takes the related parameters and the platform database from the shared data dictionary and
 * connects the data-touched event. FirstChange handles a direct edit of the PVT time and turns
 * auto off. Adjust works out a target time and the allowed minimum from auto mode, the view and
 * the active results, then applies the target.
 */
using System.Collections;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Agilent.SAPhysics.RealTimeSA;
using BriroDor.Utils;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// This class control the PVT sweep time dependency.
    /// </summary>
    public class PvtSweepTimeDepInfo : global::Common.DR.DataObjDepInfo
    {
        private ITimeParameter m_PvtSweepTime;
        private IBooleanParameter m_PvtSweepTimeAuto;
        private ITimeParameter m_SweepTime;
        private IFrequencyParameter m_span;
        /// <summary>
        /// Superiors are given here as name strings, while several other dependency classes here
        /// list them as Type arrays.
        /// </summary>
        private static string[] m_sups = {
                                        "PvtSweepTimeAutoDepInfo",
                                        "SweepTimeDepInfo",
                                        "DensityResultState",
                                        "WpfSimpleViewSwitchDepInfo",
                                        "PvtResultState"};

        /// <summary>
        /// Platform database that RtsaUtil.GetMinAcqTime reads to find the minimum acquisition time
        /// for a span and a result type.
        /// </summary>
        private Hashtable m_pdb;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="data"></param>
        public PvtSweepTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("PvtSweepTime"), data, m_sups, "PvtSweepTimeDepInfo")
        {
            m_PvtSweepTime = _externalObj as ITimeParameter;
            m_PvtSweepTimeAuto = _data.SafeGet<IBooleanParameter>("PvtSweepTimeAuto");
            m_SweepTime = _data.SafeGet<ITimeParameter>("Sweep Time");
            m_span = _data.SafeGet<IFrequencyParameter>("Span");
            m_pdb = _data.SafeGet<Hashtable>("PlatformDatabase");

            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// First change
        /// </summary>
        public override void FirstChange()
        {
            // A direct edit clears auto, so a later Adjust keeps the user's time instead of
            // following Sweep Time.
            m_PvtSweepTimeAuto.Value = false;
            RtsaCommon.SetTimeFromPreview(_data, m_PvtSweepTime, m_PvtSweepTime.Value); // This will get a correct time from physics.
        }

        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust() 
        {
            
            double limitedSweepTime = m_PvtSweepTime.Value;
            // In auto mode the target follows Sweep Time, held between the level-trigger minimum
            // for the current span and 40.0; e.g. a Sweep Time of 50.0 gives 40.0, and one below
            // the minimum gives the minimum.
            if (m_PvtSweepTimeAuto.Value ) //Auto
            {
                limitedSweepTime = m_SweepTime.Value;
                double minAcqTime_pvt = RtsaUtil.GetMinAcqTime(m_pdb, m_span.Value, ActiveResults.LevelTrigger);
                if (limitedSweepTime < minAcqTime_pvt)
                {
                    limitedSweepTime = minAcqTime_pvt;
                }

                if (limitedSweepTime > 40.0 )
                {
                    limitedSweepTime = 40.0;
                }
            }

            // In user view with both density and PVT on, the minimum is only ever raised to Sweep
            // Time's minimum, and when that happens the target becomes the current value. In user
            // view with density on but PVT off neither branch runs, so the minimum stays as it
            // was.
            if (ViewUtil.IsUserView() && RtsaCommon.IsDensityResultOn(_data) && RtsaCommon.IsPvtResultOn(_data) ) //User view
            {
                if( m_PvtSweepTime.MinValue < m_SweepTime.MinValue)
                {
                    m_PvtSweepTime.MinValue = m_SweepTime.MinValue;
                    limitedSweepTime = m_PvtSweepTime.Value;
                }
            }
            else if (!ViewUtil.IsUserView() || (ViewUtil.IsUserView() && !RtsaCommon.IsDensityResultOn(_data))) //Not user view or user view and density off
            {
                m_PvtSweepTime.MinValue = RtsaUtil.GetMinAcqTime(m_pdb, m_span.Value, ActiveResults.LevelTrigger);
            }

            // The target, not the current value, goes to the preview, so in auto mode the clamped
            // Sweep Time-based value is what gets set.
            RtsaCommon.SetTimeFromPreview(_data, m_PvtSweepTime, limitedSweepTime);

        }
    }
}
