// Stand-in for the host platform's data model: IArrayManagerMeas (BriroDor.Types).
namespace BriroDor.Types
{
    public interface IArrayManagerMeas<T>
    {
    }
}
