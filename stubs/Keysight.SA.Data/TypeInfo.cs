// Stand-in for the host platform's data model: TypeInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TypeInfo
    {
        public TypeInfo(object perChannelType, string name) { }
    }
}
