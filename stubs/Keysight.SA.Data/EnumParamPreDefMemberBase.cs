// Stand-in for the host platform's data model: EnumParamPreDefMemberBase (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class EnumParamPreDefMemberBase<T1, T2>
    {
    }
}
