// Stand-in for the host platform's data model: BerOperationType (BriroDor.Types).
namespace BriroDor.Types
{
    public class BerOperationType
    {
    }
}
