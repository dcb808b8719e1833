// Stand-in for the host platform's VSA engine: StateRecallType (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public enum StateRecallType
    {
        Required,
    }
}
