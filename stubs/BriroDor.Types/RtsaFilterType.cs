// Stand-in for the host platform's data model: RtsaFilterType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum RtsaFilterType
    {
        eRtsaFilterGaussian,
        eRtsaFilterFlatTop,
        eRtsaFilterBlackmanharris,
        eRtsaFilterRectangular,
        eRtsaFilterHanning,
        eRtsaFilterKaiser,
        Gaussian,
        Gaussian50Mhz,
    }
}
