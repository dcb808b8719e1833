// Stand-in for the host platform's measurement engines and signal processing: IFFilterShape (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class IFFilterShape
    {
        public static object FlatTop { get; set; }
    }
}
