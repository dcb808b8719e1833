namespace BriroDor.Measurements.LteAdvEvm
{
    public abstract partial class LteAdvEvmMeasurement
    {
        // Carriers of an LTE-Advanced signal.
        public const int MAX_COMPONENT_CARRIER = LteAdvCommon.LteAdvConstants.MAX_NUM_COMPONENT_CARRIER;

        /// <summary>
        /// What the resource block auto detection of the demodulator finds by itself: nothing,
        /// the carriers and the port groups, or only the carriers (the RNTI then comes from the
        /// settings and is shown in the summary).
        /// </summary>
        public enum LteRbAutoDetectMode
        {
            Off,
            CarriersAndPortGroups,
            OnlyCarriersAutodetect,
        }
    }
}
