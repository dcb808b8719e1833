// Stand-in for the host platform's measurement engines and signal processing: DataModFmt (BriroDor.MAC.ModAccuracyBebopHandler).
namespace BriroDor.MAC.ModAccuracyBebopHandler
{
    public class DataModFmt
    {
    }
}
