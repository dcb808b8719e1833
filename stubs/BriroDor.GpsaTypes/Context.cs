// Stand-in for the host platform's services: Context (BriroDor.GpsaTypes), the scope inside which COM
// objects are made; there is no COM apartment to enter here, so the scope holds nothing.
namespace BriroDor.GpsaTypes
{
    public class Context : System.IDisposable
    {
        public Context() { }
        public void Dispose() { }
    }
}
