// Stand-in for the host platform's measurement engines and signal processing: IMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public interface IMac
    {
        void AddParentArrayManagerObserver(BriroDor.MAC.ArrayManagerObserver observer);
    }
}
