// Stand-in for the host platform's VSA engine: RangeControl (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class RangeControl
    {
    }
}
