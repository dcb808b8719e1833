// Stand-in for the host platform's services: Unit (Keysight.SAPhysics).
namespace Keysight.SAPhysics
{
    public class Unit
    {
        public static double Second(int p0) { return default; }
    }
}
