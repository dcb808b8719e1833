/*
 * Gates the source-tracking controls on EscUtils.InternalSource(). TrackDelayDepInfo enables the
 * TrackDelay parameter only for the internal source. TrackingPeakDepInfo also requires
 * SourceTrackingEnabled to be true before enabling the TrackingPeak action. Both name their
 * supporters as strings rather than types.
 */
using Keysight.SA.Data;

using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Track delay dependency info; enabled only when the internal source is selected
	/// </summary>
	public class TrackDelayDepInfo : DataObjDepInfo
	{
		private ITimeParameter m_trackDelay;

        /// <summary>
        /// Supporters named by string, passed to the base constructor.
        /// </summary>
        protected static string[] m_sups =
		{
			"SourceAddressDepInfo",
		};

		public TrackDelayDepInfo(IDataDictionary info)
			: base((IParameter)info["TrackDelay"], m_sups)
		{
			m_trackDelay = (ITimeParameter)_externalObj;
		}

		public override void Adjust()
		{
			// Any source other than the internal one disables the delay and sets a fixed message.
			if (EscUtils.InternalSource())
			{
				m_trackDelay.Enabled = true;
			}
			else
			{
				m_trackDelay.Enabled = false;
				m_trackDelay.DisabledErrorMessage = "Feature not supported for selected Source";
			}
		}
	}

    /// <summary>
    /// Tracking peak depenency info 
    /// </summary>
    public class TrackingPeakDepInfo : DependencyInfo
    {
        private IBooleanParameter m_escTrackingEnabled;
        private ImmediateAction m_trackingPeak;

        protected static string[] m_sups =
		{
			"SourceAddressDepInfo",
			"EscTrackingEnabledDepInfo",
		};

        public TrackingPeakDepInfo(IDataDictionary info)
            : base(m_sups)
        {
            // SafeGet fetches both entries once at construction, and Adjust reads them on every
            // pass.
            m_trackingPeak = info.SafeGet<ImmediateAction>("TrackingPeak");
            m_escTrackingEnabled = info.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
        }

        public override void Adjust()
        {
            if (EscUtils.InternalSource())
            {
                // With the internal source selected, the peak action is enabled only while source
                // tracking is on.
                if (m_escTrackingEnabled.Value)
                {
                    m_trackingPeak.Enabled = true;
                    // Visited is cleared only on this enabled path. The disabled paths leave it
                    // unchanged.
                    Visited = false;
                }
                else
                {
                    m_trackingPeak.Enabled = false;
                    // The message text comes from the common resource catalog, while the
                    // wrong-source branch below uses a literal string.
                    m_trackingPeak.DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.NotSupportWhenSourceOff);
                }
            }
            else
            {
                m_trackingPeak.Enabled = false;
                m_trackingPeak.DisabledErrorMessage = "Feature not supported for selected Source";
            }
        }
    }
}
