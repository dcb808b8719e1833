// Stand-in for the host platform's measurement engines and signal processing: OffsetParameter (BriroDor.MAC.Sem).
namespace BriroDor.MAC.Sem
{
    public class OffsetParameter
    {
    }
}
