// Stand-in for the host platform's physics and hardware layer: SAWindowsMessages (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class SAWindowsMessages
    {
        public static void LoadingApplicationMessage() { }
    }
}
