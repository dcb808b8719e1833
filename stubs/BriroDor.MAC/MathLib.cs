// Stand-in for the host platform's measurement engines and signal processing: MathLib (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MathLib
    {
    }
}
