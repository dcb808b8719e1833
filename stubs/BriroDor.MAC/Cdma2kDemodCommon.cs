// Stand-in for the host platform's measurement engines and signal processing: Cdma2kDemodCommon (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Cdma2kDemodCommon
    {
    }
}
