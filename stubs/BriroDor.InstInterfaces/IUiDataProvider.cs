// Stand-in for the host platform's data model: IUiDataProvider (BriroDor.InstInterfaces), a piece of
// data for the screen that tells the handlers attached to it (on the given dispatcher) when it changes.
namespace BriroDor.InstInterfaces
{
    public interface IUiDataProvider<out T>
    {
        T Data { get; }
        void Attach(System.EventHandler handler, object dispatcher);
        void Detach(System.EventHandler handler);
    }
}
