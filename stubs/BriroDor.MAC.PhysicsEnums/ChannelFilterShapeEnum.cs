// Stand-in for the host platform's measurement engines and signal processing: ChannelFilterShapeEnum (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum ChannelFilterShapeEnum
    {
        Normal,
        RootRaisedCosine,
        Square10,
        Gaussian,
        FlatTopGaussian,
        RootNyquist,
        Nyquist,
        Square,
        SquareRrc,
        Gauss,
        Flat,
        Rectangular,
        FLATTOP,
        RaisedCosine1,
    }
}
