// Stand-in for the host platform's physics and hardware layer: DisposableBase (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class DisposableBase
    {
        protected virtual void Dispose(bool disposing) { }
    }
}
