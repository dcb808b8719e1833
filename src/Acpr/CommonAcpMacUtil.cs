namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// For LTE and WCDMA ACP Util functions.
    /// </summary>
    internal class CommonAcpMacUtil : AcpMacUtil
    {
        // These modes measure around a single carrier block: both edges are its first carrier.
        protected override int GetUpperActiveCarrierIndex()
        {
            return 0;
        }

        protected override int GetLowerActiveCarrierIndex()
        {
            return 0;
        }
    }
}
