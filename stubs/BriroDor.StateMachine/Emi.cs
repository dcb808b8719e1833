// Stand-in for the host platform's services: Emi (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class Emi
    {
        public static object Data { get; set; }
    }
}
