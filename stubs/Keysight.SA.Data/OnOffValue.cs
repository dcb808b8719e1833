// Stand-in for the host platform's data model: OnOffValue (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class OnOffValue
    {
    }
}
