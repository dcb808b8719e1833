/*
 * Holds the AFP option licence flag in a static property, which each new instance overwrites for
 * every reader.
 */
namespace BriroDor.Measurements
{
    public class DigitalCATVLicenseUtils
    {
        public static bool IsOptionAFPLicensed { get; private set; }

        public DigitalCATVLicenseUtils(bool isAfpLicensed)
        {
            IsOptionAFPLicensed = isAfpLicensed;
        }
    }
}
