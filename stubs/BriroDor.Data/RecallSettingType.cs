// Stand-in for the host platform's data model: RecallSettingType (BriroDor.Data).
namespace BriroDor.Data
{
    public enum RecallSettingType
    {
        None,
        UserFile,
    }
}
