/*
 * Holds the measurement's soft-key label, window title and SCPI node name as shared string
 * constants.
 */
namespace BriroDor.Measurements.LtePvT
{
    public class NameStringCommon
    {
        public const string SoftKeyString = "Transmit On/Off| Power";
        public const string TitleString = "Transmit On Off Power";
        public const string ScpiString = "PVTime";

        public NameStringCommon()
        {
        }
    }
}
