// Stand-in for the host platform's VSA engine: InstrumentType (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public enum InstrumentType
    {
        MeasurementHardware,
    }
}
