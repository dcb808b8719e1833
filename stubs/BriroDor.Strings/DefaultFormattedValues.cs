// Stand-in for the host platform's services: DefaultFormattedValues (BriroDor.Strings).
namespace BriroDor.Strings
{
    public class DefaultFormattedValues
    {
        public const string TIME = "TIME";
        public const string POWER = "POWER";
        public const string POWER2 = "POWER2";
    }
}
