// Stand-in for the host platform's services: SequenceTypeEnum (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum SequenceTypeEnum
    {
    }
}
