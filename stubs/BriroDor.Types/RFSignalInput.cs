// Stand-in for the host platform's data model: RFSignalInput (BriroDor.Types).
namespace BriroDor.Types
{
    public class RFSignalInput
    {
    }
}
