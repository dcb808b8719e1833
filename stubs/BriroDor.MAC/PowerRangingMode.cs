// Stand-in for the host platform's measurement engines and signal processing: PowerRangingMode (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum PowerRangingMode
    {
    }
}
