// Stand-in for the host platform's services: Formats (BriroDor.Strings).
namespace BriroDor.Strings
{
    public class Formats
    {
        public const string D = "D";
        public const string A3s = "A3s";
        public const string DBM = "DBM";
        public const string DB = "DB";
        public const string F2 = "F2";
        public const string A4dBm = "A4dBm";
        public const string F1 = "F1";
        public const string A5dBm = "A5dBm";
        public const string A10s = "A10s";
    }
}
