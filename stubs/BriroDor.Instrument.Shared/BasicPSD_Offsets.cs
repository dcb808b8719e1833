// Stand-in for the host platform's physics and hardware layer: BasicPSD_Offsets (BriroDor.Instrument.Shared), the spectral density offsets, by their index.
namespace BriroDor.Instrument.Shared
{
    public enum BasicPSD_Offsets
    {
        OffsetA,
        OffsetB,
        OffsetC,
        OffsetD,
        OffsetE,
        OffsetF,
    }
}
