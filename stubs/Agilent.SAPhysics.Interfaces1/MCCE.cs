// Stand-in for the host platform's physics and hardware layer: MCCE (Agilent.SAPhysics.Interfaces1).
namespace Agilent.SAPhysics.Interfaces1
{
    public class MCCE
    {
        public static string AVERAGE_TYPE { get; set; }
    }
}
