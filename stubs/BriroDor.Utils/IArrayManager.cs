// Stand-in for the host platform's services: IArrayManager (BriroDor.Utils).
namespace BriroDor.Utils
{
    public interface IArrayManager
    {
        void AddParentArrayManagerObserver(global::BriroDor.MAC.IArrayManagerObserver observer);
    }
}
