// Stand-in for the host platform's data model: SettingType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum SettingType
    {
        Immediate,
    }
}
