// Stand-in for the host platform's data model: GsmBtsClass (BriroDor.Types).
namespace BriroDor.Types
{
    public class GsmBtsClass
    {
    }
}
