// Stand-in for the host platform's data model: NativeSingleListValue (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NativeSingleListValue
    {
        public NativeSingleListValue(object p0) { }
        public float this[int p0] { get { return default(float); } set { } }
        public bool AlreadyFilled(float p0, object p1) { return default(bool); }
        public float At(int p0) { return default(float); }
        public int Length { get; set; }
        public object RefArray { get; set; }
    }
}
