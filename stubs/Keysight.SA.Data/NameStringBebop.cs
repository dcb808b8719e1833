// Stand-in for the host platform's data model: NameStringBebop (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NameStringBebop
    {
        public const string FreqValidMax = "FreqValidMax";
        public const string FreqValidMin = "FreqValidMin";
        public static string lteNumInputChannels { get; set; }
    }
}
