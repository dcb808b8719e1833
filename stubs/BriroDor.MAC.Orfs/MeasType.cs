// Stand-in for the host platform's measurement engines and signal processing: MeasType (BriroDor.MAC.Orfs).
namespace BriroDor.MAC.Orfs
{
    public enum MeasType
    {
        OFFSwitching,
        Offset,
        Modulation,
        ModAndTransient,
        Transient,
        FullFrameMod,
        ModOnly,
        Both,
        Trans,
        Mod,
        Adaptive,
    }
}
