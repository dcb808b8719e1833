// Stand-in for the host platform's physics and hardware layer: GateMethod (Agilent.Physics).
namespace Agilent.Physics
{
    public enum GateMethod
    {
        FFT,
        BucketsSwept,
        Fft,
        Swept,
        LO,
        Video,
        None,
        Accumulated,
        Tracking,
        SteppedBuckets,
        Fast,
        swept,
        fft,
        adc,
        Log,
        Lo,
        LowBwSwp,
        Time,
        Sweptbuckets,
        Gated,
        Discard,
        kGateMethodLO,
        Span,
        Analog,
        DigitalNormal,
        DigitalHighSpeed,
        LODS,
        LTE,
    }
}
