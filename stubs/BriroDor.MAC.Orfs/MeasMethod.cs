// Stand-in for the host platform's measurement engines and signal processing: MeasMethod (BriroDor.MAC.Orfs).
namespace BriroDor.MAC.Orfs
{
    public enum MeasMethod
    {
    }
}
