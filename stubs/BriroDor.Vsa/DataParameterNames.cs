// Stand-in for the host platform's VSA engine: DataParameterNames (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class DataParameterNames
    {
    }
}
