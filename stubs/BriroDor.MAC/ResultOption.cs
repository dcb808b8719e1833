// Stand-in for the host platform's measurement engines and signal processing: ResultOption (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum ResultOption
    {
    }
}
