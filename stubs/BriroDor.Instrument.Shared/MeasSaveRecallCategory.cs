// Stand-in for the host platform's physics and hardware layer: MeasSaveRecallCategory (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum MeasSaveRecallCategory
    {
        AcpSettings,
        MeasGlobal,
        None,
    }
}
