// Stand-in for the host platform's services: EnumAnalysisTimeSlot (BriroDor.CSP.ImplementationExtensions).
namespace BriroDor.CSP.ImplementationExtensions
{
    public class EnumAnalysisTimeSlot
    {
    }
}
