// Stand-in for the host platform's data model: ListParameter (Keysight.SA.Data), a parameter whose
// value is a list of numbers.
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public class ListParameter : Parameter<ListValue>, IListParameter
    {
        public ListParameter() { }
        public ListParameter(IParameter elementType) { ElementType = elementType; }
        public IParameter ElementType { get; set; }
        public int MaxLength { get; set; } = int.MaxValue;
        public string MaxLengthErrorMessage { get; set; }
    }
}
