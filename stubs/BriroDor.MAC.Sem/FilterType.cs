// Stand-in for the host platform's measurement engines and signal processing: FilterType (BriroDor.MAC.Sem).
namespace BriroDor.MAC.Sem
{
    public enum FilterType
    {
        Gaussian,
        Flattop,
        Gauss,
    }
}
