// Stand-in for the host platform's services: Visualization (Keysight.SA).
namespace Keysight.SA
{
    public class Visualization
    {
    }
}
