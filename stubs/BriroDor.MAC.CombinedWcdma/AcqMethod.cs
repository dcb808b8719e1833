// Stand-in for the host platform's measurement engines and signal processing: AcqMethod (BriroDor.MAC.CombinedWcdma).
namespace BriroDor.MAC.CombinedWcdma
{
    public enum AcqMethod
    {
        Speed,
        OneFrame,
        Range,
    }
}
