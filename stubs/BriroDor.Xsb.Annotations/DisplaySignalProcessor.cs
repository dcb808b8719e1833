// Stand-in for the host platform's services: DisplaySignalProcessor (BriroDor.Xsb.Annotations).
namespace BriroDor.Xsb.Annotations
{
    public class DisplaySignalProcessor
    {
    }
}
