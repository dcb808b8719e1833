// Stand-in for the host platform's services: SigDigits (Keysight.MCL.VSA.Utilities).
namespace Keysight.MCL.VSA.Utilities
{
    public class SigDigits
    {
        public const string kdigits10 = "kdigits10";
        public const string kdigits11 = "kdigits11";
    }
}
