// Stand-in for the host platform's physics and hardware layer: DisposableBase (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class DisposableBase : System.IDisposable
    {
        private bool _disposed;
        public void Dispose()
        {
            if (_disposed) return;
            Dispose(true);
            _disposed = true;
            System.GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing) { }
    }
}
