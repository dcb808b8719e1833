// Stand-in for the host platform's services: DoubleParameterNameStrings (BriroDor.Application).
namespace BriroDor.Application
{
    public class DoubleParameterNameStrings
    {
        public static string RrcFilterAlpha => nameof(RrcFilterAlpha);
    }
}
