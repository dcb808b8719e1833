// Stand-in for the host platform's data model: SpecialCase (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SpecialCase
    {
    }
}
