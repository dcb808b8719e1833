// Stand-in for the host platform's measurement engines and signal processing: TdEvm (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class TdEvm
    {
    }
}
