// Stand-in for the host platform's measurement engines and signal processing: AmpcorGroupUtil (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class AmpcorGroupUtil
    {
    }
}
