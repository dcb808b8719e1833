// Stand-in for the host platform's measurement engines and signal processing: IArrayManagerObserverImpl (BriroDor.MAC).
namespace BriroDor.MAC
{
    public interface IArrayManagerObserverImpl
    {
    }
}
