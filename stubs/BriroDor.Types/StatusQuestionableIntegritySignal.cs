// Stand-in for the host platform's data model: StatusQuestionableIntegritySignal (BriroDor.Types).
namespace BriroDor.Types
{
    public class StatusQuestionableIntegritySignal
    {
        public static readonly global::BriroDor.Application.StatusBit SyncError = new global::BriroDor.Application.StatusBit("SyncError");
        public const string DemodError = "DemodError";
        public const string BurstNotFound = "BurstNotFound";
        public const string TimingError = "TimingError";
        public const string FreqOutOfRange = "FreqOutOfRange";
        public const string SlotError = "SlotError";
    }
}
