// Stand-in for the host platform's services: SettingsValidity (BriroDor.DigitalDemod).
namespace BriroDor.DigitalDemod
{
    public class SettingsValidity
    {
        public static object FIFOAlmostFull { get; set; }
    }
}
