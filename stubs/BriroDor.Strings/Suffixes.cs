// Stand-in for the host platform's services: Suffixes (BriroDor.Strings), the unit texts shown after values.
namespace BriroDor.Strings
{
    public class Suffixes
    {
        public const string S = "s";
        public const string NANO_S = "ns";
        public const string DB = "dB";
        public const string DBM = "dBm";
        public const string DB_DIVIDE_US = "dB/µs";
    }
}
