// Stand-in for the host platform's VSA engine: DisplaySystem (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class DisplaySystem
    {
    }
}
