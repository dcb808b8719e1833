// Stand-in for the host platform's data model: ScpiNumericParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ScpiNumericParameter<T>
    {
        public ScpiNumericParameter(object p0) { }
        public object DataElement { get; set; }
        public bool DefaultEnabled { get; set; }
    }
}
