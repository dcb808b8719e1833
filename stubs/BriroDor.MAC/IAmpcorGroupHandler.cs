// Stand-in for the host platform's measurement engines and signal processing: IAmpcorGroupHandler (BriroDor.MAC).
namespace BriroDor.MAC
{
    public interface IAmpcorGroupHandler
    {
    }
}
