// Stand-in for the host platform's data model: AutoMan (BriroDor.InstInterfaces), automatic or
// manual coupling of a setting.
namespace BriroDor.InstInterfaces
{
    public enum AutoMan
    {
        Auto = 0,
        Man = 1,
        Automatic = Auto,
        Manual = Man,
    }
}
