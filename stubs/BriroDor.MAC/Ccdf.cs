// Stand-in for the host platform's measurement engines and signal processing: Ccdf (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Ccdf
    {
    }
}
