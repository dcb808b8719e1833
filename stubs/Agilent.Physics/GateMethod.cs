// Stand-in for the host platform's physics and hardware layer: GateMethod (Agilent.Physics).
namespace Agilent.Physics
{
    public enum GateMethod
    {
        Fft,
        BucketsSwept,
        Swept,
        FFT,
        kGateMethodLO,
        Lo,
        Video,
        Log,
        LowBwSwp,
        Discard,
        Accumulated,
        SteppedBuckets,
        Tracking,
        Gated,
        adc,
        swept,
        fft,
        Fast,
        LO,
        None,
        Sweptbuckets,
        Time,
    }
}
