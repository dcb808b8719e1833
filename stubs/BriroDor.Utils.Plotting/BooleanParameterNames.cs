// Stand-in for the host platform's services: BooleanParameterNames (BriroDor.Utils.Plotting).
namespace BriroDor.Utils.Plotting
{
    public class BooleanParameterNames
    {
    }
}
