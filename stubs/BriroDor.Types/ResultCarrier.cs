// Stand-in for the host platform's data model: ResultCarrier (BriroDor.Types).
namespace BriroDor.Types
{
    public class ResultCarrier
    {
    }
}
