// Stand-in for the host platform's data model: PreAdjustAttenMethod (BriroDor.Types).
namespace BriroDor.Types
{
    public enum PreAdjustAttenMethod
    {
    }
}
