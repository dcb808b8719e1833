using BriroDor.MAC.Sequencer;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Common part of the LTE CEVM leased measurements (FDD and TDD). It binds the CEVM dictionary,
    /// keeps the MBSFN subframe map and leaves the BEBOP setup of each duplex mode to the derived class.
    /// </summary>
    internal abstract class FlexCapLteCevmMeasurement : FlexCapLeasedMeasurementBase
    {
        protected LteCevmInterface m_LteCevmInterface;
        // Set by the derived class before base.Initialize runs: true when the legacy LTE licence is present.
        protected bool m_IsLegacyLTE;
        // One entry per subframe of the 10-subframe frame.
        protected bool[] m_MbsfnSubframeEnable;
        private IBooleanParameterArray m_MbsfnSubframeConfigArray;

        public FlexCapLteCevmMeasurement(LteCevmInterface cevmInterface)
            : base("CEVM", cevmInterface)
        {
            m_LteCevmInterface = cevmInterface;
        }

        protected override void Initialize()
        {
            // Defaults first; the legacy LTE dictionary then overrides them with its MBSFN config array.
            InitializeDLParameters();
            m_MbsfnSubframeConfigArray = m_IsLegacyLTE ? m_Dict.SafeGet<IBooleanParameterArray>(LteNames.MbsfnSubframeConfigArray) : null;
        }

        /// <summary>
        /// Sets the downlink defaults (the MBSFN subframe map) of the duplex mode.
        /// </summary>
        protected abstract void InitializeDLParameters();

        /// <summary>
        /// Sends the duplex-mode specific settings to the BEBOP handler of the interface.
        /// </summary>
        protected abstract void SetupBebopParamsSub();

        public override void SetupToMac()
        {
            if (m_MbsfnSubframeConfigArray != null)
            {
                for (int i = 0; i < m_MbsfnSubframeEnable.Length && i < m_MbsfnSubframeConfigArray.Size; i++)
                {
                    m_MbsfnSubframeEnable[i] = m_MbsfnSubframeConfigArray[i].Value;
                }
            }
            SetupBebopParamsSub();
        }
    }
}
