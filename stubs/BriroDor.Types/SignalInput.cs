// Stand-in for the host platform's data model: SignalInput (BriroDor.Types).
namespace BriroDor.Types
{
    public class SignalInput
    {
    }
}
