// Stand-in for the host platform's physics and hardware layer: AppName (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class AppName
    {
        public static string GPSA => nameof(GPSA);
    }
}
