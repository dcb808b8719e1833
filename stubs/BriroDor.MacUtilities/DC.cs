// Stand-in for the host platform's measurement engines and signal processing: DC (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public class DC
    {
        public static class NameStrings
        {
            public const string IFRBW = "IF RBW";
        }
    }
}
