/*
 * Provides the tracking-peak parameters: a TrackingPeak action, a TrackDelay time value and a
 * TrackPeakInProgress flag. Each one already in the parent dictionary is reused, and only missing
 * ones are built. SCPI commands go onto newly built parameters only when the platform database
 * reports a swept or stepped tracking generator.
 */
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    /// <summary>
    /// Represents a state factory grouping for all tracking peak parameters
    /// </summary>
    public class TrackingPeakParamStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// ctor
        /// </summary>
        public TrackingPeakParamStateFactory(IDataDictionary parent)
            : base("TrackingPeakParamStateFactory")
        {
            m_state = parent;

            // PlatformDatabase must be present. SweptTgAvailable must hold a boolean, and
            // SteppedTgAvailable is read only when the first is false; a missing key gives null,
            // and the unboxing cast then throws.
            Hashtable plat = m_state.SafeGet<Hashtable>("PlatformDatabase");
            bool availableTG = (((bool)plat["SweptTgAvailable"]) || ((bool)plat["SteppedTgAvailable"]));
            // -------------------------------------------------------
            // P Registry - Trigger /
            // -------------------------------------------------------
            // TrackingPeak 
            m_trackingPeak = m_state["TrackingPeak"] as ImmediateAction;
            if (m_trackingPeak == null)
            {
                m_trackingPeak = new ImmediateAction();
                // A newly built action starts disabled.
                m_trackingPeak.Enabled = false;
                // Only this new action is added through the factory's own dictionary, while reused
                // entries stay where they are.
                this.DataDictionary.Add("TrackingPeak", m_trackingPeak);

                if (availableTG)
                {
                    SetScpiCommand(m_trackingPeak, ":SOURce:POWer:TRCKing:PEAK");
                }
            }

            // TrackDelay 
            m_trackDelay = m_state["TrackDelay"] as ITimeParameter;
            if (m_trackDelay == null)
            {
                m_trackDelay = new TimeParameter();
                m_trackDelay.FormatString = "{0:A5}s";
                m_trackDelay.Key = "TrackDelay";
                m_trackDelay.DisplayName = "Manual Track Delay";
                // The range is 0 to 10 µs, the same 10 µs bound above which TrackingPeakCompleted
                // rejects a found delay.
                m_trackDelay.MaxValue = 10e-06;
                m_trackDelay.MinValue = 0.0e-00;
                m_trackDelay.Accuracy = AccuracyFactory.Fixed(11);
                // Step keys move by 1 ns and the knob by 10 ps, so one full turn of 48 ticks
                // changes the delay by 480 ps.
                m_trackDelay.StepProvider = new ConstantStepProvider(1e-9);
                m_trackDelay.RpgProvider = new ConstantStepProvider(1e-11);
                m_trackDelay.RpgTicksPerRevolution = 48;
                m_trackDelay.DefaultValue = 0.0;
                m_trackDelay.Value = 0.0;
                m_trackDelay.SaveRecallType = ShareableType.SweptMeasFunc;
                m_trackDelay.DisabledErrorMessage = "Feature not supported for selected Source";
                if (availableTG)
                {
                    SetScpiCommand(m_trackDelay, ":SOURce:POWer:TRCKing", true, true);
                }
            }

            // TrackPeakInProgress 
            m_trackPeakInProgess = m_state["TrackPeakInProgress"] as IBooleanParameter;
            // This is the flag that TrackingPeak sets while a peak search runs and clears when the
            // search ends or cannot start.
            if (m_trackPeakInProgess == null)
            {
                m_trackPeakInProgess = new BooleanParameter();
                m_trackPeakInProgess.Key = "TrackPeakInProgress";
                // A new flag starts false, so the first DoTrackingPeak call is not skipped as
                // already in progress.
                m_trackPeakInProgess.DefaultValue = false;
                m_trackPeakInProgess.Value = false;
                m_trackPeakInProgess.SaveRecallType = ShareableType.None;
            }
        }

        /// <summary>
        /// This is the parent dictionary, searched for existing parameters.
        /// </summary>
        protected IDataDictionary m_state;

        /// <summary>
        /// P Registry / Trigger
        /// </summary>
        protected ImmediateAction m_trackingPeak;

        /// <summary>
        /// P Registry / Trigger
        /// </summary>
        protected ITimeParameter m_trackDelay;

        /// <summary>
        /// P Registry / Trigger
        /// </summary>
        protected IBooleanParameter m_trackPeakInProgess;
    }
}
