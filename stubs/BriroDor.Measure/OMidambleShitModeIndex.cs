// Stand-in for the host platform's services: OMidambleShitModeIndex (BriroDor.Measure).
namespace BriroDor.Measure
{
    public class OMidambleShitModeIndex
    {
        public static int OMidambleShitModeIndex_AutoOff { get; set; }
        public static int OMidambleShitModeIndex_UserEntry { get; set; }
    }
}
