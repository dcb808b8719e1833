// Stand-in for the host platform's measurement engines and signal processing: ArrayManagerObserver (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ArrayManagerObserver
    {
    }
}
