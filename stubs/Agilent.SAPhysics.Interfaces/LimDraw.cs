// Stand-in for the host platform's physics and hardware layer: LimDraw (Agilent.SAPhysics.Interfaces).
namespace Agilent.SAPhysics.Interfaces
{
    public class LimDraw
    {
        public static int Ref { get; set; }
    }
}
