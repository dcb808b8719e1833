/*
 * Restarts the measurement when one of its superior settings changes, unless the parent
 * application is in the middle of a preset. Presetting sets a flag and Presetted clears it. Adjust
 * calls AbortAndRestart only outside that window, and only when the resolver reports an
 * instigator.
 */
using System;
using Common.DR;

using BriroDor.Application;


namespace BriroDor.Measurements.EtcTiming.DepInfos
{
    ///<summary>
    ///dependency info that restarts the measurement when one of its
    ///superior settings changes, except while presetting.
    ///</summary>
    public class EtcTimingRestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// Public and static, so every instance built with the first constructor shares this one
        /// array, and code outside the class can read or change it.
        /// </summary>
        public static Type[] ETCTimingRestartSuperiors;
        /// <summary>
        /// Starts false, so changes made before any preset restart the measurement.
        /// </summary>
        private bool m_IsPresettingFlag;
        private MeasurementBase m_theMeasurement;

        /// <summary>
        /// Static constructor, sets up the default superior dependencies.
        /// </summary>
        static EtcTimingRestartDepInfo()
        {
            ETCTimingRestartSuperiors = new Type[]{
                typeof(AvgModeDepInfo),
                typeof(AvgNumberDepInfo),
                typeof(AvgStateDepInfo),
                typeof(CenterFrequencyDepInfo),
                typeof(InternalPreampOnOffDepInfo),
                typeof(InternalPreampBandDepInfo),
                typeof(TriggerRestartDepInfo),
                typeof(InputCouplingDepInfo),

                typeof(SignalInputDepInfo),
                typeof(ExtFreqRefDepInfo),
                typeof(RefOscDepInfo),
                typeof(ResultLengthDepInfo),
                typeof(PointsPerSymbolDepInfo),
                typeof(SymbolRateDepInfo),
            };
        }

        /// <summary>
        /// constructor for use with default data objects.
        /// </summary>
        public EtcTimingRestartDepInfo(MeasurementBase aMeasurement)
            : base(ETCTimingRestartSuperiors)
        {
            InitializeDepInfo(aMeasurement);
        }
        /// <summary>
        /// normal constructor.
        /// </summary>
        /// <param name="superiors">restricted data objects</param>
        public EtcTimingRestartDepInfo(MeasurementBase aMeasurement, String[] superiors)
            : base(superiors)
        {
            // This constructor takes the superiors as name strings rather than types; both
            // constructors subscribe to the preset events in the same way.
            InitializeDepInfo(aMeasurement);
        }
        /// <summary>
        /// adjuster overriten.
        /// </summary>
        public override void Adjust()
        {
            // For example, a Symbol Rate change outside a preset with an instigator set aborts and
            // restarts; the same change during a preset does nothing.
            if (!m_IsPresettingFlag && _dependencyResolver.Instigator != null)
            {
                m_theMeasurement.AbortAndRestart();
            }
        }

        protected void app_Presetted(object sender, System.EventArgs e)
        {
            m_IsPresettingFlag = false;
        }

        protected void app_Presetting(object sender, System.EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        private void InitializeDepInfo(MeasurementBase aMeasurement)
        {
            m_theMeasurement = aMeasurement;
            m_theMeasurement.ParentApplication.Presetting += new EventHandler(app_Presetting);
            m_theMeasurement.ParentApplication.Presetted += new EventHandler(app_Presetted);
        }
    }
}
