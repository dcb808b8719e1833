// Stand-in for the host platform's data model: MeasDomainType (BriroDor.Types).
namespace BriroDor.Types
{
    public class MeasDomainType
    {
    }
}
