// Stand-in for the host platform's services: OMidambleShitPowerModeIndex (BriroDor.Device).
namespace BriroDor.Device
{
    public class OMidambleShitPowerModeIndex
    {
        public static int OMidambleShitPowerModeIndex_AutoOff { get; set; }
        public static int OMidambleShitPowerModeIndex_UserEntryAndEstimation { get; set; }
    }
}
