using BriroDor.Application;
using BriroDor.Common;

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// The interface that wraps LicenseUtilities for msr measurement.
    /// </summary>
    public interface IMsrLicenseUtilWrapper
    {
        /// <summary>
        /// Whether LTE FDD is licensed or not.
        /// </summary>
        bool IsLteFddLicensed { get; }

        /// <summary>
        /// Whether Advanced LTE FDD is licensed or not.
        /// </summary>
        bool IsLteAdvFddLicensed { get; }

        /// <summary>
        /// Whether WCDMA D-39 is licensed or not.
        /// </summary>
        bool IsWcdmaLicensed { get; }

        /// <summary>
        /// Whether HSDPA is licensed or not.
        /// </summary>
        bool IsHsdpaLicensed { get; }

        /// <summary>
        /// Whether HSPA+ is licensed or not.
        /// </summary>
        bool IsHspaPlusLicensed { get; }

        /// <summary>
        /// Whether GSM/EDGE is licensed or not.
        /// </summary>
        bool IsGsmLicensed { get; }

        /// <summary>
        /// Whether Enhanced EDGE is licensed or not.
        /// </summary>
        bool IsEdgeEvoLicensed { get; }

        /// <summary>
        /// Whether Enhanced EDGE OSC is licensed or not.
        /// </summary>
        bool IsEdgeEvoOscLicensed { get; }

        /// <summary>
        /// Whether cdma2000 is licensed or not.
        /// </summary>
        bool IsCdma2kLicensed { get; }

        /// <summary>
        /// Whether 1xEV-DO is licensed or not.
        /// </summary>
        bool IsEvdoLicensed { get; }

        /// <summary>
        /// Whether LTE TDD is licensed or not.
        /// </summary>
        bool IsLteTddLicensed { get; }

        /// <summary>
        /// Whether Advanced LTE TDD is licensed or not.
        /// </summary>
        bool IsLteAdvTddLicensed { get; }

        /// <summary>
        /// Whether TD-SCDMA is licensed or not.
        /// </summary>
        bool IsTdscdmaLicensed { get; }

        /// <summary>
        /// Whether HSDPA 8PSK is licensed or not.
        /// </summary>
        bool IsHsdpa8PskLicensed { get; }
    }
}
