// Stand-in for the host platform's data model: YRefPositionIQ (BriroDor.Types).
namespace BriroDor.Types
{
    public class YRefPositionIQ
    {
    }
}
