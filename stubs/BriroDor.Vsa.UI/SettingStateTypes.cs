// Stand-in for the host platform's VSA engine: SettingStateTypes (BriroDor.Vsa.UI).
namespace BriroDor.Vsa.UI
{
    public enum SettingStateTypes
    {
        None,
        All,
    }
}
