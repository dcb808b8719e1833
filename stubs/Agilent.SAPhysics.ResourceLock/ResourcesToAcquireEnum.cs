// Stand-in for the host platform's physics and hardware layer: ResourcesToAcquireEnum (Agilent.SAPhysics.ResourceLock).
namespace Agilent.SAPhysics.ResourceLock
{
    public enum ResourcesToAcquireEnum
    {
        PhysicsExclusive_PreselectorBypass,
        kFastCaptureDataResource,
        kHardwareResource,
        kHardwareFlags,
        kActiveChannelResource,
        Preselector,
        LowBandBypassSwitch,
        ImageProtectSw,
        SW_PRESELECTION,
        Baseband,
        FirmwareManagerProhibitPRTracking,
        CustomFrontEndPres,
    }
}
