// Stand-in for the host platform's measurement engines and signal processing: RadioStandardPvT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class RadioStandardPvT
    {
    }
}
