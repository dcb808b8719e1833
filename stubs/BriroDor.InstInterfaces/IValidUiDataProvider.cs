// Stand-in for the host platform's data model: IValidUiDataProvider (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IValidUiDataProvider<T>
    {
        void Attach(object p0, object p1);
        void Detach(object p0);
        object Data { get; set; }
        bool IsValid { get; set; }
    }
}
