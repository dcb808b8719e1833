// Stand-in for the host platform's data model: EnumParamPreDefMemberBase (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class EnumParamPreDefMemberBase<T1, T2>
    {
        public EnumParamPreDefMemberBase(bool p0) { }
        public EnumParamPreDefMemberBase(bool p0, object p1) { }
        public EnumParamPreDefMemberBase() { }
    }
}
