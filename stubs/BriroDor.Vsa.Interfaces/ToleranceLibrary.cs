// Stand-in for the host platform's VSA engine: ToleranceLibrary (BriroDor.Vsa.Interfaces).
namespace BriroDor.Vsa.Interfaces
{
    public class ToleranceLibrary
    {
    }
}
