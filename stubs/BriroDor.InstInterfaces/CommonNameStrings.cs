// Stand-in for the host platform's data model: CommonNameStrings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class CommonNameStrings
    {
        // The key of the centre frequency in a measurement's dictionary.
        public const string CenterFrequency = "Center Frequency";
        public const string IntegBw = "IntegBw";
    }
}
