// Stand-in for the host platform's services: SweepSpec (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class SweepSpec
    {
        public static object DataSourceType { get; set; }
        public static object SimulationType { get; set; }
    }
}
