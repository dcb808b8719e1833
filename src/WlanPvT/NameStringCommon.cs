/*
 * Constant labels for power vs time: the soft key text, the title and the SCPI node name.
 */
namespace BriroDor.Measurements.WlanPvT
{
    public class NameStringCommon
    {
        public const string SoftKeyString = "Power vs Time";
        public const string TitleString = "Power vs Time";
        public const string ScpiString = "PVTime";
    }
}
