// Stand-in for the host platform's physics and hardware layer: DataModFmtType (BriroDor.Instrument.InstrumentShared).
namespace BriroDor.Instrument.InstrumentShared
{
    public enum DataModFmtType
    {
        BPSK,
        QAM16,
        QAM64,
        QPSK,
    }
}
