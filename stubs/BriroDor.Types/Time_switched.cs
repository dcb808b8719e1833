// Stand-in for the host platform's data model: Time_switched (BriroDor.Types).
namespace BriroDor.Types
{
    public class Time_switched
    {
    }
}
