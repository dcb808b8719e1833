// Stand-in for the host platform's services: Names (SA).
namespace SA
{
    public class Names
    {
    }
}
