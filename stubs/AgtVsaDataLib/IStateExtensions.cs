// Stand-in for the host platform's VSA engine: the accessor forms of IState's indexed
// properties (AgtVsaDataLib), written over the members every IState has.
namespace AgtVsaDataLib
{
    public static class IStateExtensions
    {
        public static object get_Item(this IState state, string key) { return state[key]; }
        public static void set_Item(this IState state, string key, object value) { state[key] = value; }
        public static string SubKey(this IState state, string key, string subKey, int index) { return state.get_SubKey(key, subKey, index); }
        public static long AccessPointer(this IState state, string key) { return state.get_AccessPointer(key); }
    }
}
