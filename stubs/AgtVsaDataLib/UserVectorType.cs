// Stand-in for the host platform's VSA engine: UserVectorType (AgtVsaDataLib).
namespace AgtVsaDataLib
{
    public enum UserVectorType
    {
        Output,
    }
}
