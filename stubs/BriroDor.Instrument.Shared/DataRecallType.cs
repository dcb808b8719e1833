// Stand-in for the host platform's physics and hardware layer: DataRecallType (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum DataRecallType
    {
        MeasSetup,
        None,
    }
}
