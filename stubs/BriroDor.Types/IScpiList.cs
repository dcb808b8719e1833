// Stand-in for the host platform's data model: IScpiList (BriroDor.Types).
namespace BriroDor.Types
{
    public interface IScpiList
    {
    }
}
