// Stand-in for the host platform's data model: StatusOperation (BriroDor.Types).
namespace BriroDor.Types
{
    public class StatusOperation
    {
    }
}
