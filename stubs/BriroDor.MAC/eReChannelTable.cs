// Stand-in for the host platform's measurement engines and signal processing: eReChannelTable (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class eReChannelTable
    {
    }
}
