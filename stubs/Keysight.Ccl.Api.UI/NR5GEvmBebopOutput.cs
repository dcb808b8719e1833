// Stand-in for the host platform's command (SCPI) and UI layer: NR5GEvmBebopOutput (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class NR5GEvmBebopOutput
    {
    }
}
