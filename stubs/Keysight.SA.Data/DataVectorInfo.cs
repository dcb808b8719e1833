// Stand-in for the host platform's data model: DataVectorInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DataVectorInfo
    {
        public static short DataTypeCodeOf(global::System.Type elementType) { return default(short); }
    }
}
