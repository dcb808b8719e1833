// Stand-in for the host platform's data model: DUTTypes (BriroDor.Types).
namespace BriroDor.Types
{
    public class DUTTypes
    {
    }
}
