// Stand-in for the host platform's data model: FilterType (BriroDor.MAC.AclrEnum).
namespace BriroDor.MAC.AclrEnum
{
    public enum FilterType
    {
        FLATTOP,
        GAUSSIAN,
        FlatTop,
        RootRaisedCosine,
        Gaussian,
        Flattop,
        Normal,
        RectangularAndGaussian,
    }
}
