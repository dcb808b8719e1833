// Stand-in for the host platform's data model: XRefPositionIQ (BriroDor.Types).
namespace BriroDor.Types
{
    public class XRefPositionIQ
    {
    }
}
