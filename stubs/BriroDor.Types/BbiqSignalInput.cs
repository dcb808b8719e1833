// Stand-in for the host platform's data model: BbiqSignalInput (BriroDor.Types).
namespace BriroDor.Types
{
    public class BbiqSignalInput
    {
    }
}
