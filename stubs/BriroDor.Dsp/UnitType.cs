// Stand-in for the host platform's measurement engines and signal processing: UnitType (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class UnitType
    {
    }
}
