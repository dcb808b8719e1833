// Stand-in for the host platform's data model: NotNullAttribute (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NotNullAttribute : System.Attribute
    {
    }
}
