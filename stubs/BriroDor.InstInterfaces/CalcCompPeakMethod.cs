// Stand-in for the host platform's data model: CalcCompPeakMethod (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class CalcCompPeakMethod
    {
    }
}
