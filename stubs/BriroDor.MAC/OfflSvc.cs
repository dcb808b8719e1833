// Stand-in for the host platform's measurement engines and signal processing: OfflSvc (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class OfflSvc
    {
    }
}
