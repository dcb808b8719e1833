// Stand-in for the host platform's measurement engines and signal processing: IFFilterShape (BriroDor.Dsp),
// the shape of the IF filter, numbered as the measurements' own filter shapes (Gaussian 0, flat top 1).
namespace BriroDor.Dsp
{
    public enum IFFilterShape
    {
        Gaussian = 0,
        FlatTop = 1,
    }
}
