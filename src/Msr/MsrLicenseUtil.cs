/*
 * Reads the MSR license on each construction and exposes the result as static read-only flags, one
 * per radio format or feature. Every construction first clears all flags and then sets them from
 * the license state. If the lookup fails or yields null, all flags stay false. Because the flags
 * are static, every reader sees the result of the newest instance.
 */
using BriroDor.LogicalLicenseInterfaces;

namespace BriroDor.Measurements.Msr
{
    public class MsrLicenseUtil
    {
        /// <summary>
        /// The flags are static and written only by the constructor, so reading them before any
        /// instance exists gives false for all of them.
        /// </summary>
        public static bool IsLteFddLicensed { get; private set; }
        public static bool IsLteAdvFddLicensed { get; private set; }
        public static bool IsWcdmaLicensed { get; private set; }
        public static bool IsHsdpaLicensed { get; private set; }
        public static bool IsHspaPlusLicensed { get; private set; }
        public static bool IsGsmLicensed { get; private set; }
        public static bool IsEdgeEvoLicensed { get; private set; }
        public static bool IsEdgeEvoOscLicensed { get; private set; }
        public static bool IsCdma2kLicensed { get; private set; }
        public static bool IsEvdoLicensed { get; private set; }
        public static bool IsLteTddLicensed { get; private set; }
        public static bool IsLteAdvTddLicensed { get; private set; }
        public static bool IsTdscdmaLicensed { get; private set; }
        public static bool IsHsdpa8PskLicensed { get; private set; }

        private static void InitializeStates()
        {
            IsLteFddLicensed = false;
            IsLteAdvFddLicensed = false;
            IsWcdmaLicensed = false;
            IsHsdpaLicensed = false;
            IsHspaPlusLicensed = false;
            IsGsmLicensed = false;
            IsEdgeEvoLicensed = false;
            IsEdgeEvoOscLicensed = false;
            IsCdma2kLicensed = false;
            IsEvdoLicensed = false;
            IsLteTddLicensed = false;
            IsLteAdvTddLicensed = false;
            IsTdscdmaLicensed = false;
            IsHsdpa8PskLicensed = false;
        }


        public MsrLicenseUtil()
        {
            // Clearing first matters because the flags are static: a later instance whose lookup
            // fails must not keep flags set by an earlier one.
            InitializeStates();

            IMsrLicenseState msrLicenseStateObj;

            if (!BriroDor.Utils.LicenseUtil.TryGetLicensePropertyValue("MSR", out msrLicenseStateObj, true))
            {
                return;
            }

            if (msrLicenseStateObj == null)
            {
                return;
            }

            // Either LTE FDD or LTE-Advanced FDD enables base LTE FDD, so the advanced flag
            // implies the base flag. The TDD checks below follow the same pattern.
            if (
                msrLicenseStateObj.IsLicensed(FddLteAdvType.FDD_LTE)
                || msrLicenseStateObj.IsLicensed(FddLteAdvType.FDD_LTE_ADVANCED)
            )
            {
                IsLteFddLicensed = true;
            }
            
            if (msrLicenseStateObj.IsLicensed(FddLteAdvType.FDD_LTE_ADVANCED))
            {
                IsLteAdvFddLicensed = true;
            }

            if (msrLicenseStateObj.IsLicensed(TddLteAdvType.TDD_LTE)
                 || msrLicenseStateObj.IsLicensed(TddLteAdvType.TDD_LTE_ADVANCED_BASE))
            {
                IsLteTddLicensed = true;
            }

            if (msrLicenseStateObj.IsLicensed(TddLteAdvType.TDD_LTE_ADVANCED_BASE))
            {
                IsLteAdvTddLicensed = true;
            }

            if (msrLicenseStateObj.IsLicensed(WCDMAType.WCDMA))
            {
                IsWcdmaLicensed = true;
            }

            // HSUPA equals with HSDPA
            if (msrLicenseStateObj.IsLicensed(WCDMAType.HSUPA))
            {
                IsWcdmaLicensed = true;
                IsHsdpaLicensed = true;
            }

            // Each higher WCDMA tier turns on the tiers below it: HSPA+ sets the WCDMA, HSDPA and
            // HSPA+ flags, and HSUPA sets WCDMA and HSDPA.
            if (msrLicenseStateObj.IsLicensed(WCDMAType.HSPA_PLUS))
            {
                IsWcdmaLicensed = true;
                IsHsdpaLicensed = true;
                IsHspaPlusLicensed = true;
            }

            if (msrLicenseStateObj.IsLicensed(TDSCDMAType.TDSCDMA))
            {
                IsTdscdmaLicensed = true;
            }

            // The TD-SCDMA HSDPA license sets both the base TD-SCDMA flag and the Hsdpa8Psk flag.
            if (msrLicenseStateObj.IsLicensed(TDSCDMAType.HSDPA))
            {
                IsTdscdmaLicensed = true;
                IsHsdpa8PskLicensed = true;
            }

            if (msrLicenseStateObj.IsLicensed(GSMType.GMSK))
            {
                IsGsmLicensed = true;
            }

            // EDGE implies GSM and sets both EdgeEvo flags together; no separate license is
            // checked for the Osc flag.
            if (msrLicenseStateObj.IsLicensed(GSMType.EDGE))
            {
                IsGsmLicensed = true;
                IsEdgeEvoLicensed = true;
                IsEdgeEvoOscLicensed = true;
            }

            // CDMA2000 and EV-DO are checked independently, and neither implies the other.
            if (msrLicenseStateObj.IsLicensed(CDMA2KType.CDMA2K))
            {
                IsCdma2kLicensed = true;
            }

            if (msrLicenseStateObj.IsLicensed(Cdma1xevType.CDMA1XEV))
            {
                IsEvdoLicensed = true;
            }
        }
    }
}
