// Stand-in for the host platform's services: Measure (BriroDor.Hooks).
namespace BriroDor.Hooks
{
    public class Measure
    {
    }
}
