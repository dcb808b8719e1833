// Stand-in for the host platform's measurement engines and signal processing: Apd (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Apd
    {
    }
}
