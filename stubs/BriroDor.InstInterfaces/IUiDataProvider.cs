// Stand-in for the host platform's data model: IUiDataProvider (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IUiDataProvider<T>
    {
    }
}
