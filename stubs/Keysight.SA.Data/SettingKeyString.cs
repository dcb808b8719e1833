// Stand-in for the host platform's data model: SettingKeyString (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SettingKeyString
    {
    }
}
