// Stand-in for the host platform's measurement engines and signal processing: IArrayManagerObserver (BriroDor.MAC).
namespace BriroDor.MAC
{
    public interface IArrayManagerObserver
    {
    }
}
