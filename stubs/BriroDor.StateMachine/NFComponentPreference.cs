// Stand-in for the host platform's services: NFComponentPreference (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class NFComponentPreference
    {
        public static object Preferred { get; set; }
    }
}
