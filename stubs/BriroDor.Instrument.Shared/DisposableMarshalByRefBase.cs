// Stand-in for the host platform's physics and hardware layer: DisposableMarshalByRefBase (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class DisposableMarshalByRefBase : global::System.MarshalByRefObject, global::System.IDisposable
    {
        public virtual void Dispose() { }
    }
}
