// Stand-in for the host platform's VSA engine: IAcpResultBarDataCollectionHolder (BriroDor.Vsa.Interfaces).
namespace BriroDor.Vsa.Interfaces
{
    public interface IAcpResultBarDataCollectionHolder
    {
    }
}
