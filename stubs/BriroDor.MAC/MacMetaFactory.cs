// Stand-in for the host platform's measurement engines: MacMetaFactory (BriroDor.MAC) hands out the engine factory.
namespace BriroDor.MAC
{
    public class MacMetaFactory
    {
        public static MacFactory Create() => new MacFactory();
    }
}
