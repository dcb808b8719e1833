// Stand-in for the host platform's data model: LimitControlMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum LimitControlMode
    {
    }
}
