// Stand-in for the host platform's measurement engines and signal processing: ChannelFilterShapeEnum (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum ChannelFilterShapeEnum
    {
        SquareRrc,
        Square,
        Nyquist,
        RootNyquist,
        FlatTopGaussian,
        Gaussian,
        Square10,
        RootRaisedCosine,
        Normal,
        Gauss,
        Flat,
    }
}
