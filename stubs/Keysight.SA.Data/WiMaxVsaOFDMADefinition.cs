// Stand-in for the host platform's data model: WiMaxVsaOFDMADefinition (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WiMaxVsaOFDMADefinition
    {
    }
}
