// Stand-in for the host platform's services: RtsaRules (BriroDor.MeasUI.Rtsa).
namespace BriroDor.MeasUI.Rtsa
{
    public class RtsaRules
    {
    }
}
