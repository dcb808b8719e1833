// Stand-in for the host platform's data model: ISAResourceManager (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ISAResourceManager
    {
        public string GetMessage(string p0) { return default(string); }
        public object GetMessage(string p0, object p1) { return default(object); }
    }
}
