// Stand-in for the host platform's data model: SupportedInputParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SupportedInputParameter
    {
        public bool SupportsInput(global::BriroDor.Types.SignalInput p0) { return default(bool); }
        public bool SupportsBBIQ { get; set; }
    }
}
