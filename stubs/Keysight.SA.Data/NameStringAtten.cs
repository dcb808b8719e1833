// Stand-in for the host platform's data model: NameStringAtten (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NameStringAtten
    {
    }
}
