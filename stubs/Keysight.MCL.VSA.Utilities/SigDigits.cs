// Stand-in for the host platform's services: SigDigits (Keysight.MCL.VSA.Utilities).
namespace Keysight.MCL.VSA.Utilities
{
    public class SigDigits
    {
        public const int kdigits10 = 10;
        public const int kdigits11 = 11;
    }
}
