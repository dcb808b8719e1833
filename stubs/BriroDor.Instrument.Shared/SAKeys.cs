// Stand-in for the host platform's physics and hardware layer: SAKeys (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class SAKeys
    {
        public static string Curves => nameof(Curves);
    }
}
