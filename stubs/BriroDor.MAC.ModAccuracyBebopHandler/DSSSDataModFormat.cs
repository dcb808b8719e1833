// Stand-in for the host platform's measurement engines and signal processing: DSSSDataModFormat (BriroDor.MAC.ModAccuracyBebopHandler).
namespace BriroDor.MAC.ModAccuracyBebopHandler
{
    public enum DSSSDataModFormat
    {
    }
}
