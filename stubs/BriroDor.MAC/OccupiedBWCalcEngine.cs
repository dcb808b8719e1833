// Stand-in for the host platform's measurement engines and signal processing: OccupiedBWCalcEngine (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class OccupiedBWCalcEngine
    {
    }
}
