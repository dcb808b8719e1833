// Stand-in for the host platform's data model: NameStringBebop (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NameStringBebop
    {
    }
}
