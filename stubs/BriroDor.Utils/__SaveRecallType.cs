// Stand-in for the host platform's services: __SaveRecallType (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum __SaveRecallType
    {
        NoSaveRecall,
        TypeDDemodMeas,
    }
}
