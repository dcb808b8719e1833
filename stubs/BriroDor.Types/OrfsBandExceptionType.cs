// Stand-in for the host platform's data model: OrfsBandExceptionType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum OrfsBandExceptionType
    {
        Tx,
    }
}
