// Stand-in for the host platform's measurement engines and signal processing: EscDepFactory (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class EscDepFactory
    {
        public static void AddDeps(object dependencyResolver, object dataDictionary) { }
    }
}
