/*
 * Holds one process-wide flag for whether the AFP option is licensed. Each new instance overwrites
 * that flag.
 */
namespace BriroDor.Measurements.ADemod
{
    public class LicenseUtils
    {
        public static bool IsOptionAFPLicensed { get; private set; }

        public LicenseUtils(bool isAfpLicensed)
        {
            IsOptionAFPLicensed = isAfpLicensed;
        }
    }
}
