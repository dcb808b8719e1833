// Stand-in for the host platform's data model: ISAResourceManager (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ISAResourceManager
    {
        public string GetMessage(string key) { return default(string); }
        public object GetMessage(string key, object p1) { return default(object); }
    }
}
