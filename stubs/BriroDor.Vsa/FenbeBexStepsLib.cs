// Stand-in for the host platform's VSA engine: FenbeBexStepsLib (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class FenbeBexStepsLib
    {
        public class ICounter
        {
        }
    }
}
