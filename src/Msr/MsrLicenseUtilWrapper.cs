/*
 * Exposes the per-format license checks of MsrLicenseUtil as instance properties behind
 * IMsrLicenseUtilWrapper, so callers can depend on the interface rather than on the static class.
 */
namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// Holds no state: every getter forwards to the static property on each read, so any number of
    /// instances report the same values as MsrLicenseUtil at that moment.
    /// </summary>
    public class MsrLicenseUtilWrapper : IMsrLicenseUtilWrapper
    {
        public bool IsLteFddLicensed
        {
            get { return MsrLicenseUtil.IsLteFddLicensed; }
        }

        public bool IsLteAdvFddLicensed
        {
            get { return MsrLicenseUtil.IsLteAdvFddLicensed; }
        }

        public bool IsWcdmaLicensed
        {
            get { return MsrLicenseUtil.IsWcdmaLicensed; }
        }

        public bool IsHsdpaLicensed
        {
            get { return MsrLicenseUtil.IsHsdpaLicensed; }
        }

        public bool IsHspaPlusLicensed 
        {
            get { return MsrLicenseUtil.IsHspaPlusLicensed; }
        }

        public bool IsGsmLicensed
        {
            get { return MsrLicenseUtil.IsGsmLicensed; }
        }

        public bool IsEdgeEvoLicensed 
        {
            get { return MsrLicenseUtil.IsEdgeEvoLicensed; }
        }

        public bool IsEdgeEvoOscLicensed 
        {
            get { return MsrLicenseUtil.IsEdgeEvoOscLicensed; }
        }

        public bool IsCdma2kLicensed
        {
            get { return MsrLicenseUtil.IsCdma2kLicensed; }
        }

        public bool IsEvdoLicensed 
        {
            get { return MsrLicenseUtil.IsEvdoLicensed; }
        }

        public bool IsLteTddLicensed 
        {
            get { return MsrLicenseUtil.IsLteTddLicensed; }
        }

        public bool IsLteAdvTddLicensed 
        {
            get { return MsrLicenseUtil.IsLteTddLicensed; }
        }

        public bool IsTdscdmaLicensed
        {
            get { return MsrLicenseUtil.IsTdscdmaLicensed; }
        }

        public bool IsHsdpa8PskLicensed
        {
            get { return MsrLicenseUtil.IsHsdpa8PskLicensed; }
        }

    }
}
