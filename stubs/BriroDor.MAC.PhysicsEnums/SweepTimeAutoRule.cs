// Stand-in for the host platform's measurement engines and signal processing: SweepTimeAutoRule (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum SweepTimeAutoRule
    {
        Accuracy,
        Accy,
        Norm,
        Normal,
        FFT,
    }
}
