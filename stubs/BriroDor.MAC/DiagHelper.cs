// Stand-in for the host platform's measurement engines and signal processing: DiagHelper (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class DiagHelper
    {
    }
}
