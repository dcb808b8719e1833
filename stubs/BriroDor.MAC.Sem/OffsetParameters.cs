// Stand-in for the host platform's measurement engines and signal processing: OffsetParameters (BriroDor.MAC.Sem).
namespace BriroDor.MAC.Sem
{
    public class OffsetParameters
    {
    }
}
