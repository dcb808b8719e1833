// Stand-in for the host platform's physics and hardware layer: IbspEnums (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class IbspEnums
    {
        public enum AverageModeSelection
        {
            Linear_Volt,
            Log_Vs_Log,
        }
        public enum AverageTypeSelection
        {
            Average,
            Max,
            Min,
            Normal,
        }
        public enum DetectType
        {
        }
        public enum ErrorStatus
        {
            ErrCfCantDividedByMHz,
            ErrCodewordTooShort,
            ErrContinueSearchPreambleIfEDRUnsupported,
            ErrContinueSearchPreambleIfOffsetSynchExist,
            ErrEdrUnsupport,
            ErrFreqOutOfRange,
            ErrHeaderByPassHecFailP_OR_Len3Or4or27,
            ErrHeaderTooShort,
            ErrPayloadDataPatternUnexpected,
            ErrPayloadTooShort,
            ErrPreambleHoramSyncwordNotDetected,
            ErrPreambleNotFond,
            ErrPreambleSweepOutput,
            ErrPreambleTooShort,
            ErrTxBurstNotFound,
            NoErr,
        }
        public enum MeasureMethod
        {
        }
    }
}
