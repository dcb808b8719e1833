// Stand-in for the host platform's services: DoubleParameterNames (BriroDor.Utils.Plotting).
namespace BriroDor.Utils.Plotting
{
    public class DoubleParameterNames
    {
    }
}
