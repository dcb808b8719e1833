// Stand-in for the host platform's services: IsPausing (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class IsPausing
    {
        public static bool Value { get; set; }
        public static event global::System.EventHandler DataTouched;
        public static event global::System.EventHandler ValueChanged;
    }
}
