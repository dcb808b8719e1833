// Stand-in for the host platform's services: ComponentResourceManager (System.Resources).
namespace System.Resources
{
    public class ComponentResourceManager
    {
        public object GetObject(string a0) => default;
        public ComponentResourceManager(global::System.Type a0) { }
        public ComponentResourceManager() { }
    }
}
