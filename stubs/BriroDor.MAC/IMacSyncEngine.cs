// Stand-in for the host platform's measurement engines and signal processing: IMacSyncEngine (BriroDor.MAC).
namespace BriroDor.MAC
{
    public interface IMacSyncEngine
    {
    }
}
