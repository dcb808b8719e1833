// Stand-in for the host platform's measurement engines and signal processing: IbspSweep (BriroDor.MAC.Ibsp).
namespace BriroDor.MAC.Ibsp
{
    public class IbspSweep
    {
    }
}
