// Stand-in for the host platform's measurement engines and signal processing: InstigationDepInfo (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class InstigationDepInfo
    {
    }
}
