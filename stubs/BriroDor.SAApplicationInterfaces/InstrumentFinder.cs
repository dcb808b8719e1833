// Stand-in for the host platform's services: InstrumentFinder (BriroDor.SAApplicationInterfaces).
namespace BriroDor.SAApplicationInterfaces
{
    public class InstrumentFinder : System.IDisposable
    {
        // No instrument bus is attached here, so a search finds nothing.
        public string[] FindResources(string pattern) => new string[0];
        public void Dispose() { }
    }
}
