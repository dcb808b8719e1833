// Stand-in for the host platform's VSA engine: FStateWrapper (BriroDor.Vsa.Data).
namespace BriroDor.Vsa.Data
{
    public class FStateWrapper
    {
        // The kinds of value a wrapped state holds.
        public enum FStateType
        {
        }
    }
}
