// Stand-in for the host platform's VSA engine: FenbeBexStepsLib (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class FenbeBexStepsLib
    {
        public interface ICounter
        {
            int CounterMarker { get; }
            bool CounterEnable { get; set; }
        }
    }
}
