// Stand-in for the host platform's services: ArbitraryAsciiResponse (Keysight.Dca.Hooks).
namespace Keysight.Dca.Hooks
{
    public class ArbitraryAsciiResponse
    {
        public global::Keysight.Ccl.Api.UI.IScpiSetting DataElement { get; set; }
        public ArbitraryAsciiResponse(global::Keysight.Ccl.Api.UI.StringDataElement a0) { }
        public ArbitraryAsciiResponse() { }
    }
}
