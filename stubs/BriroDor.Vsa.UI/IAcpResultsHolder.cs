// Stand-in for the host platform's VSA engine: IAcpResultsHolder (BriroDor.Vsa.UI).
namespace BriroDor.Vsa.UI
{
    public interface IAcpResultsHolder
    {
    }
}
