// Stand-in for the host platform's services: DoubleParameterNameStrings (BriroDor.Application).
namespace BriroDor.Application
{
    public class DoubleParameterNameStrings
    {
        public static object RrcFilterAlpha { get; set; }
    }
}
