// Stand-in for the host platform's services: NameStringRecord (Common).
namespace Common
{
    public class NameStringRecord
    {
    }
}
