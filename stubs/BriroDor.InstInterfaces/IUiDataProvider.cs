// Stand-in for the host platform's data model: IUiDataProvider (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IUiDataProvider<T>
    {
        void Attach(object p0, object p1);
        void Detach(object p0);
        object Data { get; set; }
    }
}
