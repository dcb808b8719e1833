// Stand-in for the host platform's services: OMidambleShitModeIndex (BriroDor.Measure).
namespace BriroDor.Measure
{
    public class OMidambleShitModeIndex
    {
    }
}
