// Stand-in for the host platform's data model: NameStringCommon (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class NameStringCommon
    {
    }
}
