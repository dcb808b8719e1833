// Stand-in for the host platform's physics and hardware layer: the acquisition status service (IAcqStatusNotifier) that the
// instrument services hold; it keeps whether an acquisition is sweeping.
namespace BriroDor.Instrument.Shared
{
    public class AcqStatusNotifier : IAcqStatusNotifier
    {
        public bool SweepingState { get; set; }
    }
}
