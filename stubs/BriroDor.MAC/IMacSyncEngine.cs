// Stand-in for the host platform's measurement engines and signal processing: IMacSyncEngine (BriroDor.MAC).
namespace BriroDor.MAC
{
    public interface IMacSyncEngine
    {
        void AddParentArrayManagerObserver(object p0);
        object Dispose();
        bool Execute();
        System.Collections.IDictionary Variables { get; set; }
        object WrappedEngine { get; set; }
        System.Type WrappedEngineType { get; set; }
    }
}
