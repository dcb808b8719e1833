// Stand-in for the host platform's data model: Strings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class Strings
    {
        public const string DefaultFormattedValues = "DefaultFormattedValues";
        public const string Formats = "Formats";
        public const string Suffixes = "Suffixes";
    }
}
