// Stand-in for the host platform's data model: EnumMemberInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class EnumMemberInfo
    {
    }
}
