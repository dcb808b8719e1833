// Stand-in for the host platform's measurement engines and signal processing: TunedRfLvl (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class TunedRfLvl
    {
    }
}
