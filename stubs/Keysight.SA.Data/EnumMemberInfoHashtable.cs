// Stand-in for the host platform's data model: EnumMemberInfoHashtable (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class EnumMemberInfoHashtable
    {
    }
}
