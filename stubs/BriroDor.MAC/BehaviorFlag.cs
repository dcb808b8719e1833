// Stand-in for the host platform's measurement engines and signal processing: BehaviorFlag (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class BehaviorFlag
    {
    }
}
