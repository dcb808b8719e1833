// Stand-in for the host platform's VSA engine: FormatStrings (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class FormatStrings
    {
    }
}
