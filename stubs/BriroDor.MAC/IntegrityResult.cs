// Stand-in for the host platform's measurement engines and signal processing: IntegrityResult (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class IntegrityResult
    {
    }
}
