// Stand-in for the host platform's measurement engines and signal processing: Cdp1xEvdoDownlink (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Cdp1xEvdoDownlink
    {
    }
}
