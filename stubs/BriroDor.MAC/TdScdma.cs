// Stand-in for the host platform's measurement engines and signal processing: TdScdma (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class TdScdma
    {
    }
}
