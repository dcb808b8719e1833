// Stand-in for the host platform's data model: VSA_SystemSettingType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum VSA_SystemSettingType
    {
        CHANNEL_BUT_NOT_VIEW_SPECIFIC,
    }
}
