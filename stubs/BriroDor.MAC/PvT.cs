// Stand-in for the host platform's measurement engines and signal processing: the PvT engine (BriroDor.MAC), with its types.
namespace BriroDor.MAC
{
    public class PvT
    {
        public enum BurstSyncType
        {
            BurstSyncRfImpulse,
            BurstSyncNonTscSync,
            BurstSyncTscSync,
            None,
            PredictedBurstSync,
            SimpleAuto,
            ManualPredefined,
            RampSync,
            RfPowerSync,
            ModSyncWithGMSKBasis,
            Trig,
            TimeSlotEnable,
            Normal,
            Slot,
            Selective,
            RFAmptd,
        }
        public enum GsmPvtCustomMaskType
        {
            SpecificTimeSlot,
            Normal,
        }
    }
}
