// Stand-in for the host platform's VSA engine: COMUtility (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class COMUtility
    {
    }
}
