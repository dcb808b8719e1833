// Stand-in for the host platform's physics and hardware layer: LogicalOptionIds (Agilent.SAPhysics.IQPairs).
namespace Agilent.SAPhysics.IQPairs
{
    public class LogicalOptionIds
    {
        public static string Pulse2 { get; set; }
    }
}
