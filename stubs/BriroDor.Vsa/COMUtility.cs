// Stand-in for the host platform's VSA engine: COMUtility (BriroDor.Vsa), helpers for the engine's COM objects.
namespace BriroDor.Vsa
{
    public class COMUtility
    {
        // A scope in which the engine's COM objects are created; there is no COM apartment to enter here.
        public sealed class Context : System.IDisposable
        {
            public void Dispose() { }
        }
    }
}
