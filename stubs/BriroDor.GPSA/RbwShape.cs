// Stand-in for the host platform's services: RbwShape (BriroDor.GPSA), the resolution bandwidth filter shapes. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum RbwShape
    {
        Chan,
        Channel,
        Cispr,
        FFT,
        Flat,
        FlatTop,
        Flattop,
        Flattop2,
        Flattop43,
        GAUSSIAN,
        Gaussian,
        IF5,
        KaiserBessel_30dB,
        KaiserBessel_44dB,
        Normal,
        PeakChannel,
        Rrc,
        Sweep,
    }
}
