// Stand-in for the host platform's data model: CommonNameStrings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class CommonNameStrings
    {
        public const string CenterFrequency = "CenterFrequency";
        public const string IntegBw = "IntegBw";
    }
}
