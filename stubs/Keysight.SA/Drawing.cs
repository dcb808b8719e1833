// Stand-in for the host platform's services: Drawing (Keysight.SA).
namespace Keysight.SA
{
    public class Drawing
    {
    }
}
