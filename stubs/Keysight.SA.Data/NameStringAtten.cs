// Stand-in for the host platform's data model: NameStringAtten (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NameStringAtten
    {
        public static string ExtGainBtsDb { get; set; }
        public static string ExtGainMsDb { get; set; }
        public static string ExtGainPreampDb { get; set; }
        public static string ExternalGainValueSelection { get; set; }
    }
}
