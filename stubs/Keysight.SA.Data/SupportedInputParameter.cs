// Stand-in for the host platform's data model: SupportedInputParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SupportedInputParameter
    {
        public bool SupportsInput(global::BriroDor.Types.SignalInput input) { return Inputs.Contains(input); }
        public bool SupportsBBIQ { get; set; }
        // The inputs the instrument has.
        public global::System.Collections.Generic.List<global::BriroDor.Types.SignalInput> Inputs { get; } = new global::System.Collections.Generic.List<global::BriroDor.Types.SignalInput>();
    }
}
