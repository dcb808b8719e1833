// Stand-in for the host platform's VSA engine: Signal2Strings (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class Signal2Strings
    {
    }
}
