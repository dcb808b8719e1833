// Stand-in for the host platform's measurement engines and signal processing: CustomOfdm (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class CustomOfdm
    {
    }
}
