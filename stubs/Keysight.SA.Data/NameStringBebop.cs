// Stand-in for the host platform's data model: NameStringBebop (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NameStringBebop
    {
        public static object FreqValidMax { get; set; }
        public static object FreqValidMin { get; set; }
        public static string lteNumInputChannels { get; set; }
    }
}
