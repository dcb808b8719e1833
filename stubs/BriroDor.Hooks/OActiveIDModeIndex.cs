// Stand-in for the host platform's services: OActiveIDModeIndex (BriroDor.Hooks).
namespace BriroDor.Hooks
{
    public class OActiveIDModeIndex
    {
        public static int OActiveIDModeIndex_AutoOff { get; set; }
        public static int OActiveIDModeIndex_UserEntryAndTstReport { get; set; }
    }
}
