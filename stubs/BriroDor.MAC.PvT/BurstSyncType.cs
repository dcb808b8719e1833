// Stand-in for the host platform's measurement engines and signal processing: BurstSyncType (BriroDor.MAC.PvT).
namespace BriroDor.MAC.PvT
{
    public enum BurstSyncType
    {
        BurstSyncNonTscSync,
        BurstSyncTscSync,
        BurstSyncRfImpulse,
        RfPowerSync,
        ModSyncWithGMSKBasis,
        RFAmptd,
        None,
        RampSync,
        Slot,
        Selective,
        Normal,
        ManualPredefined,
        SimpleAuto,
        TimeSlotEnable,
        Trig,
        PredictedBurstSync,
    }
}
