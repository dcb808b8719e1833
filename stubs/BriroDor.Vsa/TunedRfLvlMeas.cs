// Stand-in for the host platform's VSA engine: TunedRfLvlMeas (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class TunedRfLvlMeas
    {
    }
}
