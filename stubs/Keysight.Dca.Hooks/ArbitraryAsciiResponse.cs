// Stand-in for the host platform's services: ArbitraryAsciiResponse (Keysight.Dca.Hooks), a query reply of free ASCII
// text, read from its string data element.
namespace Keysight.Dca.Hooks
{
    public class ArbitraryAsciiResponse : global::Keysight.Ccl.Api.UI.Scpi.ScpiParameter
    {
        public ArbitraryAsciiResponse(global::Keysight.Ccl.Api.UI.StringDataElement dataElement) : base(dataElement) { }
        public ArbitraryAsciiResponse() { }
    }
}
