// Stand-in for the host platform's VSA engine: HardwareInstrumentInfo (BriroDor.Vsa), what the engine
// knows of one instrument of the hardware configuration; it refuses to be read once disposed.
namespace BriroDor.Vsa
{
    public abstract class HardwareInstrumentInfo : System.IDisposable
    {
        private bool _disposed;
        public abstract int Slot { get; }
        public abstract string Name { get; }
        public abstract InstrumentId Id { get; }
        public abstract bool IsSimulated { get; }
        public abstract BriroDor.VsaInternal.InstrumentModelId ModelId { get; }
        public abstract string Model { get; }
        public abstract int Priority { get; }
        public abstract string Options { get; }
        protected void ThrowIfDisposed() { if (_disposed) throw new System.ObjectDisposedException(GetType().Name); }
        public void Dispose() { _disposed = true; }
    }
}
