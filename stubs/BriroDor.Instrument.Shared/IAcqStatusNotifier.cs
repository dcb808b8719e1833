// Stand-in for the host platform's physics and hardware layer: IAcqStatusNotifier (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public interface IAcqStatusNotifier
    {
        bool SweepingState { get; set; }
    }
}
