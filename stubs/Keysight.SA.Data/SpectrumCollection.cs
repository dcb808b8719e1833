// Stand-in for the host platform's data model: SpectrumCollection (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SpectrumCollection
    {
    }
}
