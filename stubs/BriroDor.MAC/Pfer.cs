// Stand-in for the host platform's measurement engines and signal processing: Pfer (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Pfer
    {
    }
}
