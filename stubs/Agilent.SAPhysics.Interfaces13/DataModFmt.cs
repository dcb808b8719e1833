// Stand-in for the host platform's physics and hardware layer: DataModFmt (Agilent.SAPhysics.Interfaces13).
namespace Agilent.SAPhysics.Interfaces13
{
    public enum DataModFmt
    {
        BPSK,
        QAM1024,
        QAM16,
        QAM256,
        QAM64,
        QPSK,
    }
}
