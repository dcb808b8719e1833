// Stand-in for the host platform's data model: IValidUiDataProvider (BriroDor.InstInterfaces), a UI
// data provider that also says whether its data is valid.
namespace BriroDor.InstInterfaces
{
    public interface IValidUiDataProvider<out T> : IUiDataProvider<T>
    {
        bool IsValid { get; }
    }
}
