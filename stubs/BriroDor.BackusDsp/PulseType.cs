// Stand-in for the host platform's measurement engines and signal processing: PulseType (BriroDor.BackusDsp).
namespace BriroDor.BackusDsp
{
    public enum PulseType
    {
        SegmentedCapture,
    }
}
