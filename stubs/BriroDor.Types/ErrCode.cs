// Stand-in for the host platform's data model: ErrCode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ErrCode
    {
        ERR_SETTING_CONFL,
    }
}
