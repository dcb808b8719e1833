// Stand-in for the host platform's data model: IValidUiDataProvider (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IValidUiDataProvider<T>
    {
    }
}
