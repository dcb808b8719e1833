// Stand-in for the host platform's services: ListQueryParameter (BriroDor.Application.ScpiListQuery),
// the response parameter of a list query with its output format.
namespace BriroDor.Application.ScpiListQuery
{
    public class ListQueryParameter : global::Keysight.Ccl.Api.UI.Scpi.ScpiParameter
    {
        public bool DoLittleEndian { get; set; }
        public global::Keysight.Ccl.Api.UI.Scpi.ListResponseFormat OutputFormat { get; set; }
        public global::Keysight.Ccl.Api.UI.Scpi.ScpiParameter OutputParameter { get; set; }
        public ListQueryParameter() : base(new global::Keysight.Ccl.Api.UI.ListDataElement(new double[0])) { }
    }
}
