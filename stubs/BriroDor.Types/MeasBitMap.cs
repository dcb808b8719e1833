// Stand-in for the host platform's data model: MeasBitMap (BriroDor.Types).
namespace BriroDor.Types
{
    public class MeasBitMap
    {
    }
}
