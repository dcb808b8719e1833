/*
 * Holds the soft key label, title and SCPI name used for the Power vs Time measurement.
 */
namespace BriroDor.Measurements.PvT1xev
{
    public class NameStringCommon
    {
        public const string SoftKeyString = "Power vs Time";
        public const string TitleString = "Power vs Time";
        public const string ScpiString = "PVTime";
    }
}
