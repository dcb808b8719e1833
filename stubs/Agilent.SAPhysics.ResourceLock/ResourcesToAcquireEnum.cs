// Stand-in for the host platform's physics and hardware layer: ResourcesToAcquireEnum (Agilent.SAPhysics.ResourceLock).
namespace Agilent.SAPhysics.ResourceLock
{
    public enum ResourcesToAcquireEnum
    {
        LowBandBypassSwitch,
        SW_PRESELECTION,
        Preselector,
        PhysicsExclusive_PreselectorBypass,
        kActiveChannelResource,
        kHardwareFlags,
        kHardwareResource,
        kFastCaptureDataResource,
        CustomFrontEndPres,
        ImageProtectSw,
        Baseband,
        FirmwareManagerProhibitPRTracking,
    }
}
