// Stand-in for the host platform's data model: SADoubleDataElement (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SADoubleDataElement
    {
        public object Accuracy { get; set; }
        public object EntryQuantizer { get; set; }
        public object FactoryDefaultValue { get; set; }
        public object MaxValue { get; set; }
        public object MaxValueDataElement { get; set; }
        public object MinValue { get; set; }
        public object MinValueDataElement { get; set; }
        public object NanAllowed { get; set; }
        public object StepProvider { get; set; }
    }
}
