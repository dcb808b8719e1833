// Stand-in for the host platform's data model: WlanHeLtfSize (BriroDor.Types).
namespace BriroDor.Types
{
    public class WlanHeLtfSize
    {
    }
}
