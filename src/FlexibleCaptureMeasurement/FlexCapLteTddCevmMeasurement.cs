using BriroDor.MAC.Sequencer;
using BebopSyncModes = BriroDor.MAC.LteCevmMac.BebopSyncModes;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// TDD variant of the LTE CEVM measurement. It fixes the TDD MBSFN subframe defaults and sets up
    /// BEBOP; the TDD interface has no BER settings.
    /// </summary>
    internal class FlexCapLteTddCevmMeasurement : FlexCapLteCevmMeasurement
    {
        public FlexCapLteTddCevmMeasurement(LteCevmTddInterface cevmTddInterface)
            : base(cevmTddInterface)
        {
        }

        protected override void Initialize()
        {
            // Same licence split as the TDD mode uses.
            m_IsLegacyLTE = Utils.LicenseUtil.IsFeatureLicensed("TDDLTEVSA");
            base.Initialize();
        }

        protected override void InitializeDLParameters()
        {
            // In TDD subframes 0, 1, 2, 5 and 6 can never carry MBSFN; the rest default to MBSFN-enabled.
            m_MbsfnSubframeEnable = new bool[10] { false, false, false, true, true, false, false, true, true, true };
        }

        protected override void SetupBebopParamsSub()
        {
            m_LteCevmInterface.BebopHandler.LteSyncMode = (int) BebopSyncModes.HeaderOrDataSync;
            m_LteCevmInterface.BebopHandler.LteEnableSoftDemapper = false;

            // Force BEBOP to 2x sampling
            m_LteCevmInterface.BebopHandler.LteResamplingRate = 2;
        }
    }
}
