// Stand-in for the host platform's data model: MmrDeEmphasis (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MmrDeEmphasis
    {
    }
}
