// Stand-in for the host platform's VSA engine: NameStringVsa (BriroDor.Vsa.LTE).
namespace BriroDor.Vsa.LTE
{
    public class NameStringVsa
    {
    }
}
